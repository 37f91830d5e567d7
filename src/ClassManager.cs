/*
 * Holds a networked player's team, name, rank and weapon, and keeps every copy of that player in
 * step through RPCs. The owning copy equips its weapon and broadcasts weapon, name and rank. It
 * then assigns a team unless the game is free-for-all, and spawns. Update retries the team while
 * it is still Any. Each RPC carries the sender's view ID, and copies with another ID ignore it.
 * The game type is read from PlayerPrefs, where SetGameType stores it.
 */
using UnityEngine;
using System;

public class ClassManager : MonoBehaviour {

	public GameObject WeaponsObject;
	private WeaponManager weaponManager;
	/* Network Variables */
	public Team Team;
	/* General Player Information */
	public string PlayerName = "Player";
	public string PlayerRank = "Unranked";
	
	// Use this for initialization
	void Start () {
		weaponManager = WeaponsObject.GetComponent<WeaponManager>();

		if(networkView.isMine) {
			EquipWeapon();
			// Sent to all, so the owner equips again through SetWeapon after the local EquipWeapon
			// call.
			networkView.RPC("SetWeapon", RPCMode.All, networkView.viewID, PlayerPrefs.GetString("ClassWeapon"));
			if(PlayerPrefs.GetString("PlayerName") != null) {
				networkView.RPC("SetName", RPCMode.All, networkView.viewID, PlayerPrefs.GetString("PlayerName"));
			}			
			networkView.RPC("SetRank", RPCMode.All, networkView.viewID, Rank.GetCurrentRank());

			GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
			// Any counts as unassigned. Free-for-all never assigns a team.
			if(Team == Team.Any && gameType != GameType.FreeForAll)
				SetMyTeam();

			// Spawn runs after the weapon, name and rank RPCs have gone out.
			GetComponent<HealthController>().Spawn();
		}
	}
	
	/* When a new player connects, we will update our team and name tag for them. */

	void OnPlayerConnected(NetworkPlayer player) {
		// Only the owner rebroadcasts, so the newcomer learns this player's team and name. The
		// RPCs go to every player, not just the new one.
		if(networkView.isMine) {
			GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
			if(gameType != GameType.FreeForAll)
				networkView.RPC("SetTeam", RPCMode.All, networkView.viewID, (int)Team);
			networkView.RPC("SetName", RPCMode.All, networkView.viewID, PlayerPrefs.GetString("PlayerName"));
		}
	}

	// Update is called once per frame
	void Update () {
		// The owner retries every frame until a team is set. Other copies wait for its SetTeam.
		GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
		if(networkView.isMine && Team == Team.Any && gameType != GameType.FreeForAll)
			SetMyTeam();
	}
	
	void SetMyTeam() {
        Team = AssignTeam();
		if(networkView.isMine && GameObject.Find("Team") != null) {
			GameObject.Find("Team").GetComponent<GUIText>().text = Team.ToString();
		}
		// RPCMode.All includes this copy, so SetTeamTo also runs locally and colours the name tag.
		networkView.RPC("SetTeam", RPCMode.All, networkView.viewID, (int)Team);
	}
	
	void FindWeaponManager() {
		
	}

	[RPC]
	void SetTeam(NetworkViewID viewId, int team) {
		if (viewId == networkView.viewID) {
			SetTeamTo(team);
		}
	}

	public void SetTeamTo(int team) {
		Team = (Team) team;
		// Red gives a red tag; Blue or Any gives a blue one.
		transform.FindChild("NameTag").gameObject.GetComponent<TextMesh>().renderer.material.color = Team == Team.Red ? Color.red : Color.blue;

		// The HUD Team label is updated only on the owner's copy and never on the server.
		if(Network.peerType != NetworkPeerType.Server && networkView.isMine && GameObject.Find("Team") != null) {
			GameObject.Find("Team").GetComponent<GUIText>().text = Team.ToString();
		}
	}
	
	/// <summary>
	/// Counts Red and Blue among Player-tagged objects, skipping Any, and returns the smaller side;
	/// a tie returns Red. With 3 Red and 2 Blue it returns Blue.
	/// </summary>
	public Team AssignTeam() {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		int redCount = 0;
		int blueCount = 0;
        foreach(GameObject player in players) {
            Team playerTeam = player.GetComponent<ClassManager>().Team;
            if(playerTeam == Team.Red) {
        		redCount++;
    		} else if (playerTeam == Team.Blue) {
        	    blueCount++;
    	    }
    	}

        if(redCount > blueCount) {
            return Team.Blue;
        } else if (blueCount > redCount) {
            return Team.Red;
        }

        return Team.Red;
	}
	
	[RPC]
	void SetWeapon(NetworkViewID viewId, string selectedWeapon) {
		if (viewId == networkView.viewID) {
			Debug.Log("Setting weapon to " + selectedWeapon);
			EquipWeapon(selectedWeapon);
		}
	}
	
	[RPC]
	void SetName(NetworkViewID viewId, string name) {
		if (viewId == networkView.viewID) {
			PlayerName = name;
			transform.FindChild("NameTag").gameObject.GetComponent<TextMesh>().text = name;
		}
	}
	
	[RPC]
	void SetRank(NetworkViewID viewId, string rank) {
		if (viewId == networkView.viewID) {
			PlayerRank = rank;
		}
	}
	
	[RPC]
	void SetGameType(GameType gameType) {
        PlayerPrefs.SetInt ("GameType", (int)gameType);
	}
	
	private void EquipWeapon() {
		EquipWeapon(PlayerPrefs.GetString("ClassWeapon"));
	}
	
	public void EquipWeapon(string weapon) {
		// "MP5" or an empty name selects MP5. Unknown names change nothing.
		if (weapon.Equals("MP5") || weapon.Equals(string.Empty)) {
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.MP5);
		} else if (weapon.Equals("AK47")) {
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.AK47);
		} else if (weapon.Equals("Sniper")) {
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.Sniper);
		}
	}
}
