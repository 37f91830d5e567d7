/*
 * A touch that begins on this GUI texture, or a mouse click on it, shows the LoadingText label and
 * switches to the Loading scene.
 */
using UnityEngine;
 
 
public class Continue : MonoBehaviour
{

	void Update ()
	{
		 if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           // Only touches in their first frame count, so a finger held on the texture acts
	           // like a single press.
	           if(touch.phase == TouchPhase.Began){         
		              if(guiTexture.HitTest( touch.position )){
		               	GameObject.Find("LoadingText").GetComponent<GUIText>().enabled = true;
						Application.LoadLevel("Loading");
		              } 
	           }
	      }
	  }
	}

	void OnMouseDown ()
	{
				GameObject.Find("LoadingText").GetComponent<GUIText>().enabled = true;
				Application.LoadLevel ("Loading");
	}
}
