using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts every test afresh: empty PlayerPrefs and the game's static state as on a first
/// start.</summary>
static class Fresh
{
	public static void Prefs()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Random.InitState(1);
		ShopBihaviour.money = 100;
		MobCharacteristics.pointsFire = MobCharacteristics.pointsWater = MobCharacteristics.pointsEarth = MobCharacteristics.pointsArkan = 0;
		HugBihaviour.lastElementType = TypeElements.fire;
		foreach (var name in new[] { "iterElement", "oldIterElement", "lastIterElement" })
			typeof(HugBihaviour).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		typeof(HugBihaviour).GetField("isTrainView", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(CharacteristicTimer).GetField("timeCorrection", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
		typeof(CharacteristicTimer).GetField("element", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, TypeElements.fire);
	}

	/// <summary>Loads the scene the way the player does.</summary>
	public static void Scene(string name = "Home")
	{
		Prefs();
		Player.Start(name);
	}

	/// <summary>Saves the monsters as bought, full and content, as a returning player has them.</summary>
	public static void Buy(params string[] names)
	{
		PlayerPrefs.SetInt("firstLoad", 1);
		foreach (var name in names)
		{
			PlayerPrefs.SetInt(name + "firstLoad", 1);
			PlayerPrefs.SetInt(name + "buy", 1);
			PlayerPrefs.SetFloat(name + "hungry", 100);
			PlayerPrefs.SetFloat(name + "mood", 100);
		}
	}

	/// <summary>Plays the lot from the panel of the element it stands in.</summary>
	public static void Play(string lot, string element = "bFire")
	{
		Prefs();
		Buy("Unicorn");
		Player.Start();
		Run("click " + element, "click bMiniGames", "frames 12", "click bPlay" + lot);
		Assert.Equal(lot, Engine.SceneName);
	}

	public static string Run(params string[] commands)
	{
		var output = "";
		foreach (var c in commands) output += Player.Execute(c);
		return output;
	}

	/// <summary>An object of that name, active or not.</summary>
	public static GameObject Any(string name) => System.Linq.Enumerable.First(Engine.Objects, o => o.name == name);

	public static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
	public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
}
