/*
 * Drives the game's small components frame by frame through the Fresh harness, either in a loaded
 * scene or on bare GameObjects that Make creates after Empty has loaded the Map scene. Commands
 * such as "frames N", "click" and "send" advance time or fire events. The assertions then read
 * component fields, PlayerPrefs and the captured console. Timings rely on the harness stepping 50
 * frames a second, the rate the FPS label reports, so 25 frames is half a second. Static state a
 * test changes (language, time scale, event handlers, console) is put back before the test ends.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sound, language, analytics and the small components, in a scene or on plain objects
/// built the way a scene builds them.</summary>
public class ComponentTests
{
	/// <summary>An empty scene to put plain objects in.</summary>
	static void Empty()
	{
		// The name check makes a failed load stop the test here, rather than let objects left from
		// an earlier scene affect the later assertions.
		Fresh.Scene("Map");
		Assert.Equal("Map", Engine.SceneName);
	}

	/// <summary>
	/// Adds T to a new, active GameObject, so its Awake and OnEnable run at once and its Start runs
	/// on the next frame the harness steps.
	/// </summary>
	static T Make<T>(string name = "Plain") where T : Component => new GameObject(name).AddComponent<T>();

	static string Output(Action action)
	{
		// Console output goes to a StringWriter and is put back in finally, so an action that
		// throws cannot leave later tests writing into this buffer; the text is read only after
		// the console is restored.
		var before = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(before); }
		return writer.ToString();
	}

	[Fact]
	public void SoundControllerPlaysOnFreeSourcesAndRemembersMelodyTimes()
	{
		Fresh.Scene();
		var sound = SoundController.instance;
		Assert.True(sound.sourceMainMelody.isPlaying);
		// Each Play takes the first free source in masSources, so the two clips land on sources 0
		// and 1 in call order.
		sound.Play("eat");
		sound.Play("coins");
		Assert.Equal(new[] { "eat", "coins" }, sound.masSources.Take(2).Select(s => s.clip.name));
		Assert.True(sound.masSources[1].isPlaying);

		// At 50 frames a second, 100 frames on the training screen leave the train melody 2 s in.
		Fresh.Run("click bTrain", "frames 100");
		Assert.Equal("train", sound.sourceMainMelody.clip.name);
		// After leaving and coming back, the melody resumes at the saved 2 s plus the one frame
		// run since returning, which gives 2.02 s; the saved time is also kept in PlayerPrefs.
		Fresh.Run("click bTrainBack", "frames 50", "click bTrain", "frames 1");
		Assert.Equal(2.02f, sound.sourceMainMelody.time, 2);
		Assert.Equal(2f, PlayerPrefs.GetFloat("trainsoundTime"), 1);

		// A sound sent to the pet goes through the same pool of free sources.
		Fresh.Run("send Dragon PlaySound roar");
		Assert.Contains(sound.masSources, s => s.isPlaying && s.clip.name == "roar");

		Fresh.Run("frames 25", "click bTrainBack", "frames 50");
		var left = sound.sourceMainMelody.time;
		// Going to the shop and back home must resume the main melody at the time it had when
		// left, not restart it.
		Fresh.Run("click bShop", "click bHome");
		var melody = SoundController.instance.sourceMainMelody;
		Assert.True(melody.isPlaying);
		Assert.Equal(left, melody.time, 2);
	}

	[Fact]
	public void CustomAudioSourceFollowsTheMenuAndTheUsersSoundSettings()
	{
		Fresh.Scene();
		Fresh.Run("click bMiniGames", "frames 12", "click bPlayPairs", "frames 1");
		var ambient = Fresh.Get<AudioSource>("Ambient");
		Assert.Equal(1f, ambient.spatialBlend);
		Fresh.Run("send Menu OnSoundVolume 0.5");
		Assert.Equal(0.5f, ambient.volume);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("soundVolume"));
		// Pausing stops the source. Turning sound off in the pause menu disables it and clears
		// UserSettings.SoundEnabled, and turning sound on again plays it after resume.
		Fresh.Run("click bPause", "frames 1");
		Assert.False(ambient.isPlaying);
		Fresh.Run("click bSound", "click bResume", "frames 1");
		Assert.False(ambient.enabled);
		Assert.False(UserSettings.SoundEnabled);
		Fresh.Run("click bPause", "frames 1", "click bSound", "click bResume", "frames 1");
		Assert.True(ambient.isPlaying);

		// The bell lasts 1 s and has a 0.5 s delay: it is silent at 24 frames and playing by 26,
		// since 0.5 s is 25 frames.
		var delayed = Make<CustomAudioSource>("Delayed");
		delayed.GetComponent<AudioSource>().clip = AudioClip.Create("bell", 1000, 1, 1000, false);
		(delayed.AutoPlay, delayed.DelayedStart) = (true, 0.5f);
		UserSettings.SoundEnabled = true;
		Fresh.Run("frames 24");
		Assert.False(delayed.GetComponent<AudioSource>().isPlaying);
		Fresh.Run("frames 2");
		Assert.True(delayed.GetComponent<AudioSource>().isPlaying);
		// A Stop after Play must also cancel the pending delayed start, so nothing is playing 30
		// frames later.
		delayed.Stop();
		delayed.Play();
		delayed.Stop();
		Fresh.Run("frames 30");
		Assert.False(delayed.GetComponent<AudioSource>().isPlaying);

		// Each drop lasts 0.5 s (500 samples at 1000 Hz, 25 frames), so it has ended after 31
		// frames, and the loop plays one again before frame 106. A pause and resume must not break
		// the loop.
		var loop = Make<CustomAudioSource>("Loop");
		(loop.AutoPlay, loop.CustomLoop, loop.LoopInterval) = (true, true, 2);
		loop.LoopSounds = new[] { AudioClip.Create("drop1", 500, 1, 1000, false), AudioClip.Create("drop2", 500, 1, 1000, false) };
		var drop = loop.GetComponent<AudioSource>();
		Fresh.Run("frames 1");
		Assert.True(drop.isPlaying);
		Fresh.Run("frames 30");
		Assert.False(drop.isPlaying);
		Fresh.Run("frames 75");
		Assert.True(drop.isPlaying);
		Fresh.Run("frames 30", "click bPause", "frames 1", "click bResume", "frames 1");
		Assert.True(drop.isPlaying);
	}

	[Fact]
	public void AudioFaderFadesThenStopsAndRemovesItself()
	{
		// Fading from 0 to 1 gives about half volume after 38 frames and full volume after 78;
		// StopOnEnd then stops the source and removes the fader.
		Empty();
		var source = Make<AudioSource>();
		source.clip = AudioClip.Create("wind", 10000, 1, 1000, false);
		var fader = source.gameObject.AddComponent<AudioFader>();
		(fader.From, fader.To, fader.StopOnEnd) = (0, 1, true);
		source.Play();
		Fresh.Run("frames 38");
		Assert.Equal(0.5f, source.volume, 1);
		Fresh.Run("frames 40");
		Assert.Equal(1f, source.volume);
		Assert.False(source.isPlaying);
		Assert.Null(source.GetComponent<AudioFader>());
	}

	[Fact]
	public void TextsAreTranslatedOnceTheTableIsLoadedAndTheLanguageCanBeChosen()
	{
		Empty();
		var text = Make<Text>("Label");
		text.text = "PLAY";
		// LocalizeUIText hides the Text until the table is ready. On the next frame it swaps the
		// key for its translation, shows the Text again and removes itself.
		text.gameObject.AddComponent<LocalizeUIText>();
		Assert.False(text.enabled);
		Fresh.Run("frames 1");
		Assert.True(text.enabled);
		Assert.Equal("Play", text.text);
		Assert.Null(text.GetComponent<LocalizeUIText>());

		// LanguageSelection fills its UIPopupList on its first frame, and setting the list's value
		// switches Localization.language.
		var list = Make<LanguageSelection>("Languages").GetComponent<UIPopupList>();
		Fresh.Run("frames 1");
		Assert.Equal(new[] { "English", "Russian" }, list.items);
		// Localization.language is static, so English is restored in finally even when an
		// assertion fails.
		try
		{
			list.value = "Russian";
			Assert.Equal("Russian", Localization.language);
			Assert.Equal("Настройки", Localizator.Localize("SETTINGS"));
		}
		finally { Localization.language = "English"; }

		Fresh.Scene();
		try
		{
			// In the full scene the language is chosen in the settings panel, and the shop caption
			// shows it after the scene change.
			Fresh.Run("click bSettings", "frames 1", "send Language set_value Russian", "click bResume", "click bShop");
			Assert.Equal("Магазин", Fresh.Text("CaptionShop"));
		}
		finally { Localization.language = "English"; }
	}

	[Fact]
	public void AnalyticsReachTheManagerOnlyWhileItIsInTheScene()
	{
		Empty();
		// With no EventManager in the scene, SafeAnalytics writes nothing.
		Assert.Equal("", Output(() => SafeAnalytics.LevelWin("3", "hard")));
		var manager = Make<FenriVo.EventManager>("Analytics");
		// Each call is expected to log its direct event and also a Custom event whose name joins
		// the arguments with underscores; for example LevelLose("3", "hard") gives
		// Level_lose_3_hard.
		var log = Output(() =>
		{
			SafeAnalytics.ButtonClick("shop");
			SafeAnalytics.LevelLose("3", "hard");
			SafeAnalytics.LootConsume("coins", 5, "food");
			SafeAnalytics.InappPurchaseRestored(true);
		});
		Assert.Contains("ButtonClick shop", log);
		Assert.Contains("Custom button_shop", log);
		Assert.Contains("Custom Level_lose_3_hard", log);
		Assert.Contains("LootConsume coins 5 food", log);
		Assert.Contains("Custom loot_consume_coins_food", log);
		Assert.Contains("InappPurchaseRestored True", log);
		// Destroy takes effect at the end of the frame, so one frame runs before checking that the
		// calls are silent again.
		UnityEngine.Object.Destroy(manager.gameObject);
		Fresh.Run("frames 1");
		Assert.Equal("", Output(() => SafeAnalytics.ButtonClick("shop")));
	}

	[Fact]
	public void SmallUiComponents()
	{
		Empty();
		var image = Make<Image>("Picture");
		// The sprite rect is 200 by 100, so AspectRatioHelper sets the fitter's ratio to 200 / 100
		// = 2.
		image.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 200, 100), Vector2.zero);
		image.gameObject.AddComponent<AspectRatioFitter>();
		Assert.Equal(2f, image.gameObject.AddComponent<AspectRatioHelper>().GetComponent<AspectRatioFitter>().aspectRatio);
		var blank = Make<Image>("Blank");
		// MissingImageColor turns an Image that has no sprite black.
		blank.gameObject.AddComponent<MissingImageColor>();
		Assert.Equal(Color.black, blank.color);

		var loading = Make<Text>("Loading");
		loading.text = "Loading";
		// The label gains a dot after 18 frames and is back to its plain text 51 frames later.
		loading.gameObject.AddComponent<NULoadingLabel>();
		Fresh.Run("frames 18");
		Assert.Equal("Loading.", loading.text);
		Fresh.Run("frames 51");
		Assert.Equal("Loading", loading.text);

		// At 50 degrees a second, 11 frames (0.22 s) turn the spinner 11 degrees around z.
		var rotator = new GameObject("Spinner", typeof(RectTransform)).AddComponent<NURotator>();
		rotator.SpeedVector = new Vector3(0, 0, 50);
		Fresh.Run("frames 11");
		Assert.Equal(11f, rotator.transform.localEulerAngles.z, 1);

		// OnPress applies pressedScale and OnRelease restores a unit scale.
		var press = Make<ButtonEventControl>("Pressed");
		press.pressedScale = new Vector3(0.9f, 0.9f, 1);
		press.OnPress();
		Assert.Equal(press.pressedScale, press.transform.localScale);
		press.OnRelease();
		Assert.Equal(Vector3.one, press.transform.localScale);

		var mood = Make<MoodBihaviour>("Mood");
		(mood.imMoodState, mood.moodUpSignalOn, mood.moodUpSignalOff) = (Make<Image>("State"), new GameObject("On"), new GameObject("Off"));
		(mood.spriteMoodHappy, mood.spriteMoodNormal, mood.spriteMoodBad) = (image.sprite, Sprite.Create(new Texture2D(1, 1), new Rect(), Vector2.zero), blank.sprite);
		// A value of 20 shows the mood-up signal; a value of 50 shows the normal sprite and hides
		// the signal again.
		mood.SetScaleValue(20);
		Assert.True(mood.moodUpSignalOn.activeSelf);
		mood.SetScaleValue(50);
		Assert.Same(mood.spriteMoodNormal, mood.imMoodState.sprite);
		Assert.False(mood.moodUpSignalOn.activeSelf);

		var widget = Make<UIWidget>("Widget");
		// After one frame, SmartBasedOn makes the target widget keep its aspect based on height.
		Make<SmartBasedOn>("Smart").targetWidget = widget;
		Fresh.Run("frames 1");
		Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, widget.keepAspectRatio);
	}

	[Fact]
	public void BannerLoadingPanelAndDebugLogHelpers()
	{
		Empty();
		var root = Make<UIRoot>("Root");
		// The root stays inactive while BannerSetup is added and wired, so the component's Awake
		// runs only on activation, after its fields are set.
		root.gameObject.SetActive(false);
		var banner = root.gameObject.AddComponent<BannerSetup>();
		(banner.uiRoot, banner.menuWidget, banner.bannerWidget) = (root, Make<UIWidget>("Menu"), Make<UIWidget>("Banner"));
		banner.bannerWidget.gameObject.SetActive(false);
		root.gameObject.SetActive(true);
		banner.SetBanner(true);
		Assert.Equal(172, banner.menuWidget.bottomAnchor.absolute);
		Assert.Equal(172, banner.bannerWidget.topAnchor.absolute);
		Assert.True(banner.bannerWidget.gameObject.activeSelf);
		// The parameterless SetBanner reads AMConfigsParser.AMBuildParamsInside.hasBanner, false
		// here, which resets the offset and hides the banner.
		AMConfigsParser.AMBuildParamsInside.hasBanner = false;
		banner.SetBanner();
		Assert.Equal(0, banner.menuWidget.bottomAnchor.absolute);
		Assert.False(banner.bannerWidget.gameObject.activeSelf);

		var loading = Make<LoadingAds>("Loading");
		loading.tPanelDisconect = new GameObject("Disconnect").transform;
		// The disconnect panel scales up to 1.01 over 11 frames when shown and down to zero when
		// hidden.
		loading.ShowPanelDisconect();
		Fresh.Run("frames 11");
		Assert.Equal(new Vector3(1.01f, 1.01f, 1.01f), loading.tPanelDisconect.localScale);
		int shown = 0;
		// Hiding raises Interstitial.Finished once. The handler is removed right away because the
		// event is static and would keep counting in later tests.
		Action count = () => shown++;
		AMEvents.Ad.Interstitial.Finished += count;
		loading.HidePanelDisconect();
		AMEvents.Ad.Interstitial.Finished -= count;
		Fresh.Run("frames 11");
		Assert.Equal(Vector3.zero, loading.tPanelDisconect.localScale);
		Assert.Equal(1, shown);

		Assert.Contains("hello", Output(() => CDebug.Log("hello")));

		// The OSXHandler's object is gone from the scene one frame after it is made.
		var osx = Make<OSXHandler>("OSX");
		Fresh.Run("frames 1");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "OSX");
	}

	[Fact]
	public void FireFpsAndMenFireComponents()
	{
		Empty();
		var light = Make<Light>("Fire");
		var fire = light.gameObject.AddComponent<FireLightScript>();
		fire.fireLight = light;
		// The flicker keeps the light between 0.25 and 0.5 on every one of 20 frames.
		for (int i = 0; i < 20; i++)
		{
			Fresh.Run("frames 1");
			Assert.InRange(light.intensity, 0.25f, 0.5f);
		}

		Make<SimpleFpsCounter>("Fps");
		// After 6 steady frames at 50 a second, the label shows 50 as the current, lowest and
		// highest rate.
		Fresh.Run("frames 6");
		Assert.Contains(GUI.labels, l => l.text == "FPS: 50 (50-50)");
		// A time scale other than 1 makes the counter show Pause. The scale is reset to 1 because
		// Time.timeScale is global.
		Time.timeScale = 0.5f;
		Fresh.Run("frames 30");
		Assert.Contains(GUI.labels, l => l.text == "Pause");
		Time.timeScale = 1;

		var men = Make<MenFireBihaviour>("MenFire");
		var flame = new GameObject("Flame").AddComponent<ParticleSystem>();
		// The flame is a child so that MenFireBihaviour finds it during its first frame. StartFire
		// plays it with looping on, and StopFire stops it with looping off.
		flame.transform.parent = men.transform;
		flame.loop = false;
		Fresh.Run("frames 1");
		men.StartFire();
		Assert.True(flame.isPlaying && flame.loop);
		men.StopFire();
		Assert.False(flame.isPlaying || flame.loop);
	}

	[Fact]
	public void CartoonEffectScripts()
	{
		Empty();
		var looped = Make<ParticleSystem>("Looped");
		var translate = looped.gameObject.AddComponent<CFX3_Demo_Translate>();
		(translate.speed, translate.axis) = (10, Vector3.up);
		looped.gameObject.AddComponent<CFX3_AutoStopLoopedEffect>();
		looped.Play();
		Fresh.Run("frames 10");
		Assert.Equal(2f, looped.transform.position.y, 1);
		// CFX3_AutoStopLoopedEffect lets the looped effect play past 120 frames, stops it by 140,
		// and disables the translate script with it.
		Fresh.Run("frames 110");
		Assert.True(looped.isPlaying);
		Fresh.Run("frames 20");
		Assert.False(looped.isPlaying);
		Assert.False(translate.enabled);

		var shuriken = Make<ParticleSystem>("Shuriken");
		// The shuriken destroys its object only once no particle is alive: with one particle it
		// stays, and after Clear it is gone within 30 frames.
		shuriken.gameObject.AddComponent<CFX_AutoDestructShuriken>();
		shuriken.Emit(1);
		Fresh.Run("frames 30");
		Assert.Contains(Engine.Objects, o => o.name == "Shuriken");
		shuriken.Clear();
		Fresh.Run("frames 30");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Shuriken");

		var holder = Make<CFX_AutodestructWhenNoChildren>("Holder");
		var child = new GameObject("Child");
		child.transform.parent = holder.transform;
		Fresh.Run("frames 1");
		// The holder removes itself once its last child is gone. The child's Destroy needs a frame
		// to apply, hence two frames.
		UnityEngine.Object.Destroy(child);
		Fresh.Run("frames 2");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Holder");

		var camera = Make<CFX_Demo_RotateCamera>("Orbit");
		camera.transform.position = new Vector3(10, 0, 0);
		camera.rotationCenter = new GameObject("Center").transform;
		// At 90 degrees a second, 50 frames (1 s) move the camera a quarter turn around the
		// center, from x = 10 to z = -10.
		camera.speed = 90;
		Fresh.Run("frames 50");
		Assert.Equal(-10f, camera.transform.position.z, 1);

		var fix = Make<ParticleSystem>("Fix");
		var sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
		sparks.transform.parent = fix.transform;
		// Child systems have emission off as soon as the thread fix is added, and they emit and
		// play again after one frame.
		fix.gameObject.AddComponent<CFX_ShurikenThreadFix>();
		Assert.False(sparks.enableEmission);
		Fresh.Run("frames 1");
		Assert.True(sparks.enableEmission && sparks.isPlaying);
	}
}
