// The minigame scenes, built in code by the player (the host's part).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The rune and plumbing clock.</summary>
	static TimerRunesBihaviour Clock(GameObject canvas)
	{
		// The hands, the three signs and both line images are children of the clock object, so
		// they move and hide with it. Img also gives each line a blank sprite named after the
		// line.
		var clock = Add<TimerRunesBihaviour>("Clock", canvas);
		clock.arrowHour = Obj("ArrowHour", clock.gameObject).transform;
		clock.arrowMinutes = Obj("ArrowMinutes", clock.gameObject).transform;
		// Enumerable.Range(1, 3) yields 1, 2, 3, so the signs are Sign1, Sign2 and Sign3, kept in
		// that order in the array.
		clock.signs = Enumerable.Range(1, 3).Select(i => Obj("Sign" + i, clock.gameObject).transform).ToArray();
		clock.progressLine = Img("ProgressLine", clock.gameObject);
		clock.secondLine = Img("SecondLine", clock.gameObject);
		return clock;
	}

	/// <summary>
	/// A score label starts as "0", so a score shows zero before the game first writes to it.
	/// </summary>
	static Text Points(GameObject canvas, string name) => Label(name, canvas, "0");

	// ------------------------------------------------------------------ Pairs

	static void Pairs()
	{
		// Each minigame starts with a main camera ten units back on z, tagged MainCamera by the
		// helper.
		MainCamera("Camera", new Vector3(0, 0, -10));
		var canvas = Obj("Canvas");
		var game = Add<PairsGameBihaviour>("PairsGame");
		// Minigame also builds the timer and sound controller, but only the menu is kept. The
		// melody name given here becomes the only melody, so it is the clip of the main melody
		// source.
		game.menu = Minigame(canvas, "pairs");
		game.textPointFire = Points(canvas, "TextPointFire");
		game.textPointWatar = Points(canvas, "TextPointWater");
		game.textPointEarth = Points(canvas, "TextPointEarth");
		game.textPointArkan = Points(canvas, "TextPointArkan");
		// The timer sits on the canvas, and its TextTime label is a sibling on the canvas, not a
		// child of the timer.
		game.timer = Add<PairTimerBihaviour>("PairTimer", canvas);
		game.timer.textTime = Label("TextTime", canvas);
		// One assignment both stores the component in game.parent and keeps it in a local for the
		// card setup below.
		var parent = game.parent = Add<ParentBihaviour>("Cards", canvas);
		// One entry per card type, each with a blank sprite named "card" plus the enum name. For
		// example, TypeCard.earth gives a sprite named "cardearth".
		parent.typeCard = new[] { TypeCard.earth, TypeCard.water, TypeCard.fire, TypeCard.arkan, TypeCard.all }
			.Select(t => new StrType { type = t, sprite = Blank("card" + t) }).ToArray();
		// Builds eighteen cards, Card1 to Card18, all children of the Cards object.
		for (int i = 1; i <= 18; i++)
		{
			var image = Img("Card" + i, parent.gameObject);
			// Img first names the sprite after the card. It is replaced here, so every card starts
			// with the same face-down sprite.
			image.sprite = Blank("cardHidden");
			// The card script is added before the button, so the listener below can bind to this
			// card's Press.
			var card = image.gameObject.AddComponent<CardBihaviour>();
			// The particles are a child of the card, so they follow it.
			Particles("CardParticles" + i, card.gameObject);
			// The button lives on the image's own object, so a click on CardN calls Press on that
			// same card.
			image.gameObject.AddComponent<Button>().onClick.AddListener(card.Press);
		}
		var ambient = Add<CustomAudioSource>("Ambient");
		// AutoPlay is set on the wrapper. The clip itself goes on the object's AudioSource on the
		// next line.
		ambient.AutoPlay = true;
		// Audio makes a 30-second mono clip: 30 * 1000 samples at 1000 Hz.
		ambient.GetComponent<AudioSource>().clip = Audio("ambient", 30);
	}

	// ------------------------------------------------------------------ Plumbing

	/// <summary>A scheme prefab: pieces chained by nextPart, each with its inner water image; a
	/// piece's right quarter turns are listed, a plug takes its own from its placed rotation.</summary>
	static GameObject Scheme(string name, params int[][] angles)
	{
		// Schemes are built under the inactive prefabs root, so they stay inactive templates that
		// the game copies. The start scale is set to one on each axis.
		var shema = Add<PlumbingShemaBihaviour>(name, prefabs);
		shema.startScale = Vector3.one;
		// Holds the last piece built, so each new piece can be linked after it.
		PartBihaviour previous = null;
		for (int i = 0; i < angles.Length; i++)
		{
			// Pieces are created inactive and named Pipe1, Pipe2 and so on, in chain order.
			var part = Add<PartBihaviour>("Pipe" + (i + 1), shema.gameObject, false);
			// Pieces sit 100 units apart along local x. Pipe1 is at 0, Pipe2 at 100 and Pipe3 at
			// 200.
			part.transform.localPosition = new Vector3(100 * i, 0, 0);
			// Each piece has a vertically filled Water image as its child.
			Img("Water" + (i + 1), part.gameObject).fillMethod = Image.FillMethod.Vertical;
			// An empty list of quarter turns is what marks a piece as a plug.
			part.isPloog = angles[i].Length == 0;
			// A plug is placed turned 180 degrees about z, and that placed rotation is its own.
			if (part.isPloog) part.transform.localRotation = Quaternion.Euler(0, 0, 180);
			// Each listed quarter turn becomes one entry with vertical fill. A plug gets an empty
			// array.
			part.anglesTrue = angles[i].Select(a => new PartBihaviour.AngleTrue_ImagePosition { angleTrue = a, fillMethod = Image.FillMethod.Vertical }).ToArray();
			// The first piece becomes firstPipe, and each later piece is the nextPart of the one
			// before. This makes a singly linked chain whose last piece gets no nextPart here.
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
		// The cast always holds, because Obj creates every object with a RectTransform.
		game.rectForShema = (RectTransform)Obj("ShemaPlace", canvas).transform;
		game.audioWater = Add<AudioSource>("AudioWater");
		// The water clip does not play on its own when the object wakes. It is left for the game's
		// script.
		game.audioWater.playOnAwake = false;
		game.audioWater.clip = Audio("water", 3);
		// Shema1 has three pieces: the first accepts quarter turns 0 or 2, the second 1, and the
		// third is a plug. Shema2 has four pieces: 3; then 1 or 3; then 0; then a plug.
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
		// Runes reuses the same clock layout as Plumbing.
		game.timer = Clock(canvas);
		var shower = game.shower = Add<RuneShower>("RuneShower");
		// The torch is a template under the inactive prefabs root, with its particles as a child.
		var torch = Add<TorchBihaviour>("Torch", prefabs);
		torch.particles = Particles("TorchParticles", torch.gameObject);
		shower.prefTorch = torch.gameObject;
		// Six points in two rows. x = 3 * (i % 3) - 3 gives -3, 0, 3, and y is 3 for i < 3, else
		// -3. So Point0 is at (-3, 3) and Point4 at (0, -3).
		shower.tPoints = Enumerable.Range(0, 6).Select(i =>
		{
			var point = Add<PointBihaviour>("Point" + i, shower.gameObject);
			// Each point's number equals its index in tPoints, so rune data can name points by
			// index.
			point.number = i;
			point.transform.position = new Vector3(3 * (i % 3) - 3, i < 3 ? 3 : -3, 0);
			return point.transform;
		}).ToArray();
		// Each rune is a list of point indices: the top row, the bottom row, and 0, 4, 2. From the
		// positions above, that last one runs from top left down to bottom middle and up to top
		// right.
		shower.masRunes = new[] { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 0, 4, 2 } }.Select(p => new RunaData { masPoints = p }).ToArray();
		// Btn makes an image with a button, and the appear/disappear script is added to that same
		// object.
		game.buttonNext = Btn("bNext", canvas).gameObject.AddComponent<ButtonAppearDisappear>();
		game.buttonRepeat = Btn("bRepeat", canvas).gameObject.AddComponent<ButtonAppearDisappear>();
	}
}

