/*
 * A tap or click saves this button's Quality as the Quality preference, written as Low, Medium or
 * High, and then returns to MainMenu.
 */
using UnityEngine;

public class SetGraphics : MonoBehaviour
{
	public GraphicsQuality Quality;								
	
	void Update(){
		if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           if(touch.phase == TouchPhase.Began){         
	              if(guiTexture.HitTest( touch.position )){
	              	SetQuality();
	              } 
	           }
	      }
	  }
	}
	
	void OnMouseDown ()
	{
		SetQuality();
	}
	
	/// <summary>
	/// A Quality value outside these three cases writes nothing, but MainMenu is still loaded.
	/// </summary>
	void SetQuality(){
		switch (Quality) {
		case GraphicsQuality.Low:
				PlayerPrefs.SetString ("Quality", "Low");
				break;
				case GraphicsQuality.Medium:
				PlayerPrefs.SetString ("Quality", "Medium");
				break;
			case GraphicsQuality.High:
				PlayerPrefs.SetString ("Quality", "High");
				break;
		}
	Application.LoadLevel ("MainMenu");}}
