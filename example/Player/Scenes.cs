// The game's scenes, built in code by the player (the host's part): blank placeholder sprites and
// clips, the objects each scene's scripts name, and the buttons wired as the editor would.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Set afresh by Build for each scene to an inactive root. Templates made under it never wake
	/// until copied.
	/// </summary>
	static GameObject prefabs;

	/// <summary>
	/// Each name becomes a one-second clip in every scene's SoundController.
	/// </summary>
	static readonly string[] sounds = { "eat", "dark1", "dark2", "spawn", "auraAttack", "aura", "buff2", "waterHit", "dead2", "light1",
		"flow", "check", "coincidence", "end", "open", "close", "turn", "success", "green", "correct", "red", "fail", "coins", "shot",
		"miss", "hit", "all", "boom" };

	/// <summary>
	/// Only these names may be built as scenes.
	/// </summary>
	static readonly string[] built = { "Home", "Shop", "Enciclopedia", "Pairs", "Plumbing", "Runes", "Tap", "Mill", "Crash" };

	public static void Build(string name)
	{
		// Looks up a private static parameterless method named after the scene across both parts
		// of the partial class. The built list keeps helpers such as Dummy, which also takes no
		// parameters, from being run as scenes.
		var build = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic, Type.EmptyTypes);
		if (!built.Contains(name) || build == null)
		{
			Console.WriteLine($"scene {name}: this build has no scripts for it; it loads empty");
			return;
		}
		prefabs = Obj("Prefabs");
		// The root is deactivated before the scene method runs, so templates made during the build
		// stay inactive.
		prefabs.SetActive(false);
		build.Invoke(null, null);
		Console.WriteLine("loaded scene " + name);
	}

	// ------------------------------------------------------------------ helpers

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// Every object gets a RectTransform, which casts such as the Plumbing scheme place rely
		// on.
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			// As built in the editor: the child keeps its local pose, not its world one.
			go.transform.parent = parent.transform;
			(go.transform.localPosition, go.transform.localRotation, go.transform.localScale) = (Vector3.zero, Quaternion.identity, Vector3.one);
		}
		// Activity is set after parenting, so an inactive child is made under its parent.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

	static Sprite Blank(string name)
	{
		// The texture carries the name passed in.
		var texture = new Texture2D(1, 1) { name = name };
		return Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Mono clip at 1000 Hz with seconds * 1000 samples, truncated: 3 seconds gives 3000 samples.
	/// </summary>
	static AudioClip Audio(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

	static Clip[] Clips(float seconds, params string[] names) => names.Select(n => new Clip { name = n, clip = Audio(n, seconds) }).ToArray();

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A caption whose text is a key of the language table, translated when it wakes.</summary>
	static Text Caption(string name, GameObject parent, string key)
	{
		var label = Label(name, parent, key);
		// The text starts as the key, and LocalizeUIText is what replaces it.
		label.gameObject.AddComponent<LocalizeUIText>();
		return label;
	}

	static Image Img(string name, GameObject parent, bool active = true)
	{
		var image = Add<Image>(name, parent, active);
		image.sprite = Blank(name);
		return image;
	}

	static Button Btn(string name, GameObject parent, UnityAction onClick = null, bool active = true)
	{
		// The button sits on an Img, so it gets a blank sprite named after it. The listener is
		// optional.
		var button = Img(name, parent, active).gameObject.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	static ParticleSystem Particles(string name, GameObject parent) => Add<ParticleSystem>(name, parent);

	static Camera MainCamera(string name, Vector3 position)
	{
		var camera = Add<Camera>(name);
		camera.tag = "MainCamera";
		camera.transform.position = position;
		return camera;
	}

	/// <summary>The game menu every scene has: pause button, settings panel and end panel.</summary>
	static MenuBihaviour Menu(GameObject canvas)
	{
		// The pause button sits on the canvas. Both panels start inactive, and their buttons are
		// children of each panel.
		var menu = Add<MenuBihaviour>("Menu", canvas);
		menu.bPause = Btn("bPause", canvas);
		menu.objButtonPause = menu.bPause.gameObject;
		var setting = Obj("PanelSetting", canvas, false);
		menu.panelSetting = setting;
		Caption("CaptionSettings", setting, "SETTINGS");
		menu.bResume = Btn("bResume", setting);
		menu.bHome = Btn("bHome", setting);
		menu.bSound = Btn("bSound", setting);
		var end = Obj("PanelEnd", canvas, false);
		menu.panelEnd = end;
		menu.textPoints = Label("TextEndPoints", end);
		menu.textPointFire = Label("TextEndFire", end);
		menu.textPointWater = Label("TextEndWater", end);
		menu.textPointEarth = Label("TextEndEarth", end);
		menu.textPointArkan = Label("TextEndArkan", end);
		// Of the menu's buttons, only the end panel's home button is wired here.
		Btn("bHomeEnd", end, menu.OnPressHome);
		// The two restart buttons, one per panel, are kept together in one array.
		menu.bsRestart = new[] { Btn("bRestart", setting), Btn("bRestartEnd", end) };
		return menu;
	}

	/// <summary>Every clip name the scripts play, and the scene's melodies.</summary>
	static SoundController Sound(params string[] melodies)
	{
		var sound = Add<SoundController>("SoundController");
		sound.isRememberTime = true;
		// Melodies are 120-second clips. The first melody name becomes the main melody's clip, so
		// at least one is needed.
		sound.clipsMelodys = Clips(120, melodies);
		sound.clipsSounds = Clips(1, sounds);
		sound.sourceMainMelody = Add<AudioSource>("MainMelody", sound.gameObject);
		sound.sourceMainMelody.clip = sound.clipsMelodys[0].clip;
		// Four extra sources, Source1 to Source4, under the controller.
		sound.masSources = Enumerable.Range(1, 4).Select(i => Add<AudioSource>("Source" + i, sound.gameObject)).ToArray();
		return sound;
	}

	static CharacteristicTimer Timer(GameObject canvas)
	{
		// The timer is a scene root, and its potion text is on the canvas.
		var timer = Add<CharacteristicTimer>("CharacteristicTimer");
		timer.textPotion = Label("TextPotion", canvas);
		return timer;
	}

	/// <summary>What every minigame scene has beside its game: menu, timer and sound.</summary>
	static MenuBihaviour Minigame(GameObject canvas, string melody)
	{
		// Built in this order: timer, then sound, then menu. Only the menu is returned.
		Timer(canvas);
		Sound(melody);
		return Menu(canvas);
	}

	// ------------------------------------------------------------------ Home

	static readonly (string name, Type attack)[][] monsters =
	{
		new[] { ("Dragon", typeof(AttackDragon)), ("Phionix", typeof(AttackPhionix)), ("Salamandra", typeof(AttackSalamandra)), ("Crab", typeof(AttackCrab)) },
		new[] { ("Sea", typeof(AttackSea)), ("Kappa", typeof(AttackKappa)), ("Kelpie", typeof(AttackKelpie)), ("Murlocoml", typeof(AttackMurlocoml)) },
		new[] { ("DugBog", typeof(AttackDugBog)), ("Lucotrus", typeof(AttackLucotrus)), ("Erkling", typeof(AttackErkling)), ("Jarvi", typeof(AttackJarvi)) },
		new[] { ("Unicorn", typeof(AttackUnicorn)), ("Pixie", typeof(AttackPixie)), ("Festral", typeof(AttackFestral)), ("Grindioloy", typeof(AttackGrindioloy)) },
	};

	/// <summary>
	/// Data hands each monster its own clone of these prices, so one monster's changes leave this
	/// table and the other monsters alone.
	/// </summary>
	static readonly int[] pricesLevel = { 0, 10, 20, 40, 80, 160 };

	/// <summary>The saved data of monster i of an element, full and content: the first of fire,
	/// water and earth is bought, arkan none.</summary>
	static MonsterData Data(TypeElements type, int i) => new MonsterData
	{
		name = monsters[(int)type][i].name,
		type = type,
		isBuy = i == 0 && type != TypeElements.arkan,
		price = 50 + 25 * i,
		hungryPercent = 100,
		moodPercent = 100,
		pricesLevel = (int[])pricesLevel.Clone(),
	};

	static void Home()
	{
		// The camera's start position is recorded below as state1.
		var camera = MainCamera("CameraPet", new Vector3(0, 1, -10));
		var light = Add<Light>("DirectLight");
		var canvas = Obj("Canvas");
		var menuUi = Obj("MenuUI", canvas);
		// The training UI starts inactive beside the active menu UI.
		var trainUi = Obj("TrainUI", canvas, false);
		var hug = Add<HugBihaviour>("Hug");
		hug.camPet = camera;
		hug.imElement = Img("ImElement", menuUi);
		hug.textPoints = Label("TextPoints", menuUi);
		hug.textMoney = Label("TextMoney", menuUi);
		hug.objsArrows = new[] { Btn("ArrowLeft", menuUi, hug.PressLeftArrow).gameObject, Btn("ArrowRight", menuUi, hug.PressRightArrow).gameObject };
		Btn("bTrain", menuUi, hug.TryTrain);
		Btn("bMiniGames", menuUi, hug.PressMiniGame);
		// The caption is a child of the shop button.
		Caption("CaptionShop", Btn("bShop", menuUi, hug.OnGoShop).gameObject, "SHOP");
		Btn("bEnciclopedia", menuUi, hug.OnGoEciclopedia);
		Btn("bBattle", menuUi, hug.OnPressButtle);
		Btn("bSettings", menuUi, hug.OnPressSetting);
		Btn("bTrainBack", trainUi, hug.OnSelectScene);

		// The dummy is made before the monsters, because their attacks may take it as their
		// target.
		var men = Dummy();
		var roots = new Transform[4];
		var buttons = new HugBihaviour.ButtonData[4];
		for (int e = 0; e < 4; e++)
		{
			var type = (TypeElements)e;
			// Each element's monsters share a root object named after the element.
			var root = Obj(type + "Monsters");
			roots[e] = root.transform;
			// Monsters are built inactive. Data prices monster i at 50 + 25 * i, so 50, 75, 100
			// and 125.
			for (int i = 0; i < 4; i++) Monster(root, Data(type, i), monsters[e][i].attack, men);
			// The button name capitalises the element, so TypeElements.arkan gives bArkan.
			var button = Btn("b" + char.ToUpper(type.ToString()[0]) + type.ToString().Substring(1), menuUi);
			buttons[e] = new HugBihaviour.ButtonData
			{
				button = button, transform = button.transform, buttonObj = button.gameObject, tElement = root.transform, type = type,
				spriteOn = Blank(type + "On"), spriteOff = Blank(type + "Off"), elementImage = Blank(type + "Element"),
			};
		}
		(hug.tFire, hug.tWater, hug.tEarth, hug.tArkan) = (roots[0], roots[1], roots[2], roots[3]);
		(hug.dFire, hug.dWater, hug.dEarth, hug.dArkan) = (buttons[0], buttons[1], buttons[2], buttons[3]);
		(hug.bFire, hug.bWater, hug.bEarth, hug.bArkan) = (buttons[0].button, buttons[1].button, buttons[2].button, buttons[3].button);
		// Root children are only monsters, in build order, so GetChild(i) is the i-th monster of
		// roots[3].
		hug.masMonstersArkan = Enumerable.Range(0, 4).Select(i => roots[3].GetChild(i).gameObject).ToArray();

		var selector = hug.sceneSelector = Add<HugSceneSelector>("SceneSelector");
		selector.tMen = men.transform;
		selector.objMen = men.gameObject;
		selector.tCam = camera.transform;
		selector.directLight = light;
		selector.objsOnOffMenu = new[] { menuUi };
		selector.objsOnOffTrain = new[] { trainUi };
		// state1 repeats the start poses of camera and dummy. state2 moves both and dims the light
		// to 0.6.
		selector.state1 = new SceneState { camPosition = camera.transform.position, camRotation = Quaternion.identity, lightIntensiv = 1,
			menPosition = men.transform.position, menRotation = Quaternion.identity, nameSoundMelody = "menu" };
		selector.state2 = new SceneState { camPosition = new Vector3(4, 2, -6), camRotation = Quaternion.Euler(0, -20, 0), lightIntensiv = 0.6f,
			menPosition = new Vector3(4, 0, 5), menRotation = Quaternion.Euler(0, 180, 0), nameSoundMelody = "train" };

		// The same characteristics panel is shared by the hug script and the train controller.
		var panel = hug.panelCharacteristics = Characteristics(canvas);
		var train = hug.trainController = Add<TrainController>("TrainController", trainUi);
		train.men = men;
		train.panelCharacteristics = panel;
		train.bPhysicAttack = Btn("bPhysicAttack", trainUi);
		train.bMagicAttack = Btn("bMagicAttack", trainUi);

		var info = hug.panelInfo = Add<PanelInfo>("PanelInfo", canvas);
		// The info window starts inactive under PanelInfo.
		info.panel = Obj("PanelInfoWindow", info.gameObject, false);
		info.textInfo = Label("TextInfo", info.panel);
		Btn("bCloseInfo", info.panel, info.HideInfo);

		hug.panelMinigames = Minigames(canvas);
		hug.menu = Menu(canvas);
		// The pause button is hidden in Home, and the settings panel gains a language selector.
		hug.menu.objButtonPause.SetActive(false);
		Add<LanguageSelection>("Language", hug.menu.panelSetting);
		Timer(canvas);
		// "menu" comes first, so it is the main melody's clip. Both names match nameSoundMelody in
		// the selector states.
		Sound("menu", "train");
	}

	/// <summary>The training dummy with every clip and effect it names.</summary>
	static MenBihaviour Dummy()
	{
		// The dummy starts inactive at world (0, 0, 5).
		var men = Add<MenBihaviour>("Men", null, false);
		men.transform.position = new Vector3(0, 0, 5);
		men.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		men.gameObject.AddComponent<Animator>();
		men.clips = Clips(1, "fire", "crabHit", "kelpieHit", "grindyHit", "wind", "lucotrusHit", "murlocomlHit", "erklingHit", "pixieHit");
		men.aimPos = Obj("AimPos", men.gameObject).transform;
		men.aimPos.localPosition = new Vector3(0, 1, 0);
		var fire = Obj("MenFire", men.gameObject);
		men.fireEffect = fire.AddComponent<MenFireBihaviour>();
		Particles("Flame1", fire);
		Particles("Flame2", fire);
		// Every public ParticleSystem field of the dummy gets a child named after the field with
		// its first letter capitalised, so a field named smoke would get Smoke.
		foreach (var f in typeof(MenBihaviour).GetFields().Where(f => f.FieldType == typeof(ParticleSystem)))
			f.SetValue(men, Particles(char.ToUpper(f.Name[0]) + f.Name.Substring(1), men.gameObject));
		return men;
	}

	/// <summary>A monster with its data, animator, light and attack, whose fields are filled by
	/// their types: shots are prefabs with MenAttackType, a Rigidbody and a ParticleSystem.</summary>
	static void Monster(GameObject root, MonsterData data, Type attackType, MenBihaviour men)
	{
		// Each monster starts inactive under its element root.
		var go = Obj(data.name, root, false);
		var mob = go.AddComponent<MobCharacteristics>();
		mob.name = data.name;
		mob.monsterData = data;
		mob.lightThis = Add<Light>(data.name + "Light", go);
		mob.state1 = new StateMob { position = Vector3.zero, rotation = Quaternion.identity, lightIntensiv = 1 };
		// state2 moves the monster and halves its light, against state1 at its start pose.
		mob.state2 = new StateMob { position = new Vector3(4, 0, 2), rotation = Quaternion.Euler(0, 20, 0), lightIntensiv = 0.5f };
		go.AddComponent<Animator>();
		go.AddComponent<SoundByAnimation>();
		var attack = go.AddComponent(attackType);
		// Public instance fields are filled by type. Each new part is named after the monster plus
		// the capitalised field name, so a field named shot on Dragon gives DragonShot. Fields of
		// other types are left as they are.
		foreach (var f in attackType.GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			var part = data.name + char.ToUpper(f.Name[0]) + f.Name.Substring(1);
			if (f.FieldType == typeof(MenBihaviour)) f.SetValue(attack, men);
			else if (f.FieldType == typeof(Transform)) f.SetValue(attack, Obj(part, go).transform);
			else if (f.FieldType == typeof(ParticleSystem)) f.SetValue(attack, Particles(part, go));
			else if (f.FieldType == typeof(ParticleSystem[])) f.SetValue(attack, new[] { Particles(part + "1", go), Particles(part + "2", go) });
			else if (f.FieldType == typeof(GameObject))
			{
				// A GameObject field gets a shot template under the prefabs root, with
				// MenAttackType, a Rigidbody and a ParticleSystem.
				var shot = Add<MenAttackType>(part, prefabs).gameObject;
				shot.AddComponent<Rigidbody>();
				shot.AddComponent<ParticleSystem>();
				f.SetValue(attack, shot);
			}
		}
	}

	static PanelCharacteristicBihaviour Characteristics(GameObject parent)
	{
		var panel = Add<PanelCharacteristicBihaviour>("PanelCharacteristics", parent);
		var go = panel.gameObject;
		panel.imHungry = Img("ImHungry", go);
		panel.textHungry = Label("TextHungry", go);
		panel.textLevel = Label("TextLevel", go);
		panel.textTrain = Label("TextTrain", go);
		panel.imProgress = Img("ImProgress", go);
		panel.bLevelUp = Btn("bLevelUp", go);
		var mood = panel.mood = Add<MoodBihaviour>("Mood", go);
		mood.scale = Img("ImMoodScale", mood.gameObject);
		mood.imMoodState = Img("ImMoodState", mood.gameObject);
		mood.moodUpSignalOn = Obj("MoodUpSignalOn", mood.gameObject);
		// The off signal starts inactive, and the mood-up button is a child of the on signal.
		mood.moodUpSignalOff = Obj("MoodUpSignalOff", mood.gameObject, false);
		Btn("bMoodUp", mood.moodUpSignalOn, mood.OnMoodUpClick);
		(mood.spriteMoodHappy, mood.spriteMoodNormal, mood.spriteMoodBad) = (Blank("moodHappy"), Blank("moodNormal"), Blank("moodBad"));
		return panel;
	}

	static readonly (string scene, string info)[] games =
	{
		("Pairs", "Find the pairs of element cards in 60 seconds."),
		("Plumbing", "Turn the pipes until the water flows."),
		("Runes", "Trace the runes the torch shows you."),
		("Tap", "Catch the falling signs in the lane of their element."),
		("Mill", "Shoot every sector of the turning ring once."),
		("Crash", "Knock the figures down with eight bullets."),
	};

	/// <summary>A lot panel per element: its own game beside the games of every element.</summary>
	static PanelMinigamesBihaviour Minigames(GameObject canvas)
	{
		// The panel starts inactive, and its hidden position is 1200 below on y.
		var panel = Add<PanelMinigamesBihaviour>("PanelMinigames", canvas, false);
		panel.posHide = new Vector3(0, -1200, 0);
		panel.bClose = Btn("bCloseMinigames", panel.gameObject);
		// Each element's own game, by element index 0 to 3.
		var own = new[] { "Crash", "Plumbing", "Mill", "Runes" };
		var lots = new GameObject[4];
		for (int e = 0; e < 4; e++)
		{
			lots[e] = Obj("Lots" + (TypeElements)e, panel.gameObject);
			// Where keeps the order of games, so element 0 gets Pairs, Tap, Crash and element 1
			// gets Pairs, Plumbing, Tap.
			foreach (var game in games.Where(g => g.scene == own[e] || g.scene == "Pairs" || g.scene == "Tap"))
			{
				var lot = Add<LotGameBihaviour>("Lot" + game.scene, lots[e]);
				lot.gameSceneName = game.scene;
				lot.textInfo = game.info;
				Btn("bInfo" + game.scene, lot.gameObject, lot.PressInfo);
				// The PLAY caption is a child of the play button.
				Caption("CaptionPlay" + game.scene, Btn("bPlay" + game.scene, lot.gameObject, lot.PressPlay).gameObject, "PLAY");
			}
		}
		(panel.objLotsFire, panel.objLotsWater, panel.objLotsEarth, panel.objLotsArkan) = (lots[0], lots[1], lots[2], lots[3]);
		return panel;
	}
}
