/*
 * Billboard for a flattened mesh. It is hidden at start, and once the Player is within 100 units
 * it copies the Player's rotation, keeps its Y scale negative and shows the renderer.
 */
using UnityEngine;

public class FacePlayer : MonoBehaviour {
	Transform target;
	
	void Start () {
		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, 0.00001f);
		target = GameObject.Find("Player").transform;
		gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
	
	void Update ()
	{
		if(Vector3.Distance(target.position, transform.position) > 100f)
			return;
		
		gameObject.transform.rotation = GameObject.Find("Player").transform.rotation;
		Vector3 changed = gameObject.transform.localScale;
		// Taking Abs before negating keeps Y negative on every frame instead of flipping its sign
		// each time.
		changed.y = -Mathf.Abs(changed.y); 
		gameObject.transform.localScale = changed;
		gameObject.GetComponent<MeshRenderer>().enabled = true;
	}
}
