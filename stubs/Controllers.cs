// Stand-ins for the two player controllers of Unity's standard assets that the player object carries.
using UnityEngine;

// Walks the player's CharacterController from the Horizontal and Vertical axes; a sprint doubles the speed.
public class FPSInputController : MonoBehaviour
{
	public float speed = 6f;

	void Update()
	{
		var direction = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		GetComponent<CharacterController>().Move(transform.TransformDirection(direction) * speed * Time.deltaTime);
	}

	void StartSprint() { speed *= 2f; }
	void EndSprint() { speed /= 2f; }
}

// The on-screen joystick: a component, nothing more.
public class VCFirstPersonControl : MonoBehaviour { }
