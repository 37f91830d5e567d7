/*
 * On click, removes any object named Music, leaves an active network session, then loads the scene
 * named in To.
 */
using UnityEngine;

public class Back : MonoBehaviour
{
	public string To;
	

	
	void OnMouseDown ()
	{
		if(GameObject.Find("Music") != null)
			Destroy(GameObject.Find("Music"));
		if(Network.peerType != NetworkPeerType.Disconnected)
			Network.Disconnect(1000);
		Application.LoadLevel(To);
	}
}
