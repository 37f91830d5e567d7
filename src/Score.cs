using UnityEngine;

public class Score : MonoBehaviour {

	public int Kills;
	public int Deaths;
	/* Kills of each team this match, by the team's number */
	public static int[] TeamKills = new int[3];

	[RPC]
	void GiveKill(NetworkViewID attackerViewId) {
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Player")) {
			if(g.networkView.viewID == attackerViewId) {
				g.GetComponent<Score>().Kills++;
				// Only our own kills count towards our rank.
				if(g.networkView.isMine)
					PlayerPrefs.SetInt("Kills", PlayerPrefs.GetInt("Kills") + 1);
			}
		}
	}

	[RPC]
	void GiveTeamKill(int team) {
		TeamKills[team]++;
	}
}
