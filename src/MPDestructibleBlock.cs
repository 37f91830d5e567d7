/*
 * A networked block, kept across level loads, that takes damage until it is destroyed.
 */
using UnityEngine;

public class MPDestructibleBlock : MonoBehaviour {

	public float Health = 75f;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Each hit darkens RGB by 0.05; from 75, three 25-point hits reach 0 and destroy it.
	/// </summary>
	public void ApplyDamage(float amount) {
		Health -= amount;
		Color color = gameObject.renderer.material.color;
		gameObject.renderer.material.color = new Color(color.r - 0.05f, color.g - 0.05f, color.b - 0.05f, color.a);

		if(Health <= 0) {
			Network.Destroy(gameObject);
		}
	}
}
