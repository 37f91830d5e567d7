using UnityEngine;

public class AutoAim : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		int autoaim = PlayerPrefs.GetInt ("AutoAim");
		if (autoaim == 0)
			guiText.text = "Aim Assist: OFF";
		else
			guiText.text = "Aim Assist: ON";
	}

	void OnMouseUp ()
	{
		int autoaim = PlayerPrefs.GetInt ("AutoAim");

		if (autoaim == 0)
			PlayerPrefs.SetInt ("AutoAim", 1);
		else
			PlayerPrefs.SetInt ("AutoAim", 0);
	}
}
