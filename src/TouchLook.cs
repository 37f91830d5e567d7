/*
 * Turns this object in response to touch drags on the right two-thirds of the screen. With MouseX
 * it turns around the vertical axis, and with any other setting it tilts up and down. Start scales
 * both sensitivities by the saved Sensitivity preference. Each frame, the first touch that
 * qualifies adds to the stored angle, and the rotation eases toward that angle.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class TouchLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	public float smoothing = 1.6f;
	
	float rotationY = 0F;
	float rotationX = 0f;
	
	
	void Start ()
	{
		if(rigidbody)
			rigidbody.freezeRotation = true;
		
		// Lowercased values written by Setsensitivity: high doubles the default of 15, low halves
		// it, and medium or a missing key leaves it unchanged.
		string sens = PlayerPrefs.GetString("Sensitivity").ToLower();
		float sensmulti = 1;
		if(sens == "high")
			sensmulti = 2;
		else if(sens == "medium")
			sensmulti = 1;
		else if(sens == "low")
			sensmulti = 0.5f;
		
		sensitivityX *= sensmulti;
		sensitivityY *= sensmulti;
		
	}

	void Update ()
	{
		if(Input.touchCount > 0){
			foreach (Touch touch in Input.touches){
				if(touch.phase != TouchPhase.Moved)
					continue;
				// Integer math: on a screen 800 wide this is 800/6*2 = 266, so touches left of x
				// 266 are ignored.
				if(touch.position.x < Screen.width / 6 * 2)
					continue;
				// Touches that move less than one pixel sideways are skipped, and this applies in
				// the vertical mode too.
				if(touch.deltaPosition.x > -1f && touch.deltaPosition.x < 1f)
					continue;
				
				// Scaled down and later clamped to ±1. A 20-pixel drag becomes 2 and is clamped to
				// 1, so at sensitivity 15 the angle moves at most 15 degrees per frame.
				float deltaX = touch.deltaPosition.x * 0.1f;
				float deltaY = touch.deltaPosition.y * 0.1f;
				
				if (axes == RotationAxes.MouseX) {
					deltaX = Mathf.Clamp(deltaX, -1f, 1f);
					rotationX += deltaX * sensitivityX;
					// Rotates only while the target is less than 90 degrees away from the current
					// rotation. The return means only the first matching touch is applied each
					// frame.
					if(Quaternion.Angle(Quaternion.Euler(0f, rotationX, 0f), transform.localRotation) < 90f){
						// Lerp factor: at 60 fps it is 1/60*10/1.6, about 0.104, so each frame
						// closes roughly a tenth of the gap.
						transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0f, rotationX, 0f), Time.deltaTime * 10f / smoothing);
						return;
					}
				} else {
					deltaY = Mathf.Clamp(deltaY, -1f, 1f);
					// Negated so that dragging upward lowers the X angle, which tilts the view up.
					rotationY += deltaY * sensitivityY * -1f;
					// Limited to minimumY..maximumY, which is -60 to 60 by default.
					rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
					if(Quaternion.Angle(Quaternion.Euler(rotationY, 0f, 0f), transform.localRotation) < 90f){
						transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rotationY, 0f, 0f), Time.deltaTime * 10f / smoothing);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Divides X by 4 and Y by 2. ResetSensitivity multiplies by the same factors, so the two calls
	/// have to be paired.
	/// </summary>
	void LowerSensitivity ()
	{
		sensitivityX /= 4f;
		sensitivityY /= 2f;
	}

	void ResetSensitivity ()
	{
		sensitivityX *= 4f;
		sensitivityY *= 2f;
	}

}
