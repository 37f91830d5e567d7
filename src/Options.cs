using UnityEngine;

public class Options : MonoBehaviour
{
 
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
			Destroy(GameObject.Find("Music"));
				Application.LoadLevel ("OptionsMenu");
	}
}
