using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           if(touch.phase == TouchPhase.Began){         
		              if(guiTexture.HitTest( touch.position )){
		              	Application.LoadLevel("Loading");
		              } 
	           }
	      }
	  }
	}
	
	void OnMouseDown ()
	{
				Application.LoadLevel ("Loading");
	}
}
