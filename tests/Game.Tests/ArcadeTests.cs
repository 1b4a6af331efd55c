/*
 * Drives the Tap, Mill and Crash minigames through Fresh: Fresh.Play opens a game and Fresh.Run
 * plays text commands such as "frames n", "click name", "send object message other", "pointer x y"
 * and "rest name". Each test checks the shown texts, PlayerPrefs, ShopBihaviour.money and the
 * camera position. Small helpers find the next falling sign, pick its lane, list the live mill
 * sectors, fire the gun, drag the Crash bullet and count ammo icons. Because each step acts on the
 * world left by the one before, the order of commands and frame counts within a test matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Tap, Mill and Crash minigames, reached from the pet screen.</summary>
public class ArcadeTests
{
	static SignMover NextSign(System.Func<SignMover, bool> which)
	{
		// Polls for at most 500 frames, moving on one frame after each miss, and throws if nothing
		// comes, so a test fails instead of looping forever.
		for (int i = 0; i < 500; i++)
		{
			var sign = Engine.Objects.Select(o => o.GetComponent<SignMover>()).FirstOrDefault(s => s != null && s.gameObject.activeInHierarchy && which(s));
			if (sign != null) return sign;
			Fresh.Run("frames 1");
		}
		throw new System.Exception("no sign came");
	}

	/// <summary>The lane the sign comes down; the host sends the trigger contact with its button.</summary>
	static string Reach(SignMover sign)
	{
		// Maps x to a lane by rounding: x = -3 gives (0)/3 → 0 → Lane1, x = 0 gives Lane2, and x =
		// 3 gives Lane3.
		var lane = "Lane" + (Mathf.RoundToInt((sign.transform.position.x + 3) / 3) + 1);
		Fresh.Run($"send {lane} OnTriggerEnter {sign.name}");
		return lane;
	}

	[Fact]
	public void TapCatchesFittingSignsAndLosesLivesOnWrongOrMissedOnes()
	{
		Fresh.Play("Tap");
		var sign = NextSign(s => s.isTrue && s.type != TypeSign.typeArkan);
		Fresh.Run("click " + Reach(sign));
		// Substring(4) drops the leading "type" of the enum name, so typeArkan reads
		// TextPointArkan.
		Assert.Equal("1", Fresh.Text("TextPoint" + sign.type.ToString().Substring(4)));
		Assert.Equal(101, ShopBihaviour.money);
		// The sign type is turned into an element through its numeric value.
		Assert.Equal(1, MobCharacteristics.GetPointsElement((TypeElements)(int)sign.type));

		// With the potion stored, a single arkan catch is expected to bring the arkan count to 2.
		PlayerPrefs.SetFloat("potionArkan", 100);
		Fresh.Run("click " + Reach(NextSign(s => s.type == TypeSign.typeArkan)));
		Assert.Equal("2", Fresh.Text("TextPointArkan"));

		var camera = Player.Find("Camera").transform;
		// A wrong sign costs one life (10 to 9) and moves the camera away from its rest point for
		// at least one frame.
		Fresh.Run("click " + Reach(NextSign(s => !s.isTrue)), "frames 1");
		Assert.Equal("9", Fresh.Text("TextHeals"));
		Assert.NotEqual(new Vector3(0, 0, -10), camera.position);

		// Each true sign that leaves its lane without a click costs a life, counting 8 down to 0.
		// Once lives run out, the end panel appears and the camera is back at (0, 0, -10).
		for (int lives = 8; lives >= 0; lives--)
		{
			sign = NextSign(s => s.isTrue);
			Fresh.Run($"send {Reach(sign)} OnTriggerExit {sign.name}", "frames 1");
			Assert.Equal(lives.ToString(), Fresh.Text("TextHeals"));
		}
		Fresh.Run("frames 50");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		Assert.Equal("2", Fresh.Text("TextEndArkan"));
		Assert.Equal(new Vector3(0, 0, -10), camera.position);
	}

	[Fact]
	public void TapPausesTheSignsAndRestartsWithFullLives()
	{
		Fresh.Play("Tap");
		var sign = NextSign(s => !s.isTrue);
		Fresh.Run("click bPause");
		var position = sign.transform.position;
		Fresh.Run("frames 20");
		Assert.Equal(position, sign.transform.position);
		Fresh.Run("click bResume", "frames 5");
		Assert.NotEqual(position, sign.transform.position);

		// After a catch, restarting brings lives back to 10, sets Dragonhungry to 90 and removes
		// the old sign.
		Fresh.Run("click " + Reach(sign), "click bPause", "click bRestart", "frames 1");
		Assert.Equal("10", Fresh.Text("TextHeals"));
		Assert.Equal(90, PlayerPrefs.GetFloat("Dragonhungry"));
		Assert.DoesNotContain(Engine.Objects, o => o == sign.gameObject);
	}

	/// <summary>
	/// A sector counts only while it is active, tagged "sector" and has its Collider2D enabled, so
	/// sectors that were already struck drop out.
	/// </summary>
	static string[] Sectors() => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "sector" && o.GetComponent<Collider2D>().enabled).Select(o => o.name).ToArray();

	static void Shoot(string sector)
	{
		// Waits 30 frames for the gun, fires, checks the bullet's upward speed of 90, then sends
		// the collision to the bullet first and to the sector second.
		Fresh.Run("frames 30", "click bShot", "frames 1");
		Assert.Equal(90, Fresh.Get<Rigidbody2D>("Bullet(Clone)").velocity.y);
		Fresh.Run($"send Bullet(Clone) OnCollisionEnter2D {sector}", $"send {sector} OnCollisionEnter2D Bullet(Clone)");
	}

	[Fact]
	public void MillScoresClearedRingsAndEndsOnAStruckSector()
	{
		Fresh.Play("Mill", "bEarth");
		Assert.Equal(new Vector3(0, -30, 0), Player.Find("Gun").transform.position);
		Fresh.Run("frames 60");
		Assert.True(Fresh.Get<SpriteRenderer>("GunReady").enabled);
		foreach (var sector in Sectors())
		{
			Shoot(sector);
			Assert.Equal("sectorCrash", Fresh.Get<SpriteRenderer>(sector).sprite.name);
		}
		// Clearing every sector of the ring is expected to score 1 point and one coin after 40
		// frames. With the earth potion, the next ring adds 2, for a total of 3.
		Fresh.Run("frames 40");
		Assert.Equal("1", Fresh.Text("TextPoints"));
		Assert.Equal(101, ShopBihaviour.money);

		PlayerPrefs.SetFloat("potionEarth", 100);
		Fresh.Run("frames 30");
		foreach (var sector in Sectors()) Shoot(sector);
		Fresh.Run("frames 40");
		Assert.Equal("3", Fresh.Text("TextPoints"));

		Fresh.Run("frames 30");
		var first = Sectors()[0];
		// Hitting the same sector twice ends the round: the pause button hides, the camera shakes,
		// and after 101 frames the end panel shows the 3 points that were saved as earthPoints.
		Shoot(first);
		Shoot(first);
		Assert.False(Fresh.Any("bPause").activeSelf);
		Assert.NotEqual(new Vector3(0, 0, -10), Player.Find("Camera").transform.position);
		Fresh.Run("frames 101");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		Assert.Equal("3", Fresh.Text("TextEndPoints"));
		Assert.Equal(3, PlayerPrefs.GetInt("earthPoints"));
	}

	[Fact]
	public void MillPausesTheRingAndRestarts()
	{
		Fresh.Play("Mill", "bEarth");
		Fresh.Run("frames 60", "click bPause");
		// The active ring's z angle must freeze while paused and change again once play resumes.
		var ring = Engine.Objects.First(o => o.GetComponent<CircleMillBihaviour>() != null && o.activeInHierarchy).transform;
		var angle = ring.localEulerAngles.z;
		Fresh.Run("frames 20");
		Assert.Equal(angle, ring.localEulerAngles.z);
		Fresh.Run("click bResume", "frames 5");
		Assert.NotEqual(angle, ring.localEulerAngles.z);

		Shoot(Sectors()[0]);
		Fresh.Run("click bPause", "click bRestart", "frames 1");
		Assert.Equal("0", Fresh.Text("TextPoints"));
		Assert.Equal(90, PlayerPrefs.GetFloat("DugBoghungry"));
		// The gate of the shot before the restart does not make the gun ready.
		Fresh.Run("frames 40");
		Assert.False(Fresh.Get<SpriteRenderer>("GunReady").enabled);
		Fresh.Run("frames 20");
		Assert.DoesNotContain(Engine.Objects, o => o.activeInHierarchy && o.GetComponent<SpriteRenderer>()?.sprite?.name == "sectorCrash");
	}

	/// <summary>
	/// Counts the active ammo icons, which are the shots left in stock.
	/// </summary>
	static int Icons() => Engine.Objects.Count(o => o.activeInHierarchy && o.name.StartsWith("BulletIcon"));

	static void Pull()
	{
		// Presses on the bullet, drags the pointer to (-3, -1) and releases, which is expected to
		// launch it at (30, 10).
		Fresh.Run("send Bullet(Clone) OnMouseDown", "pointer -3 -1", "frames 1", "send Bullet(Clone) OnMouseUp", "frames 1");
	}

	[Fact]
	public void CrashShowsTheFigureShootsAndScoresCrashedPieces()
	{
		Fresh.Play("Crash");
		// The game starts with 8 icons. The camera pans to x = 30 to show the figure and returns
		// to 0 by frame 160, when one icon has been taken for the loaded bullet.
		Assert.Equal(8, Icons());
		var camera = Player.Find("Camera").transform;
		Fresh.Run("frames 40");
		Assert.Equal(30, camera.position.x, 1);
		Fresh.Run("frames 120");
		Assert.Equal(0, camera.position.x, 1);
		Assert.Equal(7, Icons());

		Pull();
		Assert.Equal(new Vector2(30, 10), Fresh.Get<Rigidbody2D>("Bullet(Clone)").velocity);
		Fresh.Run("frames 20");
		Assert.True(camera.position.x > 5);
		Fresh.Run("send Target1 OnCollisionEnter2D Bullet(Clone)");
		Assert.Equal("1", Fresh.Text("TextPoints"));
		Assert.Equal(101, ShopBihaviour.money);
		Assert.Equal(1, PlayerPrefs.GetInt("firePoints"));

		PlayerPrefs.SetFloat("potionFire", 100);
		// With the fire potion, the second hit adds 2 points. Once the bullet comes to rest, a
		// Wall clone appears within 40 frames and the next shot takes another icon.
		Fresh.Run("frames 1", "send Target2 OnCollisionEnter2D Bullet(Clone)", "rest Bullet(Clone)", "frames 2");
		Assert.Equal("3", Fresh.Text("TextPoints"));
		Fresh.Run("frames 40");
		Assert.Contains(Engine.Objects, o => o.name == "Wall(Clone)");
		Assert.Equal(6, Icons());

		// A bullet that leaves the field while a piece still moves: the next one comes from the stock.
		Fresh.Run("frames 200");
		Fresh.Get<Rigidbody2D>("Target1").velocity = new Vector2(0, 1);
		Pull();
		Fresh.Run("frames 230", "rest Target1", "frames 60");
		Assert.Equal(5, Icons());

		// A piece falling fast onto the ground (no rigidbody) breaks.
		Fresh.Get<Rigidbody2D>("Target2").velocity = new Vector2(0, -5);
		// One frame lets the downward speed of 5 register before the contact is sent, and the
		// break adds 2 points.
		Fresh.Run("frames 1", "send Target2 OnCollisionEnter2D FigurePlace");
		Assert.Equal("5", Fresh.Text("TextPoints"));

		// A restart while the camera follows a bullet puts it back at the start.
		Fresh.Run("frames 200");
		Pull();
		Fresh.Run("frames 40", "click bPause", "click bRestart", "frames 1");
		Assert.Equal(0, camera.position.x);
	}

	[Fact]
	public void CrashUsesUpTheStockPausesAndRestarts()
	{
		Fresh.Play("Crash");
		Fresh.Run("frames 160");
		Pull();
		Fresh.Run("click bPause");
		var bullet = Player.Find("Bullet(Clone)").transform;
		var position = bullet.position;
		Fresh.Run("frames 20");
		Assert.Equal(position, bullet.position);
		Fresh.Run("click bResume", "frames 5");
		Assert.NotEqual(position, bullet.position);
		// Eight shots use up the whole stock. Each shot after the first waits 200 frames, is
		// pulled, and then rests, so once the last bullet rests the end panel shows with no icons
		// left.
		for (int shot = 0; shot < 8; shot++)
		{
			if (shot > 0) Fresh.Run("frames 200");
			if (shot > 0) Pull();
			Fresh.Run("frames 5", "rest Bullet(Clone)", "frames 60");
		}
		Fresh.Run("frames 300");
		Assert.True(Player.Find("PanelEnd").activeSelf);
		Assert.Equal(0, Icons());

		// Restarting from the end panel refills the stock, leaving 7 icons after one is loaded,
		// and sets Dragonhungry to 90.
		Fresh.Run("click bRestartEnd", "frames 2");
		Assert.Equal(7, Icons());
		Assert.Equal(90, PlayerPrefs.GetFloat("Dragonhungry"));
	}
}
