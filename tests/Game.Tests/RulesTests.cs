/*
 * Checks the rules of MonsterData, MobCharacteristics, RunaData and the XML nodes without loading
 * a scene, each test starting from cleared PlayerPrefs. The Monster helper loads once to seed the
 * defaults, writes the wanted hunger, mood and level under the monster's name, and loads again so
 * the data reads them.
 */
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on that need no scene.</summary>
public class RulesTests
{
	static MonsterData Monster(float hungry = 100, float mood = 100, int level = 0)
	{
		Fresh.Prefs();
		var data = new MonsterData { name = "Test", type = TypeElements.water, pricesLevel = new[] { 0, 10, 20, 40, 80, 160 } };
		// The first Load seeds defaults; the writes below replace them before the second Load
		// reads them.
		data.Load();
		PlayerPrefs.SetFloat("Testhungry", hungry);
		PlayerPrefs.SetFloat("Testmood", mood);
		PlayerPrefs.SetInt("Testlevel", level);
		data.Load();
		return data;
	}

	[Fact]
	public void FirstLoadSeedsHungerAndMoodAndKeepsABoughtMonsterBought()
	{
		Fresh.Prefs();
		var data = new MonsterData { name = "Test", isBuy = true, price = 70 };
		data.Load();
		Assert.Equal(100, PlayerPrefs.GetFloat("Testhungry"));
		Assert.Equal(100, data.moodPercent);
		Assert.Equal(70, PlayerPrefs.GetInt("Testprice"));
		// A second Load keeps the purchase saved, and a new object with the same name reads it
		// back as bought.
		data.Load();
		Assert.Equal(1, PlayerPrefs.GetInt("Testbuy"));

		var other = new MonsterData { name = "Test" };
		other.Load();
		Assert.True(other.isBuy);
	}

	[Fact]
	public void HungerIsClampedAtZeroAndTheClampedValueIsSaved()
	{
		var data = Monster(hungry: 100);
		// AddHungry works from the saved 3.7, not the loaded 100: 3.7 - 10 is clamped to 0 and
		// saved.
		PlayerPrefs.SetFloat("Testhungry", 3.7f);
		data.AddHungry(-10);
		Assert.Equal(0, data.hungryPercent);
		Assert.Equal(0, PlayerPrefs.GetFloat("Testhungry"));
	}

	[Fact]
	public void MoodRisesToAtMostAHundredAndAFullMoodRefuses()
	{
		var data = Monster(mood: 97.6f);
		// Adding 0 saves the mood as a whole number, 97.6 to 97. Then 97 + 5 is capped at 100, and
		// at 100 the call returns false.
		Assert.True(data.AddMoodPercent(0));
		Assert.Equal(97, PlayerPrefs.GetFloat("Testmood"));
		Assert.True(data.AddMoodPercent(5));
		Assert.Equal(100, PlayerPrefs.GetFloat("Testmood"));
		Assert.False(data.AddMoodPercent(5));
	}

	[Fact]
	public void TrainingGrowsBelowLevelFiveOnly()
	{
		var data = Monster(level: 4);
		data.AddTrain(3);
		Assert.Equal(3, PlayerPrefs.GetInt("Testtrain"));
		// Only the saved level changes, with no reload, so the level-5 check reads it from prefs
		// and training stays at 3.
		PlayerPrefs.SetInt("Testlevel", 5);
		data.AddTrain(3);
		Assert.Equal(3, data.trainPercent);
	}

	[Fact]
	public void FromLevelFourThereIsNoNextPriceAndAtFiveTheProgressIsFull()
	{
		var data = Monster(level: 3);
		// At level 3 the next price is pricesLevel[4] = 80, and 40 of 80 is 0.5. At level 5 there
		// is no next price and progress is full.
		Assert.Equal(80, data.GetNextPrice());
		Assert.Equal(0.5f, data.GetProgressTrain(40));
		data = Monster(level: 5);
		Assert.Equal(-1, data.GetNextPrice());
		Assert.Equal(1, data.GetProgressTrain(0));
	}

	[Fact]
	public void ElementPointsAreSavedAndNeverRobbedBelowZero()
	{
		Fresh.Prefs();
		// AddPointsAll gives every element 2, so fire has 3 + 2 = 5, and robbing 8 stops at 0.
		MobCharacteristics.AddPointsElement(TypeElements.fire, 3);
		MobCharacteristics.AddPointsAll(2);
		Assert.Equal(5, PlayerPrefs.GetInt("firePoints"));
		Assert.Equal(2, MobCharacteristics.GetPointsElement(TypeElements.arkan));
		MobCharacteristics.RobPointsElement(TypeElements.fire, 8);
		Assert.Equal(0, MobCharacteristics.GetPointsElement(TypeElements.fire));

		PlayerPrefs.SetInt("earthPoints", 7);
		// Adding reads the saved 7 first, so the field becomes 8.
		MobCharacteristics.AddPointsElement(TypeElements.earth, 1);
		Assert.Equal(8, MobCharacteristics.pointsEarth);
	}

	[Fact]
	public void ARuneIsDoneOnlyWhenItsPointsComeInOrder()
	{
		var rune = new RunaData { masPoints = new[] { 2, 5, 1 } };
		// 5 is not the first point. 2 starts the rune, a stray 3 does not undo it, and only the
		// final 1 completes it and returns true.
		Assert.False(rune.CompareNextNumber(5));
		Assert.False(rune.CompareNextNumber(2));
		Assert.False(rune.CompareNextNumber(3));
		Assert.False(rune.CompareNextNumber(5));
		Assert.True(rune.CompareNextNumber(1));
		Assert.Equal(1, rune.GetLastNuber());

		// After a reset the sequence starts over, so 1 alone fails.
		rune.ResetEnterNumbers();
		Assert.False(rune.CompareNextNumber(1));
	}

	[Fact]
	public void XmlPathsWalkNodesAndListIndexes()
	{
		var leaf = new XMLNode { ["b"] = "value" };
		var list = new XMLNodeList();
		list.Push(new XMLNode());
		list.Push(new XMLNode());
		// Push returns the new count.
		Assert.Equal(3, list.Push(leaf));
		var root = new XMLNode { ["a"] = list, ["name"] = "root" };

		// Paths split on '>' and a number indexes a list. When the walk reaches a string value the
		// rest of the path is ignored, and a missing key gives null.
		Assert.Equal("value", root.GetValue("a>2>b"));
		Assert.Same(leaf, root.GetNode("a>2"));
		Assert.Same(list, root.GetNodeList("a"));
		Assert.Equal("root", root.GetValue("name>ignored"));
		Assert.Null(root.GetValue("missing>b"));
		Assert.Same(leaf, list.Pop());
	}
}
