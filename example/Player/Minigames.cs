// The minigame scenes, built in code by the player (the host's part).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The rune and plumbing clock.</summary>
	static TimerRunesBihaviour Clock(GameObject canvas)
	{
		var clock = Add<TimerRunesBihaviour>("Clock", canvas);
		clock.arrowHour = Obj("ArrowHour", clock.gameObject).transform;
		clock.arrowMinutes = Obj("ArrowMinutes", clock.gameObject).transform;
		clock.signs = Enumerable.Range(1, 3).Select(i => Obj("Sign" + i, clock.gameObject).transform).ToArray();
		clock.progressLine = Img("ProgressLine", clock.gameObject);
		clock.secondLine = Img("SecondLine", clock.gameObject);
		return clock;
	}

	static Text Points(GameObject canvas, string name) => Label(name, canvas, "0");

	// ------------------------------------------------------------------ Pairs

	static void Pairs()
	{
		MainCamera("Camera", new Vector3(0, 0, -10));
		var canvas = Obj("Canvas");
		var game = Add<PairsGameBihaviour>("PairsGame");
		game.menu = Minigame(canvas, "pairs");
		game.textPointFire = Points(canvas, "TextPointFire");
		game.textPointWatar = Points(canvas, "TextPointWater");
		game.textPointEarth = Points(canvas, "TextPointEarth");
		game.textPointArkan = Points(canvas, "TextPointArkan");
		game.timer = Add<PairTimerBihaviour>("PairTimer", canvas);
		game.timer.textTime = Label("TextTime", canvas);
		var parent = game.parent = Add<ParentBihaviour>("Cards", canvas);
		parent.typeCard = new[] { TypeCard.earth, TypeCard.water, TypeCard.fire, TypeCard.arkan, TypeCard.all }
			.Select(t => new StrType { type = t, sprite = Blank("card" + t) }).ToArray();
		for (int i = 1; i <= 18; i++)
		{
			var image = Img("Card" + i, parent.gameObject);
			image.sprite = Blank("cardHidden");
			var card = image.gameObject.AddComponent<CardBihaviour>();
			Particles("CardParticles" + i, card.gameObject);
			image.gameObject.AddComponent<Button>().onClick.AddListener(card.Press);
		}
		var ambient = Add<CustomAudioSource>("Ambient");
		ambient.AutoPlay = true;
		ambient.GetComponent<AudioSource>().clip = Audio("ambient", 30);
	}

	// ------------------------------------------------------------------ Plumbing

	/// <summary>A scheme prefab: pieces chained by nextPart, each with its inner water image; a
	/// piece's right quarter turns are listed, a plug takes its own from its placed rotation.</summary>
	static GameObject Scheme(string name, params int[][] angles)
	{
		var shema = Add<PlumbingShemaBihaviour>(name, prefabs);
		shema.startScale = Vector3.one;
		PartBihaviour previous = null;
		for (int i = 0; i < angles.Length; i++)
		{
			var part = Add<PartBihaviour>("Pipe" + (i + 1), shema.gameObject, false);
			part.transform.localPosition = new Vector3(100 * i, 0, 0);
			Img("Water" + (i + 1), part.gameObject).fillMethod = Image.FillMethod.Vertical;
			part.isPloog = angles[i].Length == 0;
			if (part.isPloog) part.transform.localRotation = Quaternion.Euler(0, 0, 180);
			part.anglesTrue = angles[i].Select(a => new PartBihaviour.AngleTrue_ImagePosition { angleTrue = a, fillMethod = Image.FillMethod.Vertical }).ToArray();
			if (previous == null) shema.firstPipe = part;
			else previous.nextPart = part;
			previous = part;
		}
		return shema.gameObject;
	}

	static void Plumbing()
	{
		MainCamera("Camera", new Vector3(0, 0, -10));
		var canvas = Obj("Canvas");
		var game = Add<PlumbingGameBihaviour>("PlumbingGame");
		game.menu = Minigame(canvas, "plumbing");
		game.timer = Clock(canvas);
		game.imSignWater = Img("ImSignWater", canvas);
		game.textPoints = Points(canvas, "TextPoints");
		game.particleSysterms = new[] { Particles("Splash", canvas) };
		game.rectForShema = (RectTransform)Obj("ShemaPlace", canvas).transform;
		game.audioWater = Add<AudioSource>("AudioWater");
		game.audioWater.clip = Audio("water", 3);
		game.objMasSmemes = new[]
		{
			Scheme("Shema1", new[] { 0, 2 }, new[] { 1 }, new int[0]),
			Scheme("Shema2", new[] { 3 }, new[] { 1, 3 }, new[] { 0 }, new int[0]),
		};
	}

	// ------------------------------------------------------------------ Runes

	static void Runes()
	{
		MainCamera("Camera", new Vector3(0, 0, -10));
		var canvas = Obj("Canvas");
		var game = Add<RuneGameBihaviour>("RuneGame");
		game.menu = Minigame(canvas, "runes");
		game.textScores = Points(canvas, "TextScores");
		game.timer = Clock(canvas);
		var shower = game.shower = Add<RuneShower>("RuneShower");
		var torch = Add<TorchBihaviour>("Torch", prefabs);
		torch.particles = Particles("TorchParticles", torch.gameObject);
		shower.prefTorch = torch.gameObject;
		shower.tPoints = Enumerable.Range(0, 6).Select(i =>
		{
			var point = Add<PointBihaviour>("Point" + i, shower.gameObject);
			point.number = i;
			point.transform.position = new Vector3(3 * (i % 3) - 3, i < 3 ? 3 : -3, 0);
			return point.transform;
		}).ToArray();
		shower.masRunes = new[] { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 0, 4, 2 } }.Select(p => new RunaData { masPoints = p }).ToArray();
		game.buttonNext = Btn("bNext", canvas).gameObject.AddComponent<ButtonAppearDisappear>();
		game.buttonRepeat = Btn("bRepeat", canvas).gameObject.AddComponent<ButtonAppearDisappear>();
	}
}
