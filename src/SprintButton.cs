/*
 * Sprint button. A touch beginning on its GUI texture sends StartSprint to the player and hides
 * the button, and EndSprint follows after sprintDuration ms. The button reappears sprintRest ms
 * after the sprint began, so with 3000 and 6000 the player waits 3 seconds after the sprint ends.
 */
using System;
using UnityEngine;


public class SprintButton : MonoBehaviour 
{
	private bool sprinting = false;
	private GameObject player;
	private DateTime lastSprint = DateTime.Now;
	private int sprintDuration = 3000;
	private int sprintRest = 6000;

	// Use this for initialization
	void Start () {
		if(GameObject.Find("Player") != null)
			player = GameObject.Find("Player");
		else
			FindPlayer();
	}
	
	void FindPlayer()
	{
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Player"))
		{
			// Every tagged Player must have a NetworkView here; the last owned one wins.
			NetworkView nview = g.GetComponent<NetworkView>();
			if(nview.isMine)
			{
				player = g;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null)
			FindPlayer();
		
		if(Input.touchCount > 0)
		{
			foreach (Touch myTouch in Input.touches) {
				if(myTouch.phase == TouchPhase.Began && guiTexture.HitTest(myTouch.position)
					&& !sprinting)
				{
					Sprint();
				}
			}
		}
		
		if(sprinting)
		{
			// lastSprint marks the start of the sprint, so both the 3000 ms run and the 6000 ms
			// rest are measured from it.
			if((DateTime.Now - lastSprint).TotalMilliseconds > sprintDuration)
			{
				player.SendMessage("EndSprint");
				Debug.Log("Sprint finished");
				sprinting = false;
			}
		}
		else if(!GetComponent<GUITexture>().enabled)
		{
			if((DateTime.Now - lastSprint).TotalMilliseconds > sprintRest)
			{
				GetComponent<GUITexture>().enabled = true;
			}
		}
	}
	
	void Sprint()
	{	
		// The texture's enabled state doubles as the cooldown flag: Sprint does nothing while the
		// button is hidden.
		if(GetComponent<GUITexture>().enabled)
		{
			player.SendMessage("StartSprint");
			Debug.Log("Sprinting");
			lastSprint = DateTime.Now;
			GetComponent<GUITexture>().enabled = false;
			sprinting = true;
		}
	}
	
	void OnMouseDown()
	{
	}
	
}
