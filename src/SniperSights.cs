/*
 * Sniper scope toggle. Aim hides the crosshair and the rifle mesh, shows the scope overlay, halves
 * the field of view of both the main camera and Gun Camera, and lowers look sensitivity on the
 * player; Release restores all of these. Start must locate the camera and the player first.
 */
using UnityEngine;

public class SniperSights : MonoBehaviour {

	private bool aiming = false;
	private float startFOV;
	private float aimFOV;
	private GameObject player;
	private Camera mainCam;
	// Use this for initialization
	void Start () {
		if(Camera.main != null)
		{
			mainCam = Camera.main;
		}
		else
		{
			foreach(Camera c in Camera.allCameras)
			{
				if(c.name == "Camera" && c.enabled)
				{
					mainCam = c;
					break;
				}
			}
		}
		if(mainCam != null)
		{
			this.startFOV = mainCam.fieldOfView;
			// Both cameras share one aimFOV taken from the main camera, so 60 becomes 30. Release
			// restores both to the main camera's starting value, not to the gun camera's own
			// value.
			aimFOV = (startFOV / 2);
		}
		
		// The object named Player is preferred; otherwise the first tagged Player owned through
		// its NetworkView is used.
		if(GameObject.Find("Player") != null)
			player = GameObject.Find("Player");
		else
		{
			foreach(GameObject g in GameObject.FindGameObjectsWithTag("Player"))
			{
				NetworkView nview = g.GetComponent<NetworkView>();
				if(nview.isMine)
				{
					player = g;
					break;
				}
			}
		}
	}
	
	public void Aim()
	{
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = false;
		GameObject.Find("SniperScope").GetComponent<GUITexture>().enabled = true;
		GameObject.Find ("SniperRifle").GetComponent<MeshRenderer>().enabled = false;
		if(!aiming)
		{
			aiming = true;
		}
		
			// Repeated Aim calls repeat the FOV change and the LowerSensitivity broadcast, because
			// only the aiming flag is guarded.
			mainCam.fieldOfView = aimFOV;
			GameObject.Find("Gun Camera").GetComponent<Camera>().fieldOfView = aimFOV;
			player.BroadcastMessage("LowerSensitivity");
	}
	
	public void Release() 
	{
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = true;
		GameObject.Find("SniperScope").GetComponent<GUITexture>().enabled = false;
		GameObject.Find ("SniperRifle").GetComponent<MeshRenderer>().enabled = true;
		mainCam.fieldOfView = startFOV;
		GameObject.Find("Gun Camera").GetComponent<Camera>().fieldOfView = startFOV;
		player.BroadcastMessage("ResetSensitivity");
		aiming = false;
	}
	
	private GameObject FindClosestEnemy()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		Vector3 position = player.transform.position;
		foreach (GameObject go in gos)
		{
		    Vector3 diff = go.transform.position - position;
		    float curDistance = diff.sqrMagnitude;
		    // This takes the nearest enemy within squared distance 3000 (about 54.8 units),
		    // measured from the cached player, that is visible to the main camera and has health
		    // above 0.
		    if (curDistance < distance && curDistance < 3000 && go.GetComponent<Enemy>().CanSeeMe() && go.GetComponent<AIController>().health > 0)
		    {
		        closest = go;
		        distance = curDistance;
		    }
		}
		
		return closest;
	}
}
