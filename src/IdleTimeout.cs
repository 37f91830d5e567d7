using UnityEngine;
using System;

public class IdleTimeout : MonoBehaviour {

	private Vector3 lastPosition;
	private Quaternion lastRotation;
	private DateTime lastCheck = DateTime.Now;

	// Use this for initialization
	void Start () {
		lastPosition = transform.position;
		lastRotation = transform.rotation;
		lastCheck = DateTime.Now;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
