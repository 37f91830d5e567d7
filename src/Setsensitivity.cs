/*
 * Clicking saves this button's level as the Sensitivity preference, reusing the GraphicsQuality
 * enum, and then returns to MainMenu. TouchLook reads the value at start.
 */
using UnityEngine;

public class Setsensitivity : MonoBehaviour
{
public GraphicsQuality Quality;								
	
	void OnMouseDown ()
	{
		SetSensitivity();
	}
	
	void SetSensitivity(){
		switch (Quality) {
		case GraphicsQuality.Low:
				PlayerPrefs.SetString ("Sensitivity", "Low");
				break;
				case GraphicsQuality.Medium:
				PlayerPrefs.SetString ("Sensitivity", "Medium");
				break;
			case GraphicsQuality.High:
				PlayerPrefs.SetString ("Sensitivity", "High");
				break;
		}
	Application.LoadLevel ("MainMenu");}}