public static partial class Scenes
{
	// ------------------------------------------------------------------ Tap

	/// <summary>A sign prefab; its collider meets the lane buttons' triggers.</summary>
	static GameObject Sign(string name, TypeSign type, GameObject effect)
	{
		// Every sign is a template under the inactive prefabs root. Its catch effect is the shared
		// particle prefab passed in.
		var sign = Add<SignMover>(name, prefabs);
		sign.type = type;
		sign.prefTrueDestroy = effect;
		sign.gameObject.AddComponent<Collider>();
		return sign.gameObject;
	}

	static void Tap()
	{
		// The Tap camera also carries JoltBihaviour.
		MainCamera("Camera", new Vector3(0, 0, -10)).gameObject.AddComponent<JoltBihaviour>();
		var canvas = Obj("Canvas");
		var game = Add<TapGameBihaviour>("TapGame");
		game.menu = Minigame(canvas, "tap");
		// Unlike the score labels, the heals label starts with empty text.
		game.textHealsCount = Label("TextHeals", canvas);
		game.textPointFire = Points(canvas, "TextPointFire");
		game.textPointWater = Points(canvas, "TextPointWater");
		game.textPointEarth = Points(canvas, "TextPointEarth");
		game.textPointArkan = Points(canvas, "TextPointArkan");
		var creater = game.creater = Add<CreaterBihaviour>("Creater");
		// Three lanes at x = -3, 0 and 3, all at y = -3. Each lane's sign type is the TypeSign
		// value whose underlying number is the lane index.
		creater.ways = Enumerable.Range(0, 3).Select(i =>
		{
			var lane = Add<SignButtonBihaviour>("Lane" + (i + 1), creater.gameObject);
			lane.transform.position = new Vector3(3 * i - 3, -3, 0);
			lane.typeSign = (TypeSign)i;
			// Each lane keeps a reference to the game that owns it.
			lane.gameBihaviour = game;
			lane.gameObject.AddComponent<Collider>();
			// Button, collider and lane script share one object, so a click calls that lane's
			// Click.
			lane.gameObject.AddComponent<Button>().onClick.AddListener(lane.Click);
			// Each lane has three point children at local y 3, 6 and 9, named Lane1Point0 to
			// Lane1Point2 for the first lane.
			for (int p = 0; p < 3; p++) Obj("Lane" + (i + 1) + "Point" + p, lane.gameObject).transform.localPosition = new Vector3(0, 3 + 3 * p, 0);
			return lane.transform;
		}).ToArray();
		// One catch-effect prefab is shared by all four sign prefabs.
		var effect = Particles("SignCatch", prefabs).gameObject;
		creater.prefsSign = new[] { Sign("SignFire", TypeSign.typeFire, effect), Sign("SignWater", TypeSign.typeWater, effect),
			Sign("SignEarth", TypeSign.typeEarth, effect), Sign("SignArkan", TypeSign.typeArkan, effect) };
	}

