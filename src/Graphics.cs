/*
 * Clicking this object loads the Options scene.
 */
using UnityEngine;

public class Graphics : MonoBehaviour
{
void OnMouseDown ()
	{
		Application.LoadLevel ("Options");
	}}
