using System;
using UnityEngine;
using Xunit;

public class CampaignTests : Scene
{
	static GameObject Trigger(string name, float z)
	{
		GameObject goal = Obj(name);
		goal.transform.position = new Vector3(0f, 0f, z);
		goal.AddComponent<MeshRenderer>();
		goal.AddComponent<BoxCollider>().isTrigger = true;
		return goal;
	}

	static GameObject Walker(string name, string tag, float x)
	{
		GameObject walker = Obj(name, tag);
		walker.transform.position = new Vector3(x, 0f, 0f);
		walker.AddComponent<CharacterController>();
		return walker;
	}

	static void Walk(GameObject walker, float z)
	{
		walker.GetComponent<CharacterController>().Move(new Vector3(0f, 0f, z) - walker.transform.position);
		Host.Frame();
	}

	[Fact]
	public void CampaignRunsFromTheMiddleEastToCity2()
	{
		var levels = new (string level, Func<GameObject, Component> goal1, Func<GameObject, Component> end, string saves, string loads)[] {
			("MiddleEast", null, g => g.AddComponent<MiddleEast_EndGoal>(), "Snow", "Loading"),
			("Snow", g => g.AddComponent<Snow_Goal1>(), g => g.AddComponent<Snow_Goal2>(), "Facility", "TBC"),
			("Facility", g => g.AddComponent<Facility_Goal1>(), g => g.AddComponent<Facility_EndGoal>(), "Airfield", "Loading"),
			("Airfield", g => g.AddComponent<Airfield_Goal1>(), g => g.AddComponent<Airfield_EndGoal>(), "City", "Loading"),
			("City", null, g => g.AddComponent<City_EndGoal>(), "Mansion", "Loading"),
			("Mansion", g => g.AddComponent<Mansion_Goal1>(), g => g.AddComponent<Mansion_EndGoal>(), "City2", "Loading"),
			("City2", null, g => g.AddComponent<City2_EndGoal>(), "City2", "TBC") };
		GameObject hud = Obj("HUDMessage");
		hud.AddComponent<GUIText>();
		Host.Register("HUDMessage", hud);

		foreach (var (level, goal1, end, saves, loads) in levels)
		{
			string before = Application.loadedLevelName;
			GameObject player = Walker("Player", "Player", 0f);
			GameObject hostage = Walker("Hostage", "Untagged", 50f);
			hostage.AddComponent<Animation>();
			FollowPlayer follow = hostage.AddComponent<FollowPlayer>();
			follow.Target = player.transform;
			follow.enabled = false;
			GameObject goal2 = Trigger("Goal2", 20f);
			end(goal2);
			GameObject first = goal1 == null ? null : Trigger("Goal1", 10f);
			if (first != null) goal1(first);
			Host.Frame();

			if (level != "MiddleEast")
			{
				if (first == null) goal2.renderer.enabled = false;
				Walk(player, 20f);
				Walk(player, 0f);
				Assert.Equal(before, Application.loadedLevelName);
				Assert.Equal(level, PlayerPrefs.GetString("CurrentLevel"));
			}
			if (first != null)
			{
				Walk(player, 10f);
				Assert.True(first == null);
				Assert.NotEqual("", GameObject.Find("HUDMessage(Clone)").guiText.text);
				Assert.Equal(level == "Mansion", follow.enabled);
			}
			else goal2.renderer.enabled = true;
			Assert.True(goal2.renderer.enabled);

			Walk(player, 20f);
			if (level == "City2")
			{
				Assert.Equal(before, Application.loadedLevelName);
				Walk(hostage, 20f);
			}
			Assert.Equal(loads, Application.loadedLevelName);
			Assert.Equal(saves, PlayerPrefs.GetString("CurrentLevel"));
		}
	}
}