	// ------------------------------------------------------------------ Mill

	/// <summary>A ring prefab whose sectors are tagged "sector".</summary>
	static GameObject Ring(string name, int sectors)
	{
		// Each ring is a template under the inactive prefabs root. Every ring built adds its own
		// SectorCrash prefab as well.
		var ring = Add<CircleMillBihaviour>(name, prefabs);
		var crash = Particles("SectorCrash", prefabs).gameObject;
		for (int i = 0; i < sectors; i++)
		{
			var sector = Add<SectorBihaviour>("Sector" + (i + 1), ring.gameObject);
			sector.tag = "sector";
			// Sectors are spaced 360 / n degrees apart about z. A ring of 4 gets 0, 90, 180 and
			// 270, and a ring of 6 gets steps of 60.
			sector.transform.localRotation = Quaternion.Euler(0, 0, 360f / sectors * i);
			sector.spriteCrash = Blank("sectorCrash");
			sector.prefCrashParticles = crash;
			sector.gameObject.AddComponent<SpriteRenderer>().sprite = Blank("sector");
			// Sector colliders start disabled, and the ring's scripts decide when they take hits.
			sector.gameObject.AddComponent<Collider2D>().enabled = false;
		}
		return ring.gameObject;
	}

	static void Mill()
	{
		MainCamera("Camera", new Vector3(0, 0, -10)).gameObject.AddComponent<JoltBihaviour>();
		var canvas = Obj("Canvas");
		var mill = Add<MillBihaviour>("Mill");
		mill.menu = Minigame(canvas, "mill");
		mill.textPoints = Points(canvas, "TextPoints");
		// Two ring templates, one with four sectors and one with six.
		mill.prefsCircle = new[] { Ring("Ring4", 4), Ring("Ring6", 6) };
		var gun = mill.gun = Add<GunBihaviour>("Gun");
		// The Gate child is made but not stored in any field.
		Obj("Gate", gun.gameObject);
		gun.redyImage = Add<SpriteRenderer>("GunReady", gun.gameObject);
		// The ready indicator starts hidden.
		gun.redyImage.enabled = false;
		// The bullet template is tagged "Bullet". It moves on a kinematic body, and its collider
		// starts disabled.
		var bullet = Add<MillBulletBihaviour>("Bullet", prefabs);
		bullet.tag = "Bullet";
		bullet.prefParticles = Particles("BulletHit", prefabs).gameObject;
		bullet.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		bullet.gameObject.AddComponent<Collider2D>().enabled = false;
		gun.prefBullet = bullet.gameObject;
		// The two marker objects are scene roots at world y -30 and -40, the gun's places with and
		// without a banner.
		var mover = gun.gameObject.AddComponent<WindMillGunMoverByBanerDisable>();
		mover.tPosGunBannerEnable = Obj("GunPosBanner").transform;
		mover.tPosGunBannerEnable.position = new Vector3(0, -30, 0);
		mover.tPosGunBannerDisable = Obj("GunPosNoBanner").transform;
		mover.tPosGunBannerDisable.position = new Vector3(0, -40, 0);
		// Only the shot button is wired here, and it calls mill.Shot directly.
		Btn("bShot", canvas, mill.Shot);
	}

