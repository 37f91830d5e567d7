using UnityEngine;
using System;

public class TBC : MonoBehaviour
{
	DateTime startTime = DateTime.Now;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		TimeSpan ts = DateTime.Now - startTime;
		if(ts.TotalSeconds < 10)
			return;
		
		if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           if(touch.phase == TouchPhase.Began){         
		              if(guiTexture.HitTest( touch.position )){
		              Application.LoadLevel("MainMenu");
		              } 
	           }
	      }
	  }

	}
	void OnMouseDown ()
	{
		if ((DateTime.Now - startTime).TotalSeconds < 10)
			return;
		Application.LoadLevel ("MainMenu");
	}
}
