/*
 * Plays the Pairs, Plumbing and Runes minigames through Fresh.Play, which enters each one from the
 * pet screen. The tests check scoring, element points, money, the pause menu, restart and the
 * clock. Helpers find cards by type, turn plumbing pieces to an accepted angle, and read the runes
 * being shown from RuneShower's private listWatchRunes, so a test can play correctly or wrongly on
 * purpose. A potion pref set partway through makes the next score count twice; for example 1 water
 * point, then 2 more, gives 3. Timings assume 50 frames a second.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Pairs, Plumbing and Runes minigames, reached from the pet screen.</summary>
public class PuzzleTests
{
	/// <summary>
	/// Only active cards count, so found pairs drop out and the loop at the end stops when none are
	/// left.
	/// </summary>
	static string[] Cards(TypeCard type) => Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<CardBihaviour>()?.type == type)
		.Select(o => o.name).ToArray();

	[Fact]
	public void PairsScoresMatchesClosesMismatchesAndEndsWhenAllAreFound()
	{
		Fresh.Play("Pairs");
		Fresh.Run("frames 100");
		// The separator in the timer may be a colon or a space, so the pattern accepts both.
		Assert.Matches("^1[: ]0$", Fresh.Text("TextTime"));

		var water = Cards(TypeCard.water);
		// A water pair scores one water point and one coin. The third click, on a fire card, is
		// turned face down again.
		Fresh.Run($"click {water[0]}", $"click {water[1]}", $"click {Cards(TypeCard.fire)[0]}", "frames 22");
		Assert.Equal("1", Fresh.Text("TextPointWater"));
		Assert.Equal(101, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("waterPoints"));
		Assert.Equal("cardHidden", Fresh.Get<Image>(Cards(TypeCard.fire)[0]).sprite.name);

		PlayerPrefs.SetFloat("potionWater", 100);
		Fresh.Run($"click {water[2]}", $"click {water[3]}", "frames 22");
		Assert.Equal("3", Fresh.Text("TextPointWater"));

		// A pair of all-element cards scores arkan points.
		var all = Cards(TypeCard.all);
		Fresh.Run($"click {all[0]}", $"click {all[1]}", "frames 22");
		Assert.Equal("1", Fresh.Text("TextPointArkan"));
		Assert.Equal(106, ShopBihaviour.money);

		var earth = Cards(TypeCard.earth)[0];
		var fire = Cards(TypeCard.fire)[0];
		// A mismatch stays face up for a while and is hidden again 45 frames later.
		Fresh.Run($"click {earth}", $"click {fire}", "frames 22");
		Assert.Equal("cardfire", Fresh.Get<Image>(fire).sprite.name);
		Fresh.Run("frames 45");
		Assert.Equal("cardHidden", Fresh.Get<Image>(fire).sprite.name);
		Assert.Equal("1", Fresh.Text("TextPointFire"));

		// The remaining pairs are cleared type by type. Finding the last one opens the end panel
		// with the totals.
		foreach (var type in new[] { TypeCard.earth, TypeCard.fire, TypeCard.arkan })
			while (Cards(type).Length > 0)
				Fresh.Run($"click {Cards(type)[0]}", $"click {Cards(type)[1]}", "frames 40");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		Assert.Equal("4", Fresh.Text("TextEndWater"));
		Assert.Equal("3", Fresh.Text("TextEndFire"));
	}

	[Fact]
	public void PairsPausesTimerCardsAndSoundResumesRestartsAndEndsOnTime()
	{
		Fresh.Play("Pairs");
		// While paused, the timer and ambient sound are frozen; the separator is normalised
		// because it may change while the digits stay fixed.
		Fresh.Run("frames 150", "click bPause");
		Assert.True(Player.Find("PanelSetting").activeSelf);
		var time = Fresh.Text("TextTime").Replace(' ', ':');
		var ambient = Fresh.Get<AudioSource>("Ambient");
		Fresh.Run("frames 100");
		Assert.Equal(time, Fresh.Text("TextTime").Replace(' ', ':'));
		Assert.False(ambient.isPlaying);
		var water = Cards(TypeCard.water);
		Fresh.Run($"click {water[0]}", "frames 22");
		Assert.Equal("cardHidden", Fresh.Get<Image>(water[0]).sprite.name);

		// The click made while paused turns the card over once play resumes.
		Fresh.Run("click bResume", "frames 1");
		Assert.True(ambient.isPlaying);
		Fresh.Run("frames 22");
		Assert.Equal("cardwater", Fresh.Get<Image>(water[0]).sprite.name);

		// Restart charges hunger again, 100 - 5 - 5 = 90, and clears the timer. After 3100 more
		// frames the clock ends the game as a loss.
		Fresh.Run("click bPause", "click bRestart", "frames 1");
		Assert.Equal(90, PlayerPrefs.GetFloat("Dragonhungry"));
		Assert.Equal("", Fresh.Text("TextTime"));
		Fresh.Run("frames 100", "click Card1", "frames 60");
		Assert.NotEqual("cardHidden", Fresh.Get<Image>("Card1").sprite.name);
		Fresh.Run("frames 3100");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
	}

	/// <summary>Turns every piece of the scheme to a right quarter.</summary>
	static void Turn()
	{
		foreach (var part in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<PartBihaviour>()).Where(p => p != null).ToList())
		{
			// The current quarter is 0..3, and turns is the fewest clicks to reach any accepted
			// angle, each click adding one quarter. For example, at 3 with angleTrue 1: (1 - 3 +
			// 4) % 4 = 2.
			int angle = Mathf.RoundToInt(part.transform.localEulerAngles.z / 90) % 4;
			int turns = part.anglesTrue.Min(a => (a.angleTrue - angle + 4) % 4);
			// Ten frames let each turn finish before the next click.
			for (int i = 0; i < turns; i++) Fresh.Run($"send {part.name} OnMouseDown", "frames 10");
		}
	}

	[Fact]
	public void PlumbingFillsARightSchemeScoresAndBringsTheNext()
	{
		Fresh.Play("Plumbing", "bWater");
		Fresh.Run("frames 20");
		// A right scheme fills within 65 frames and gives 3 points, 3 coins and 3 water points.
		Turn();
		Fresh.Run("frames 65");
		Assert.Equal("3", Fresh.Text("TextPoints"));
		Assert.Equal(103, ShopBihaviour.money);
		Assert.Equal(3, PlayerPrefs.GetInt("waterPoints"));
		Assert.True(Fresh.Get<Image>("Water3").fillAmount >= 1);
		float least = 1;
		// The sign's fill reaches 0 only briefly, so its lowest value over 140 frames is tracked.
		// By then the second scheme has replaced the first.
		for (int i = 0; i < 140; i++)
		{
			Fresh.Run("frames 1");
			least = System.Math.Min(least, Fresh.Get<Image>("ImSignWater").fillAmount);
		}
		Assert.Equal(0, least);
		Assert.Contains(Engine.Objects, o => o.name == "Shema2(Clone)");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Shema1(Clone)");

		// With the potion the next scheme scores 6, for 9 in all.
		PlayerPrefs.SetFloat("potionWater", 100);
		Fresh.Run("frames 20");
		Turn();
		Fresh.Run("frames 90");
		Assert.Equal("9", Fresh.Text("TextPoints"));
	}

	[Fact]
	public void PlumbingClockPausesRestartsAndEndsTheGame()
	{
		Fresh.Play("Plumbing", "bWater");
		// The progress line is frozen while paused and keeps falling after resume.
		Fresh.Run("frames 20", "click bPause");
		var line = Fresh.Get<Image>("ProgressLine").fillAmount;
		Fresh.Run("frames 100");
		Assert.Equal(line, Fresh.Get<Image>("ProgressLine").fillAmount);
		Fresh.Run("click bResume", "frames 100");
		Assert.True(Fresh.Get<Image>("ProgressLine").fillAmount < line);

		// Restart costs hunger again and refills the line. After 6020 more frames the game ends
		// with no points.
		Fresh.Run("click bPause", "click bRestart", "frames 20");
		Assert.Equal(85, PlayerPrefs.GetFloat("Seahungry"));
		Assert.Equal(1f, Fresh.Get<Image>("ProgressLine").fillAmount, 2);
		Fresh.Run("frames 6020");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		Assert.Equal("0", Fresh.Text("TextEndPoints"));
	}

	/// <summary>
	/// Reads RuneShower's private listWatchRunes, the runes in the order they are checked.
	/// </summary>
	static List<RunaData> Watched() =>
		(List<RunaData>)typeof(RuneShower).GetField("listWatchRunes", BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(Fresh.Get<RuneShower>("RuneShower"));

	static RunaData Shown() => Watched()[0];

	/// <summary>Waits until the runes have been shown (the next button appears).</summary>
	static void Watch()
	{
		// Polls at most 100 times, 10 frames each; bNext counts as shown only when it is
		// interactable and scaled above zero.
		for (int i = 0; i < 100 && !(Fresh.Get<Button>("bNext").interactable && Player.Find("bNext").transform.localScale.x > 0); i++)
			Fresh.Run("frames 10");
	}

	/// <summary>Waits until the runes have been shown, then traces them in order.</summary>
	static void Trace()
	{
		Watch();
		foreach (var rune in Watched().ToList())
		{
			// Each rune is traced by pressing on its first point and entering every point in
			// order.
			Fresh.Run($"send Point{rune.masPoints[0]} OnDown", "frames 1");
			foreach (var p in rune.masPoints) Fresh.Run($"send Point{p} OnEnter");
			Fresh.Run("frames 30");
		}
	}

	[Fact]
	public void RunesAreShownThenTracedInOrderAndEarlyLiftingStartsOver()
	{
		Fresh.Play("Runes", "bArkan");
		// The torch appears while the runes are being shown; by 250 frames they have been shown
		// and bNext works.
		Fresh.Run("frames 160");
		Assert.Contains(Engine.Objects, o => o.name == "Torch(Clone)");
		Fresh.Run("frames 90");
		Assert.True(Fresh.Get<Button>("bNext").interactable);
		var rune = Shown().masPoints;

		// Entering only the first point and then lifting on the second is a failure: no score and
		// the fail sound.
		Fresh.Run($"send Point{rune[0]} OnDown", "pointer 3 3", "frames 1", $"send Point{rune[0]} OnEnter", $"send Point{rune[1]} OnUp", "frames 80");
		Assert.Equal("0", Fresh.Text("TextScores"));
		Assert.Contains(Engine.Objects, o => o.GetComponent<AudioSource>()?.clip?.name == "fail");

		PlayerPrefs.SetFloat("potionArkan", 100);
		// A full trace with the potion scores 2. The restart below resets the score to 0 and shows
		// a new rune.
		Fresh.Run($"send Point{rune[0]} OnDown", "frames 1");
		foreach (var p in rune) Fresh.Run($"send Point{p} OnEnter");
		Fresh.Run("frames 30");
		Assert.Equal("2", Fresh.Text("TextScores"));
		Assert.Equal(101, ShopBihaviour.money);

		Fresh.Run("click bPause", "click bRestart", "frames 250");
		Assert.Equal("0", Fresh.Text("TextScores"));
		rune = Shown().masPoints;
		Fresh.Run($"send Point{rune[0]} OnDown", "frames 1");
		foreach (var p in rune) Fresh.Run($"send Point{p} OnEnter");
		Fresh.Run("frames 30");
		Assert.Equal("2", Fresh.Text("TextScores"));
	}

	[Fact]
	public void RunesGrowAfterThreeInARowAndRepeatReplaysTheSequenceInOrder()
	{
		Fresh.Play("Runes", "bArkan");
		// Three runes traced in a row score 3 and make the next round show two runes.
		for (int i = 0; i < 3; i++) Trace();
		Assert.Equal("3", Fresh.Text("TextScores"));
		Watch();
		var shown = Watched().ToList();
		Assert.Equal(2, shown.Count);

		// The torch lands on each rune's points after the first, the runes in the order they are checked.
		Fresh.Run("click bRepeat");
		var points = new List<int>();
		// Torch positions are sampled each frame until bNext is back, and each visit to a point is
		// recorded once. The result is compared with each rune's points after its first.
		for (int i = 0; i < 400 && !Fresh.Get<Button>("bNext").interactable; i++)
		{
			var torch = Engine.Objects.Last(o => o.name == "Torch(Clone)").transform.position;
			var point = Enumerable.Range(0, 6).FirstOrDefault(p => Player.Find("Point" + p).transform.position == torch, -1);
			if (point >= 0 && (points.Count == 0 || points[^1] != point)) points.Add(point);
			Fresh.Run("frames 1");
		}
		Assert.Equal(shown.SelectMany(r => r.masPoints.Skip(1)), points);
		// Repeat must leave the runes unchanged, and tracing both adds 2.
		Assert.Equal(shown, Watched());
		Trace();
		Assert.Equal("5", Fresh.Text("TextScores"));
	}

	[Fact]
	public void RunesNextCostsThePenaltyAndTheClockEndsTheGame()
	{
		Fresh.Play("Runes", "bArkan");
		// bNext pressed before the runes are shown is rejected as not visible.
		Assert.Equal("bNext cannot be seen\n", Fresh.Run("click bNext"));
		Fresh.Run("frames 250");
		var line = Fresh.Get<Image>("ProgressLine");
		var before = line.fillAmount;
		// bNext costs time from the line; the check allows a drop of 19 to 21 of its 120 parts
		// across the frames run, pause included.
		Fresh.Run("click bNext", "frames 10", "click bPause", "click bResume", "frames 60");
		Assert.InRange(before - line.fillAmount, 19f / 120, 21f / 120);
		Fresh.Run("frames 60");
		// SecondLine is off once the penalty has been shown.
		Assert.False(Fresh.Get<Image>("SecondLine").enabled);
		Fresh.Run("click bPause", "frames 100");
		Assert.True(Player.Find("PanelSetting").activeSelf);
		// The clock ends the game after 6000 frames. Restarting from the end panel charges 5
		// hunger and refills the line.
		Fresh.Run("click bResume", "frames 6000");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		var hunger = PlayerPrefs.GetFloat("Unicornhungry");
		Fresh.Run("click bRestartEnd", "frames 1");
		Assert.Equal(hunger - 5, PlayerPrefs.GetFloat("Unicornhungry"));
		Assert.Equal(1f, line.fillAmount, 2);
	}
}