	// ------------------------------------------------------------------ Crash

	/// <summary>A figure prefab of target pieces with the camera's place to show it from.</summary>
	static GameObject Figure(string name, int pieces)
	{
		// Each figure keeps a camera marker ten units back on local z.
		var figure = Add<FigureBihaviour>(name, prefabs);
		figure.tPosCam = Obj("FigureCam", figure.gameObject).transform;
		figure.tPosCam.localPosition = new Vector3(0, 0, -10);
		// Each figure creates its own Boom particle template.
		var boom = Particles("Boom", prefabs).gameObject;
		for (int i = 0; i < pieces; i++)
		{
			var target = Add<TargetBihaviour>("Target" + (i + 1), figure.gameObject);
			// Targets are stacked one unit apart on local y, Target1 at 0 and Target2 at 1. Each
			// one has a dynamic body and a collider, and points back to its figure.
			target.transform.localPosition = new Vector3(0, i, 0);
			target.parent = figure;
			target.prefBoom = boom;
			target.gameObject.AddComponent<Rigidbody2D>();
			target.gameObject.AddComponent<Collider2D>();
		}
		return figure.gameObject;
	}

	static void Crash()
	{
		var camera = MainCamera("Camera", new Vector3(0, 0, -10));
		// The camera carries both the follow script and the background mover.
		camera.gameObject.AddComponent<SmoothFollowCrash>();
		var back = camera.gameObject.AddComponent<BackMover>();
		back.layers = new[] { Obj("BackFar").transform, Obj("BackNear").transform };
		// Factors pair with layers by index: BackFar moves by 0.2 and BackNear by 0.5.
		back.factors = new[] { 0.2f, 0.5f };
		var canvas = Obj("Canvas");
		var game = Add<GameControllerCrash>("GameCrash");
		game.menu = Minigame(canvas, "crash");
		game.textPoints = Points(canvas, "TextPoints");
		game.bulletStock = Add<BulletStockCrash>("BulletStock", canvas);
		// Eight bullet icons, BulletIcon1 to BulletIcon8, as children of the stock object.
		game.bulletStock.icons = Enumerable.Range(1, 8).Select(i => Img("BulletIcon" + i, game.bulletStock.gameObject).gameObject).ToArray();
		var bullet = Add<BulletBihaviour>("Bullet", prefabs);
		bullet.tag = "Bullet";
		// Unlike the Mill bullet, this one gets a dynamic body and an enabled collider.
		bullet.gameObject.AddComponent<Rigidbody2D>();
		bullet.gameObject.AddComponent<Collider2D>();
		game.prefBullet = bullet.gameObject;
		game.tPosBulletStart = Obj("BulletStart").transform;
		game.tPosFigure = Obj("FigurePlace").transform;
		// Figures are placed 30 units along x from the origin.
		game.tPosFigure.position = new Vector3(30, 0, 0);
		// Two figure templates: Tower with two targets and Wall with three.
		game.prefsFigure = new[] { Figure("Tower", 2), Figure("Wall", 3) };
	}
}
