using UnityEngine;
using System;

public class BlockPlacer : MonoBehaviour {

	public GameObject Block;
	
	RaycastHit hit;

	Camera mainCam;
	float range = 12f;
	DateTime lastBlock = DateTime.Now;
	/// <summary>
	/// Online play uses a 2-unit grid. Start switches to 1 unit when offline.
	/// </summary>
	Vector3 colliderSize = new Vector3(2f, 0.001f, 2f);
	Vector3 grid = new Vector3(2f, 0.001f, 2f);

	int blocksLeft = 64;

	// Use this for initialization
	void Start () {
		FindCamera();
		if(Network.peerType == NetworkPeerType.Disconnected) {
			colliderSize = new Vector3(1f, 0.001f, 1f);
			grid = new Vector3(1f, 0.001f, 1f);
		}
	}

	private void FindCamera() {
		if (Camera.main != null) {
			mainCam = Camera.main;
		} else {
			foreach (Camera cam in Camera.allCameras) {
			    if (cam.name == "Camera" && cam.enabled) {
				    mainCam = cam;
				    break;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so a connection made after Start switches to the 2-unit grid.
		if(Network.peerType != NetworkPeerType.Disconnected) {
			colliderSize = new Vector3(2f, 0.001f, 2f);
			grid = new Vector3(2f, 0.001f, 2f);
		}

		if(Input.GetKeyDown(KeyCode.E)) {
			Build();
		}
	}
	
	void OnMouseUp() {
		Build();
	}

	void Build() {
		// Two per second
		TimeSpan timeSince = DateTime.Now - lastBlock;
		// At most one build per 500 ms. A rejected call does not reset the timer.
		if(timeSince.TotalMilliseconds < 500) { return; }

		if(blocksLeft == 0 && timeSince.TotalSeconds > 60) {
			blocksLeft = 16;
		}

		// Each block built takes one, 64 at the start. When they are gone, 16 more come 60 s after
		// the last build.
		if(blocksLeft <= 0) { return; }

		// Cooldown is up, continue.
		lastBlock = DateTime.Now;

		if (mainCam == null) {
			FindCamera(); // Comment out this line to manually link the cameras, saves server a few CPU cycles.
		}
	
		// Casts from the middle of the cameras view
		if(Physics.Raycast(new Ray(mainCam.transform.position, mainCam.transform.TransformDirection(Vector3.forward)), out hit, range)) {
			// We hit something destructible
			if(hit.transform.tag == "Destructible") {
				// The adjacent cell is the hit block's centre plus the face normal, one grid step.
				Vector3 targetPos = hit.transform.position + hit.normal * grid.x;
				if(IfPosEmpty(targetPos)) {
					// Local game
					if(Network.peerType == NetworkPeerType.Disconnected) {
						GameObject buildObject = Instantiate(Block, targetPos, Quaternion.identity) as GameObject;
						buildObject.name = "Block";
						buildObject.transform.position = hit.transform.position + hit.normal;
					} else { // Online game
						GameObject buildObject = Network.Instantiate(Block, targetPos, Quaternion.identity, 0) as GameObject;
						buildObject.name = "Block";
						// Online, the new block is moved two units from the hit block, matching
						// the 2-unit grid.
						buildObject.transform.position = hit.transform.position + hit.normal * 2f;
					}
					// A BuildSound object must exist in the scene.
					GameObject.Find("BuildSound").GetComponent<AudioSource>().Play();
					blocksLeft--;
				}
			} else // Floor, Wall, or Ceiling
			if(hit.normal.x == 0) {
				if(hit.normal.y == 1) {
					if(hit.normal.z == 0) // Floor
					{
						// With a 2-unit grid, x=3.1 gives round(1.55)*2-1 = 3. With a 1-unit grid
						// it gives 3-0.5 = 2.5.
						Vector3 pos = Grid(hit.point);

						// Only x and z are snapped. The exact hit height is kept.
						Vector3 targetPos = new Vector3(pos.x, hit.point.y, pos.z);

						if(IfPosEmpty(targetPos + hit.normal)) {
							if(Network.peerType == NetworkPeerType.Disconnected) {
								GameObject buildObject = Instantiate(Block, targetPos, Quaternion.identity) as GameObject;
								buildObject.name = "Block";
								// The normal is (0,1,0) here, so the block is raised one unit.
								buildObject.transform.position = buildObject.transform.position + hit.normal;
							} else {
								GameObject buildObject = Network.Instantiate(Block, targetPos, Quaternion.identity, 0) as GameObject;
								buildObject.name = "Block";
								buildObject.transform.position = buildObject.transform.position + hit.normal;
							}

							GameObject.Find("BuildSound").GetComponent<AudioSource>().Play();
							blocksLeft--;
						}
					}
				}
			}
		}
	}
			
	/// <summary>
	/// Only objects tagged Destructible are checked. Unity's Vector3 == allows a tiny tolerance
	/// rather than exact equality.
	/// </summary>
	public bool IfPosEmpty(Vector3 targetPos) {
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Destructible");
		
		foreach(GameObject block in blocks) {
			if(block.transform.position == targetPos) {
				return false;
			}
		}

		return true;
	}
		
	Vector3 Grid(Vector3 pos){
		return new Vector3(Mathf.Round(pos.x / grid.x) * grid.x - (colliderSize.x / 2f), Mathf.Round(pos.y / grid.y) * grid.y + (colliderSize.y / 2f), Mathf.Round(pos.z / grid.z) * grid.z - (colliderSize.z / 2f));
	}
}
