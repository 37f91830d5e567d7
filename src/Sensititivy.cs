/*
 * Clicking this object loads the Sensitivity scene.
 */
using UnityEngine;

public class Sensititivy : MonoBehaviour
{
void OnMouseDown ()
	{
		Application.LoadLevel ("Sensitivity");
	}
}
