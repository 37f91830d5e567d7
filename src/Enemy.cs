/*
 * Enables an enemy's AIController once the object named Player comes within AwakeDistance, and
 * reports whether the enemy's head is visible to the main camera.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public float AwakeDistance = 100f;
	private Transform target;
	private bool awake = false;
	public Transform Head;
	
	void Start ()
	{
		target = GameObject.Find("Player").transform;
		for(int t = 0; t < transform.childCount; t++)
		{
			// Head becomes the first direct child whose name contains "head", matched
			// case-sensitively; if no child matches, the Inspector value stays.
			if(transform.GetChild(t).name.Contains("head"))
			{
				Head = transform.GetChild(t);
				break;
			}
		}
	}
	
	void Update ()
	{
		if(Vector3.Distance(target.position, transform.position) > AwakeDistance)
			return;
		
		// The AIController is enabled only once; moving back out of range does not disable it.
		if(!awake)
		{
			gameObject.GetComponent<AIController>().enabled = true;
			awake = true;
		}
	}
		
	public bool CanSeeMe()
	{
		if(this.Head.renderer.IsVisibleFrom(Camera.main))
			return true;

		return false;
	}
}
