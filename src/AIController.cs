using UnityEngine;
using System;

/// <summary>
/// Starts disabled; Enemy enables it when the player comes near. It disables itself when killed.
/// </summary>
public class AIController : MonoBehaviour {

	public float health = 100f;
	private DateTime lastAttack = DateTime.Now;
	private Transform target;

	void Start () {
		target = GameObject.Find("Player").transform;
	}

	// Update is called once per frame
	void Update () {
		// Turns about y only.
		transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));

		if((DateTime.Now - lastAttack).TotalSeconds >= 1 && Vector3.Distance(target.position, transform.position) <= 50f) {
			lastAttack = DateTime.Now;
			target.GetComponent<HealthController>().ApplyDamage(10f);
		}
	}

	public void ApplyDamage(float damage) {
		health -= damage;
		if(health <= 0)
			enabled = false;
	}
}
