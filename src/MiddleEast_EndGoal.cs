/*
 * Adds Renderer.IsVisibleFrom, which tests the renderer's bounds against the camera's frustum
 * planes, and a trigger that queues Snow and loads Loading when a player enters.
 */
using UnityEngine;

public static class RendererExtensions {
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera) {
        var planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}

public class MiddleEast_EndGoal : MonoBehaviour {
	 void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			PlayerPrefs.SetString("CurrentLevel", "Snow");
			Application.LoadLevel("Loading");
		}
	}
}
