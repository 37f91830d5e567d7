/*
 * Tracks a networked player's health. It regenerates a fifth of the starting health every 10
 * seconds and shows the blood and hurt overlays below a third of it. Damage arrives through the
 * TakeDamage RPC; on death it broadcasts kill and animation RPCs, shows a killer message, and
 * respawns five seconds later. The local ApplyDamage path instead loads the GameOver level at
 * zero. Start must run first so that startHealth holds the Inspector value used for regeneration,
 * the hurt threshold and Respawn.
 */
using System;
using UnityEngine;
using System.Collections;

public class HealthController : MonoBehaviour 
{
	public float Health = 100;
	private float startHealth;
	private DateTime lastRegen = DateTime.Now;
	public bool dead = false;
	private DateTime timeOfDeath;
	private ClassManager lastAttacker;
	
	// Use this for initialization
	void Start () {
		startHealth = Health;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!dead)
		{
			//regen 20% every 10s
			if((DateTime.Now - lastRegen).TotalSeconds > 10)
			{
				lastRegen = DateTime.Now;
				// Example: with startHealth 100 each tick adds 20 and is capped at 100, so health
				// at 90 becomes 100.
				Health += ((startHealth / 100) * 20);
				if(Health > startHealth)
					Health = startHealth;
			}
			
			// The threshold is 33% of startHealth, which is 33 for 100; health of exactly 33
			// counts as not hurt.
			if(Health < ((startHealth / 100) * 33))
			{
				GameObject.Find("Blood").GetComponent<GUITexture>().enabled = true;
				if(!dead)
				{
					GameObject.Find ("YouAreHurt").GetComponent<GUIText>().enabled = true;
				}
			}
			else 
			{
				GameObject.Find("Blood").GetComponent<GUITexture>().enabled = false;
				GameObject.Find ("YouAreHurt").GetComponent<GUIText>().enabled = false;
			}
		}
		else //dead!
		{
			// timeOfDeath is set in Die, so Respawn runs on the first frame more than five seconds
			// after the killing hit.
			if((DateTime.Now - timeOfDeath).TotalSeconds > 5)
			{
				Respawn ();
			}
		}
	}
	
	public void ApplyDamage(float damage)
	{
		Health -= damage;
		GameObject.Find("DamageIndicator").SendMessage("FlashWhenHit");
		
		// This path neither sets dead nor respawns; reaching zero ends the game by loading the
		// GameOver scene.
		if(Health <= 0)
		{
			Application.LoadLevel("GameOver");
		}
	}
	
	[RPC]
	void TakeDamage(NetworkViewID viewId, float damage, NetworkViewID attackerViewId)
	{
		Debug.Log("Taking damage");
		// Every peer receives this RPC, but only the object whose own view id equals viewId loses
		// health. A dead or disabled controller ignores it.
		if(enabled && !dead)
		{
			if(viewId == this.networkView.viewID)
			{
				Health -= damage;
				GameObject.Find("DamageIndicator").SendMessage("FlashWhenHit");
			
				networkView.RPC ("HitAnim", RPCMode.All, this.networkView.viewID);
				
				if(Health <= 0)
				{
					networkView.RPC ("GiveKill", RPCMode.All, attackerViewId);
					
					GameType type = (GameType)PlayerPrefs.GetInt("GameType");
					Team team = GetComponent<ClassManager>().Team;
					// A Red victim credits Blue, and any other team credits Red.
					Team attackerTeam = (team == Team.Red ? Team.Blue : Team.Red);
					if(type == GameType.TDM)
						networkView.RPC ("GiveTeamKill", RPCMode.All, (int)attackerTeam);
						
					// The attacker is looked up before Die so that the death message can name
					// them; the result is null if no Player-tagged object has that view id.
					lastAttacker = GetAttackerClass(attackerViewId);
					Die();
				}
			}
		}
	}
	
	private ClassManager GetAttackerClass(NetworkViewID attackerViewId)
	{
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Player"))
		{
			if(g.networkView.viewID == attackerViewId)
				return g.GetComponent<ClassManager>();
		}
		return null;
	}
	
	private string GetAttackerName(NetworkViewID attackerViewId)
	{
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Player"))
		{
			if(g.networkView.viewID == attackerViewId)
				return g.GetComponent<ClassManager>().PlayerName;
		}
		// The fallback is "unknown" when no Player has the view id.
		return "unknown";
	}
	
	void Die()
	{
		dead = true;
		networkView.RPC ("DieAnim", RPCMode.All, this.networkView.viewID);
		timeOfDeath = DateTime.Now;
		GetComponent<Score>().Deaths++;
		GetComponent<CharacterController>().enabled = false;
		GameObject.Find ("YouAreHurt").GetComponent<GUIText>().enabled = false;
		
		// The text is set on the loaded HUDMessage resource before Instantiate, so the spawned
		// copy carries it.
		GameObject messageObject = (GameObject)Resources.Load("HUDMessage");
		messageObject.GetComponent<GUIText>().text = "You were killed by " +  (lastAttacker != null ? lastAttacker.PlayerName : "unknown");
		// The rank line is added unless the rank contains "unranked" in any letter case.
		if(lastAttacker != null && !lastAttacker.PlayerRank.ToLower().Contains("unranked"))
			messageObject.GetComponent<GUIText>().text += "\n(" +  lastAttacker.PlayerRank + ")";
		
		Instantiate(messageObject);
	}
	
	public void Respawn()
	{
		networkView.RPC ("RespawnAnim", RPCMode.All, this.networkView.viewID);
		Health = startHealth;
		Spawn();
		
		// Reload.DoReload accepts at most one call per second, so a reload within a second of the
		// previous one is skipped.
		GameObject.Find("Reload").GetComponent<Reload>().DoReload();
		
		dead = false;
		GetComponent<CharacterController>().enabled = true;
		networkView.RPC ("HitAnim2", RPCMode.All, this.networkView.viewID);
	}
	
	public void Spawn()
	{
		Team team = GetComponent<ClassManager>().Team;
		Debug.Log("My team is: " + team.ToString());
		// Team.Any picks uniformly from every SpawnPoint, while other teams use only spawn points
		// whose TeamSpawn.Team matches. At least one candidate is required for the index to be
		// valid.
		if(team == Team.Any)
		{
			GameObject[] spawns = GameObject.FindGameObjectsWithTag("SpawnPoint");
			GameObject spawn = spawns[UnityEngine.Random.Range(0, spawns.Length)];
        	this.transform.position = spawn.transform.position;
		}
		else
		{
			GameObject[] allSpawns = GameObject.FindGameObjectsWithTag("SpawnPoint");
			ArrayList teamSpawns = new ArrayList();
			for(int t = 0; t < allSpawns.Length; t++)
			{
				// Every SpawnPoint must carry a TeamSpawn component on this path.
				Team spawnTeam = allSpawns[t].GetComponent<TeamSpawn>().Team;
				if(spawnTeam == team)
				{
					teamSpawns.Add(allSpawns[t]);
				}
			}
			Debug.Log("Found " + teamSpawns.Count + " spawns");
			GameObject spawn = teamSpawns[UnityEngine.Random.Range(0, teamSpawns.Count)] as GameObject;
        	this.transform.position = spawn.transform.position;
		}
	}
}
