using UnityEngine;

public class Goal : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 scale = gameObject.transform.localScale;
		// Flattens the object to almost zero depth along z.
		scale.z = 0.00001f;
		gameObject.transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the rotation of the object named Player every frame.
		gameObject.transform.rotation = GameObject.Find("Player").transform.rotation;
		Vector3 scale = gameObject.transform.localScale;
		// Forces a negative y scale every frame, flipping the object vertically.
		scale.y = -Mathf.Abs(scale.y);
		gameObject.transform.localScale = scale;
	}
}
