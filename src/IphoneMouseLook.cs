/*
 * Touch-driven look control. Each frame the first usable touch on the right half of the screen
 * turns the transform from the Mouse X and Mouse Y axes: yaw, pitch or both, depending on axes.
 * Pitch is accumulated in rotationY and clamped to minimumY..maximumY, and ResetY zeroes it.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class IphoneMouseLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	 
	float rotationY = 0F;

	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch myTouch in Input.touches)
			{
				// A newly begun touch reached before a usable one cancels rotation for this frame,
				// even if it is on the left half.
				if(myTouch.phase == TouchPhase.Began)
					return;
				
				//left hand part of screen is allocated for moving, so ignore it here.
				if(myTouch.position.x < Screen.width / 2)
					continue;
				
				// A lone touch in the rightmost quarter rotates nothing, for example x above 768
				// on a 1024-pixel-wide screen.
				if(myTouch.position.x < Screen.width / 2 || myTouch.position.x > Screen.width - (Screen.width / 4))
				{
					if(Input.touchCount == 1)
						return;
				}
				
				if (axes == RotationAxes.MouseXAndY)
				{		
					// Yaw adds input to the current angle, while pitch comes from the stored
					// rotationY, so clamping works in -60..60 rather than on wrapped 0..360
					// angles.
					float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
					
					rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
					rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
					
					transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
				}
				else if (axes == RotationAxes.MouseX)
				{
					transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
				}
				else
				{
					rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
					rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
					
					transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
				}
				
				// Only one touch drives rotation per frame.
				return;
			}
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	public void ResetY()
	{
		rotationY = 0;
	}
}
