using UnityEngine;

public static class Rank {

	/// <summary>
	/// The rank earned by the total kills saved under "Kills".
	/// </summary>
	public static string GetCurrentRank() {
		int kills = PlayerPrefs.GetInt("Kills");
		if(kills >= 500)
			return "General";
		if(kills >= 100)
			return "Captain";
		if(kills >= 50)
			return "Sergeant";
		if(kills >= 10)
			return "Private";
		return "Unranked";
	}
}
