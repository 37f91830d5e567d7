using UnityEngine;

/// <summary>
/// The player's animations, called on every copy. Only the copy whose view ID matches plays them.
/// </summary>
public class PlayerAnimation : MonoBehaviour {

	[RPC]
	void ShootAnim(NetworkViewID viewId) {
		Play(viewId, "f_shoot");
	}

	[RPC]
	void HitAnim(NetworkViewID viewId) {
		Play(viewId, "f_hit");
	}

	[RPC]
	void DieAnim(NetworkViewID viewId) {
		Play(viewId, "f_die");
	}

	[RPC]
	void RespawnAnim(NetworkViewID viewId) {
		Play(viewId, "f_respawn");
	}

	[RPC]
	void HitAnim2(NetworkViewID viewId) {
		Play(viewId, "f_hit");
	}

	void Play(NetworkViewID viewId, string clip) {
		if(viewId == networkView.viewID)
			animation.Play(clip);
	}
}
