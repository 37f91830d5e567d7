/*
 * Clicking opens the URL in Address with the platform's default handler.
 */
using UnityEngine;

public class OpenPage : MonoBehaviour
{
	public string Address;
	void OnMouseDown ()
	{
		Application.OpenURL(Address);
	}
}
