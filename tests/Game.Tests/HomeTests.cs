/*
 * Exercises the pet screen through the Fresh harness. Each test starts from cleared PlayerPrefs
 * that Start seeds before Player.Start loads the screen, so the screen reads the seeded money,
 * points, hunger and purchases. Clicks and sent events then drive the element tabs, the monster
 * slider, level up, the training dummy, the minigame panel and the menu. The tests read back
 * labels, transforms, animator triggers and saved prefs. Several tests call Start more than once
 * to compare a refused action with an allowed one from the same clean state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The pet screen: elements, level up, training, the minigame panel and the menu.</summary>
public class HomeTests
{
	static void Start(System.Action prefs = null)
	{
		Fresh.Prefs();
		// Prefs are set after clearing and before the player starts, since the screen reads them
		// only when it loads.
		prefs?.Invoke();
		Player.Start();
	}

	[Fact]
	public void PetScreenShowsTheElementsBoughtMonstersAndSlidesBetweenThem()
	{
		Start(() => { PlayerPrefs.SetInt("firePoints", 4); PlayerPrefs.SetInt("waterPoints", 7); Fresh.Buy("Kappa"); });
		Assert.Equal("100", Fresh.Text("TextMoney"));
		Assert.Equal("4", Fresh.Text("TextPoints"));
		Assert.Equal(Vector3.zero, Player.Find("Dragon").transform.localPosition);
		Assert.False(Fresh.Get<Button>("bArkan").interactable);
		Assert.False(Player.Find("Hug").GetComponent<HugBihaviour>().objsArrows[0].activeSelf);

		// Choosing water shows its points, its sprite and Sea as the first water monster. An arrow
		// appears because a second water monster, Kappa, was bought.
		Fresh.Run("click bWater");
		Assert.Equal("7", Fresh.Text("TextPoints"));
		Assert.Equal("waterElement", Fresh.Get<Image>("ImElement").sprite.name);
		Assert.True(Player.Find("Sea").activeSelf);
		Assert.True(Player.Find("ArrowRight").activeSelf);

		// The slide takes 15 frames: Sea is still shown after 14, and after the 15th Kappa is
		// centered and current while Sea is hidden.
		Fresh.Run("click ArrowRight", "frames 14");
		Assert.True(Player.Find("Sea").activeSelf);
		Fresh.Run("frames 1");
		Assert.Equal(Vector3.zero, Player.Find("Kappa").transform.localPosition);
		Assert.Equal("Kappa", MobCharacteristics.currMob.name);
		Assert.False(Fresh.Any("Sea").activeSelf);
	}

	[Fact]
	public void LevelUpTakesThePriceFromTheElementPointsOnlyWhenTheyReach()
	{
		Start(() => PlayerPrefs.SetInt("firePoints", 9));
		// With 9 points the button is not interactable, and the run reports that instead of
		// clicking.
		Assert.Contains("not interactable", Fresh.Run("click bLevelUp"));

		Start(() => PlayerPrefs.SetInt("firePoints", 25));
		// With 25 points the first level costs 10, which leaves 15 and saves level 1.
		Fresh.Run("click bLevelUp");
		Assert.Equal("1", Fresh.Text("TextLevel"));
		Assert.Equal("15", Fresh.Text("TextPoints"));
		Assert.Equal(1, PlayerPrefs.GetInt("Dragonlevel"));
	}

	[Fact]
	public void TrainingCostsHungerMovesToTheDummyAndItsHitsRaiseTheTraining()
	{
		Start(() => { Fresh.Buy("Dragon"); PlayerPrefs.SetFloat("Dragonhungry", 10); });
		// Training costs 10 hunger. With only 10 the training screen does not open and hunger is
		// unchanged.
		Fresh.Run("click bTrain", "frames 25");
		Assert.False(Fresh.Any("TrainUI").activeSelf);
		Assert.Equal(10, PlayerPrefs.GetFloat("Dragonhungry"));

		Start();
		var camera = Player.Find("CameraPet").transform;
		// From full hunger, training leaves 90, moves the pet camera to the dummy and dims the
		// light.
		Fresh.Run("click bTrain", "frames 25");
		Assert.Equal(90, PlayerPrefs.GetFloat("Dragonhungry"));
		Assert.Equal("90", Fresh.Text("TextHungry"));
		Assert.Equal(new Vector3(4, 2, -6), camera.position);
		Assert.Equal(0.6f, Fresh.Get<Light>("DirectLight").intensity);

		// One physical hit sets the dummy's state to 1..3 and gives 1% training. A magic click
		// during the physical attack is ignored until OnPhysicAttackEnd.
		Fresh.Run("click bPhysicAttack", "send Dragon OnAttackPhysic1", "send Men OnDamage");
		Assert.Equal("phisicAttack", Fresh.Get<Animator>("Dragon").lastTrigger);
		Assert.InRange(Fresh.Get<Animator>("Men").integers["state"], 1, 3);
		Assert.Equal("1%", Fresh.Text("TextTrain"));
		Fresh.Run("click bMagicAttack");
		Assert.Equal("phisicAttack", Fresh.Get<Animator>("Dragon").lastTrigger);

		Fresh.Run("send Dragon OnPhysicAttackEnd", "click bMagicAttack", "send Dragon OnAttackMagic1");
		Assert.Equal("magicAttack", Fresh.Get<Animator>("Dragon").lastTrigger);
		Assert.True(Fresh.Get<AudioSource>("Men").isPlaying);
		// The magic attack keeps dealing damage over time, reaching 41% after 270 frames, saved as
		// Dragontrain.
		Fresh.Run("frames 270");
		Assert.Equal("41%", Fresh.Text("TextTrain"));
		Assert.Equal(41, PlayerPrefs.GetInt("Dragontrain"));
	}

	[Fact]
	public void SlowDamageEndsWithTheTrainingAndCreditsOnlyTheMonsterThatTrained()
	{
		Start();
		Fresh.Run("click bTrain", "frames 25", "click bMagicAttack", "send Dragon OnAttackMagic1", "frames 2",
			"send Dragon OnMagicAttackEnd", "click bTrainBack", "frames 25");
		var trained = PlayerPrefs.GetInt("Dragontrain");
		// Slow damage stops when training is left: 300 frames on the water tab credit nothing to
		// Sea and nothing more to Dragon.
		Fresh.Run("click bWater", "frames 300");
		Assert.Equal(0, PlayerPrefs.GetInt("Seatrain"));
		Assert.Equal(trained, PlayerPrefs.GetInt("Dragontrain"));
	}

	/// <summary>
	/// Animation events in the order the monsters' attacks raise them.
	/// </summary>
	static readonly string[] events = { "MoveToTarget", "RotateToTarget", "OnAttackPhysic1", "OnAttackPhysic2", "OnPhysicAttackEnd",
		"OnAttackMagic1", "OnAttackMagic2", "OnMagicAttackEnd", "MoveToStart", "RotateToStart", "RotateStart" };

	[Fact]
	public void EverySixteenAttacksRunOnTheirMonsterAgainstTheDummy()
	{
		var names = new[] { "Dragon", "Phionix", "Salamandra", "Crab", "Sea", "Kappa", "Kelpie", "Murlocoml",
			"DugBog", "Lucotrus", "Erkling", "Jarvi", "Unicorn", "Pixie", "Festral", "Grindioloy" };
		Start(() => Fresh.Buy(names));
		var elements = new[] { "bFire", "bWater", "bEarth", "bArkan" };
		for (int i = 0; i < names.Length; i++)
		{
			// The first monster of each element is reached by its tab, and the other three by
			// sliding right.
			if (i % 4 == 0) Fresh.Run("click " + elements[i / 4]);
			else Fresh.Run("click ArrowRight", "frames 15");
			Assert.Equal(names[i], MobCharacteristics.currMob.name);
			Fresh.Run("click bTrain", "frames 25");
			var men = Fresh.Get<Animator>("Men");
			// Clearing the dummy's integers makes the later state check prove that this monster's
			// attack hit.
			men.integers.Clear();
			Fresh.Run("click bPhysicAttack");
			Assert.Equal("phisicAttack", Fresh.Get<Animator>(names[i]).lastTrigger);
			foreach (var e in events)
			{
				// Magic is clicked just before its first event, so the trigger switches to
				// magicAttack partway through the sequence.
				if (e == "OnAttackMagic1") Fresh.Run("click bMagicAttack");
				Fresh.Run($"send {names[i]} {e}", "frames 3");
				// Every active shot that carries MenAttackType is delivered to the dummy as a
				// collision.
				foreach (var shot in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<MenAttackType>() != null).ToList())
					Fresh.Run($"send Men OnCollisionEnter {shot.name}");
			}
			Assert.Equal("magicAttack", Fresh.Get<Animator>(names[i]).lastTrigger);
			Assert.True(men.integers.ContainsKey("state"), names[i] + " did not hit the dummy");
			// Calling the IAttack methods directly and ending both attacks exercises them outside
			// the button path; the 200 frames let slow damage finish before leaving.
			var attack = Fresh.Get<IAttack>(names[i]);
			attack.PhysicAttack();
			attack.MagicAttack();
			Fresh.Run($"send {names[i]} OnPhysicAttackEnd", $"send {names[i]} OnMagicAttackEnd");
			Fresh.Run("frames 200", "click bTrainBack", "frames 25");
		}
	}

	[Fact]
	public void MinigamePanelSlidesInTheElementsLotsAndPlayingCostsHunger()
	{
		Start(() => { Fresh.Buy("Dragon"); PlayerPrefs.SetFloat("Dragonhungry", 5); PlayerPrefs.SetFloat("Dragonmood", 20); });
		// With 5 hunger the minigame panel does not open.
		Fresh.Run("click bMoodUp", "frames 12");
		Assert.False(Fresh.Any("PanelMinigames").activeSelf);

		Start(() => { Fresh.Buy("Dragon"); PlayerPrefs.SetFloat("Dragonmood", 20); });
		// Opening the panel disables the pet camera. After 12 frames the panel is in place and
		// shows only lots of the current element, fire here.
		Fresh.Run("click bMoodUp");
		Assert.False(Fresh.Get<Camera>("CameraPet").enabled);
		Fresh.Run("frames 12");
		Assert.Equal(Vector3.zero, Player.Find("PanelMinigames").transform.localPosition);
		Assert.True(Player.Find("LotCrash").activeInHierarchy);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "LotRunes" && o.activeInHierarchy);

		Fresh.Run("click bInfoCrash");
		Assert.Equal("Knock the figures down with eight bullets.", Fresh.Text("TextInfo"));
		Fresh.Run("click bCloseInfo");
		Assert.False(Fresh.Any("PanelInfoWindow").activeSelf);
		Fresh.Run("click bCloseMinigames", "frames 12");
		Assert.True(Fresh.Get<Camera>("CameraPet").enabled);
		Assert.False(Fresh.Any("PanelMinigames").activeSelf);

		// Starting a minigame costs 5 hunger and loads its scene.
		Fresh.Run("click bMiniGames", "frames 12", "click bPlayPairs");
		Assert.Equal(95, PlayerPrefs.GetFloat("Dragonhungry"));
		Assert.Equal("Pairs", Engine.SceneName);
	}

	[Fact]
	public void SettingsPanelAndSceneButtons()
	{
		Start();
		Assert.Equal(1, PlayerPrefs.GetInt("firstLoad"));
		// On the pet screen the settings panel pauses the menu and offers no restart.
		Fresh.Run("click bSettings");
		Assert.True(Player.Find("PanelSetting").activeSelf);
		Assert.False(Fresh.Get<Button>("bRestart").interactable);
		Assert.Equal(NGameMenu.NGameMenuState.Pause, NGameMenu.Instance.State);
		Fresh.Run("click bResume");
		Assert.False(Fresh.Any("PanelSetting").activeSelf);

		// Each button leaves the screen, so every case starts over.
		foreach (var (button, scene) in new[] { ("bShop", "Shop"), ("bEnciclopedia", "Enciclopedia"), ("bBattle", "Map") })
		{
			Start();
			Fresh.Run("click " + button);
			Assert.Equal(scene, Engine.SceneName);
		}
	}
}
