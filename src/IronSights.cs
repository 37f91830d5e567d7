/*
 * Slides the gun between HipPosition and AimPosition and swaps the camera field of view and look
 * sensitivity as Aim and Release are called. Aim and Release set curVect toward the destination,
 * and Update moves the local position by curVect / aimSpeed per second. When AutoAim is saved as
 * 1, Aim also turns the player and camera toward the nearest visible, living enemy. Start must
 * find a camera and a player before Aim or Release run.
 */
using UnityEngine;

public class IronSights : MonoBehaviour 
{
	public Vector3 HipPosition; //the gun's local position when not aiming
	private float aimSpeed = 0.25f; //higher = slower
	public Vector3 AimPosition; //the gun's local position when aiming
	
	private Vector3 curVect; //the gun's current position
	
	private bool aiming = false;
	private float startFOV;
	private float aimFOV;
	private Vector3 startSensitivity;
	private Camera mainCam;
	private GameObject player;
	
	private bool autoaim = false;
	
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
			// Aiming halves the field of view, so 60 degrees becomes 30.
			aimFOV = (startFOV / 2);
		}
		
		// The object named Player is preferred; otherwise the first tagged Player whose
		// NetworkView is owned here is used.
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
		
		autoaim = (PlayerPrefs.GetInt("AutoAim") == 1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While aiming, curVect is recomputed from the remaining gap each frame, so each step
		// covers deltaTime / aimSpeed of what is left: about 6.7% per frame at 60 fps. On the way
		// back, curVect stays fixed from Release, so the gun moves at a constant rate and snaps to
		// HipPosition once a frame's step would reach it, roughly aimSpeed seconds after release.
		if(aiming && transform.localPosition != AimPosition) //we have hit the key to aim down sights and have not finished the move
		{
			curVect = AimPosition - transform.localPosition;
			if(Mathf.Abs(Vector3.Distance(transform.localPosition, AimPosition)) < ((curVect.magnitude / aimSpeed) * Time.deltaTime) - 0.5)
				transform.localPosition = AimPosition; //it will overextend, so set it to the max.
			else
			transform.localPosition += curVect / aimSpeed * Time.deltaTime;
		}
		else if(Mathf.Abs(Vector3.Distance(transform.localPosition, HipPosition)) < ((curVect.magnitude / aimSpeed) * Time.deltaTime))
			transform.localPosition = HipPosition;
		else
			transform.localPosition += curVect / aimSpeed * Time.deltaTime;
			
	}
	
	public void Aim()
	{
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = false;
		// Repeated Aim calls while aiming do not reset curVect, but the FOV change and the
		// LowerSensitivity broadcast still repeat.
		if(!aiming)
		{
			aiming = true;
			curVect = AimPosition - transform.localPosition;
		}
		
		if(autoaim)
		{
			GameObject closestEnemy = FindClosestEnemy();
			if(closestEnemy != null)
			{
				// ResetY goes to the camera's scripts, where IphoneMouseLook zeroes its stored
				// pitch. The player then turns only on the horizontal plane, and the camera aims
				// one unit above the enemy's pivot.
				mainCam.SendMessage("ResetY");
				Vector3 target = new Vector3(closestEnemy.transform.position.x, player.transform.position.y, closestEnemy.transform.position.z);
				player.transform.LookAt(target);
				mainCam.transform.LookAt(new Vector3(closestEnemy.transform.position.x, closestEnemy.transform.position.y + 1, closestEnemy.transform.position.z));
			}
		}
		
		mainCam.fieldOfView = aimFOV;
		player.BroadcastMessage("LowerSensitivity");
	}
	
	public void Release() 
	{
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = true;
		mainCam.fieldOfView = startFOV;
		player.BroadcastMessage("ResetSensitivity");
		aiming = false;
		curVect = HipPosition - transform.localPosition;
	}
	
	private GameObject FindClosestEnemy()
	{
		if(GameObject.Find("Player") == null)
			return null;
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		Vector3 position = GameObject.Find("Player").transform.position;
		foreach (GameObject go in gos)
		{
		    Vector3 diff = go.transform.position - position;
		    float curDistance = diff.sqrMagnitude;
		    // Squared distances are compared, so the 3000 limit is about 54.8 units. The enemy
		    // must also have its head visible to the main camera and AIController health above 0.
		    if (curDistance < distance && curDistance < 3000 && go.GetComponent<Enemy>().CanSeeMe() && go.GetComponent<AIController>().health > 0)
		    {
		        closest = go;
		        distance = curDistance;
		    }
		}
		
		return closest;
	}
}
