using UnityEngine;
using Xunit;

public class RankTests : Scene
{
	[Fact]
	public void RankFollowsTheSavedTotalKills()
	{
		var ranks = new[] { (0, "Unranked"), (9, "Unranked"), (10, "Private"), (49, "Private"), (50, "Sergeant"), (100, "Captain"), (499, "Captain"), (500, "General") };
		foreach (var (kills, rank) in ranks)
		{
			PlayerPrefs.SetInt("Kills", kills);
			Assert.Equal(rank, Rank.GetCurrentRank());
		}
	}
}
