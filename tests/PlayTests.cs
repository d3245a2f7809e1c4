/*
 * Each test drives the whole game from its start through the Play helpers, most with a fixed
 * random seed so spawns repeat. It advances frames, taps or sends commands, reads private script
 * fields by reflection and asserts what the scripts set. NextCycle waits for the looper's cycle
 * counter to change. Enemy builds an enemy from the looper's prefab so its random shape can be
 * checked seed by seed. All the tests share the engine's global state, so each one begins by
 * restarting the game.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;
using static Play;

/// <summary>Sign-in, spawning, enemies, power-ups, pause and queued sounds.</summary>
public class PlayTests
{
	/// <summary>Runs, jumping enemies, until the looper ends its next ten-road cycle.</summary>
	static void NextCycle()
	{
		// The counter comes back boxed, so the wait compares it with Equals and ends on the first
		// change. Drive keeps jumping enemies meanwhile, and the test fails if five seconds pass
		// with no change.
		object count = Field(Looper, "accelCount");
		Assert.True(Drive(() => !Field(Looper, "accelCount").Equals(count), 5));
	}

	/// <summary>
	/// Only copies lying past the van's x count, so enemies and items it has already passed are
	/// left out.
	/// </summary>
	static GameObject[] Spawned(string name) { return All(name).Where(o => o.transform.position.x > Van.transform.position.x).ToArray(); }

	/// <summary>An enemy made from the level's prefab, as BGLooper makes it, that far ahead of the van.</summary>
	static enemyScript Enemy(float ahead, string vanStatus, int seed)
	{
		// The seed and the van status are set before Instantiate because the shape checks below
		// show that the new enemy's shape depends on both.
		Random.seed = seed;
		Van.status = vanStatus;
		var enemy = (GameObject)Object.Instantiate(Looper.EnemyKombi, new Vector3(Van.transform.position.x + ahead, 0.35f, 0), Quaternion.identity);
		// One frame lets the new enemy's scripts set it up before its fields are read.
		Engine.Frame();
		return enemy.GetComponent<enemyScript>();
	}

	[Fact]
	public void PlayGamesSignsInAtTheStartAndTakesTheReports()
	{
		// Console output is captured around Title so the sign-in and report lines can be checked.
		string printed = Printed(() => Title());
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("android logged", printed);
		Assert.Contains("Reported thanks successfully", printed);
	}

	[Fact]
	public void EachCycleSpawnsAheadOfTheVanAndItemsComeOnlyPast25MetresWhileNormal()
	{
		Begin(2);
		// Thirty is past the 25 metres the test name sets for items.
		Looper.totalKM = 30;
		NextCycle();
		float x = 0, cycleEnd = Engine.time;
		// x keeps the van's position from the last frame before the spawn, and the enemy must then
		// appear 40 to 40.5 ahead of it.
		Assert.True(Until(() => { if (Spawned("EnemyKombi").Any()) return true; x = Van.transform.position.x; return false; }, 1));
		// The spawn comes half a second after the cycle ends, to one decimal.
		Assert.Equal(cycleEnd + 0.5f, Engine.time, 1);
		Assert.InRange(Spawned("EnemyKombi").Single().transform.position.x - x, 40, 40.5f);
		// While the van is normal, the item spawns at about y -6.
		Assert.Equal(-6, Spawned("item").Single().transform.position.y, 0);

		// With the van in suspension, the same cycle gives an enemy and no item.
		Begin(2);
		Looper.totalKM = 30;
		Van.status = "suspension";
		NextCycle();
		Engine.Run(0.5f);
		Assert.Single(Spawned("EnemyKombi"));
		Assert.Empty(Spawned("item"));

		// totalKM is left at its start value here, so no item may spawn.
		Begin(2);
		NextCycle();
		Engine.Run(0.5f);
		Assert.Empty(Spawned("item"));
		Van.trip = true;
		NextCycle();
		Van.status = "flap";
		Engine.Run(0.5f);
		// With trip on and the van flapping, an EnemyEye spawns between 3.8 and 5.8 above the 0.35
		// spawn height.
		Assert.InRange(Spawned("EnemyEye").Single().transform.position.y, 0.35f + 3.8f, 0.35f + 5.8f);

		Begin();
		// With the counter set to 17, the next cycle's item sits at about y 6. After setting it to
		// 19, a second item at about 0.6 appears only half a second later.
		SetField(Looper, "accelCount", 17);
		NextCycle();
		GameObject accel = Spawned("item").Single();
		Assert.Equal(6, accel.transform.position.y, 1);
		SetField(Looper, "accelCount", 19);
		NextCycle();
		Assert.DoesNotContain(Spawned("item"), i => i != accel);
		Engine.Run(0.5f);
		Assert.Equal(0.6f, Spawned("item").Single(i => i != accel).transform.position.y, 1);
	}

	[Fact]
	public void EnemiesThatReachTheLooperAreDestroyed()
	{
		Begin();
		NextCycle();
		Engine.Run(0.5f);
		GameObject enemy = Spawned("EnemyKombi").Single();
		// Drive keeps the van alive until the Kombi is destroyed. The looper's screen x below zero
		// shows that the destroying point lies left of the view.
		Assert.True(Drive(() => enemy == null, 6));
		Assert.False(Looper.GameOver);
		Assert.True(Camera.main.WorldToScreenPoint(Looper.transform.position).x < 0);
	}

	[Fact]
	public void EnemyShapeFollowsTheVanStatusWithItsColliders()
	{
		Title();
		foreach (string status in new[] { "flap", "suspension", "normal" })
		{
			// Thirty seeds per status must yield exactly the expected set of shapes, so each
			// listed shape has to turn up at least once.
			var shapes = Enumerable.Range(1, 30).Select(seed => Enemy(40, status, seed)).ToArray();
			int[] expected = status == "flap" ? new[] { 4, 5 } : status == "suspension" ? new[] { 0, 1, 2, 3 } : new[] { 0, 1, 2, 4 };
			Assert.Equal(expected, shapes.Select(e => e.maybe).Distinct().OrderBy(m => m));
			foreach (enemyScript e in shapes)
			{
				// Only shape 0 keeps a positive x scale; every other shape is mirrored.
				Assert.Equal(e.maybe == 0 ? 1 : -1, e.transform.localScale.x);
				if (e.maybe == 2) Assert.Equal(new[] { 3f, 3.2f }, new[] { e.enemyBody.size.x, e.enemyRoad.size.x });
				if (e.maybe == 3) Assert.Equal(4.25f, e.enemyRoad.center.y);
				if (e.maybe == 4) Assert.Equal(3.9f, e.rigidbody2D.gravityScale);
				if (e.maybe == 5) Assert.Equal(3.6f, e.enemyBody.size.y);
				// The array maps maybe to a status: 0 and 1 normal, 2 sausage, 3 suspension, 4
				// flap, 5 stretch.
				Assert.Equal(new[] { "normal", "normal", "sausage", "suspension", "flap", "stretch" }[e.maybe], e.status);
			}
		}
	}

	[Fact]
	public void EnemiesSoundOnScreenStretchOffScreenWhileTheVanFlapsAndFlapOn()
	{
		Title();
		// Seed 1 gives shape 0 to both enemies, so the only difference is distance: the one 5
		// ahead plays its motor and the one 40 ahead is silent.
		enemyScript far = Enemy(40, "normal", 1), near = Enemy(5, "normal", 1);
		Assert.Equal(new[] { 0, 0 }, new[] { far.maybe, near.maybe });
		Assert.False(far.audio.isPlaying);
		Assert.True(near.audio.isPlaying);
		Assert.Equal("motor", near.audio.clip.name);
		// This is the first suspension-shaped enemy among seeds 1 to 20.
		Assert.Equal("motor2", Enumerable.Range(1, 20).Select(seed => Enemy(5, "suspension", seed)).First(e => e.maybe == 3).audio.clip.name);

		// While the van flaps, the far enemy stretches to a body height of 3.6 and the near one
		// stays normal. When the van turns normal again, the height goes back to 1.
		Van.status = "flap";
		Engine.Frame();
		Assert.Equal("stretch", far.status);
		Assert.Equal(3.6f, far.enemyBody.size.y);
		Assert.Equal("normal", near.status);
		Van.status = "normal";
		Engine.Frame();
		Assert.Equal("normal", far.status);
		Assert.Equal(1f, far.enemyBody.size.y);

		enemyScript flapper = Enemy(10, "flap", 1);
		Assert.Equal("flap", flapper.status);
		Assert.False(flapper.audio.isPlaying);
		Engine.Run(3);
		float top = 0;
		// A predicate that never holds makes Until run the full two seconds while it tracks the
		// peak height.
		Until(() => { top = System.Math.Max(top, flapper.transform.position.y); return false; }, 2);
		Assert.True(top > 5);
		Assert.Equal("flap", flapper.status);
	}

	[Fact]
	public void BoxFromBelowGivesFlapWhoseTapsLiftTheVanUntilItLands()
	{
		Begin(2);
		Looper.totalKM = 30;
		NextCycle();
		// Drive stops as soon as the van picks up the box and its status leaves normal.
		Assert.True(Drive(() => Van.status != "normal", 3));
		Assert.Equal("flap", Van.status);
		Assert.Equal("item", Van.audio.clip.name);
		Engine.Frame();
		Assert.Equal(3.9f, Van.rigidbody2D.gravityScale);
		GameObject effect = Find("itemSystem");
		Assert.Equal(Camera.main.transform, effect.transform.parent);
		Assert.Equal(new[] { "Player", "8" }, new[] { effect.GetComponent<Renderer>().sortingLayerName, effect.GetComponent<Renderer>().sortingOrder.ToString() });
		float top = 0;
		// The tap is read on the next frame, and each one sets the vertical speed to exactly 10.
		// Over the 30 taps the van never climbs past 6.5.
		for (int i = 0; i < 30; i++)
		{
			Input.Tap(new Vector2(640, 360));
			Engine.Frame();
			Assert.Equal(10, Van.rigidbody2D.velocity.y);
			Until(() => { top = System.Math.Max(top, Van.transform.position.y); return false; }, 0.1f);
		}
		Assert.Equal(6.5f, top);
		// The == test lets a destroyed effect count as null.
		Assert.True(effect == null);
		Assert.True(Until(() => Van.status == "normal", 3));
		// Landing restores gravity 5.9 and clears the flapping flag.
		Assert.Equal(5.9f, Van.rigidbody2D.gravityScale);
		Assert.False(Animator("moving").GetBool("flapping"));
	}

	[Fact]
	public void SuspensionTogglesOnTapsAndWearsOffWithWarnings()
	{
		Title();
		SpriteRenderer icon = Find("status").GetComponent<SpriteRenderer>();
		Animator body = Animator("moving");
		Van.status = "suspension";
		Engine.Frame();
		// begun marks the start of suspension. From it the icon blinks out after 3 to 4.1 s,
		// powerOff sounds about a second later, and the van turns normal after 7 to 8.1 s.
		float begun = Engine.time;
		Assert.Equal(1, icon.color.a);
		Assert.Equal("doSuspension", body.triggers.Last());
		Assert.True(Until(() => icon.color.a == 0, 5));
		float blink = Engine.time - begun;
		Assert.InRange(blink, 3, 4.1f);
		Assert.True(Until(() => Van.audio.clip != null, 1.1f));
		Assert.Equal("powerOff", Van.audio.clip.name);
		Assert.Equal(blink + 1, Engine.time - begun, 1);
		Assert.True(Until(() => Van.status == "normal", 5));
		Assert.InRange(Engine.time - begun, 7, 8.1f);
		Assert.False(body.GetBool("suspension"));
		Assert.Equal(new Vector2(0.1f, -0.5f), Van.GetComponent<BoxCollider2D>().center);
		Engine.Run(0.5f);
		Assert.Equal(0, icon.color.a);

		Van.status = "suspension";
		Engine.Frame();
		// Each tap flips the body's animation between moving and suspension.
		Game.Command("tap");
		Assert.Equal("doMove", body.triggers.Last());
		Game.Command("tap");
		Assert.Equal("doSuspension", body.triggers.Last());
	}

	[Fact]
	public void AccelBoxAndMushroomChangeTheRun()
	{
		Begin(2);
		// As in the spawn test, a count of 17 gives the box at height 6, which here sets the
		// forward speed to 21.
		SetField(Looper, "accelCount", 17);
		NextCycle();
		Assert.True(Drive(() => Van.forwardSpeed == 21, 3));
		Assert.Equal("accel", Van.audio.clip.name);
		Engine.Frame();
		GameObject effect = Find("accelSystem");
		Assert.Equal(4, effect.GetComponent<Renderer>().sortingOrder);
		// The accel effect lives between 1 and 1.6 seconds.
		Engine.Run(1);
		Assert.True(effect);
		Engine.Run(0.6f);
		Assert.False(effect);

		SetField(Looper, "accelCount", 19);
		NextCycle();
		string printed = Printed(() => Assert.True(Drive(() => Van.trip, 3)));
		Assert.Equal("shroom", Van.audio.clip.name);
		Assert.Contains("Reported achiev successfully", printed);
		Assert.Contains("ACHIEVEMENT_ID_MUSHROOM", PlayGamesPlatform.Instance.reported);
		foreach (string s in new[] { "s1", "s2", "s3", "s4", "s5" }) Assert.Contains("doItem7", Animator(s).triggers);
		float tripped = Engine.time;
		// The extra tenth of a second leaves slack around the ten seconds the trip should last.
		Assert.True(Drive(() => !Van.trip, 10.1f));
		Assert.Equal(tripped + 10, Engine.time, 1);
		Assert.False(Looper.GameOver);
	}

	[Fact]
	public void SuspendStopsVanAndEnemiesAndHoldsTheTimerUntilATap()
	{
		Begin();
		NextCycle();
		Engine.Run(0.5f);
		Rigidbody2D van = Van.rigidbody2D, enemy = Spawned("EnemyKombi").Single().GetComponent<Rigidbody2D>();
		// The enemy's speed is set by hand so its exact return after the resume can be checked.
		enemy.velocity = new Vector2(-2, 0);
		// Seed 2 at 20 ahead under a normal van gives a flapping enemy, as asserted.
		enemyScript flapper = Enemy(20, "normal", 2);
		Assert.Equal("flap", flapper.status);
		Engine.Run(0.4f);
		// A jump and 0.1 s put the van in the air, so the freeze is checked above y 1.
		Game.Command("tap");
		Engine.Run(0.1f);
		Van.status = "suspension";
		Engine.Frame();
		Vector2 running = van.velocity;
		Game.Command("suspend");
		Engine.Frame();
		Vector3 vanAt = van.transform.position, enemyAt = enemy.transform.position, flapperAt = flapper.transform.position;
		Assert.True(vanAt.y > 1 && flapperAt.y > 1);
		object timer = Field(Van, "timeIntern");
		// Ten frozen seconds must leave the positions and the van's private timer unchanged; the
		// enemy's x is compared to only two decimals.
		Engine.Run(10);
		Assert.Equal(vanAt, van.transform.position);
		Assert.Equal(enemyAt.x, enemy.transform.position.x, 2);
		Assert.Equal(flapperAt, flapper.transform.position);
		Assert.Equal(timer, Field(Van, "timeIntern"));
		Assert.Equal("suspension", Van.status);
		// A screen tap resumes play, and within 0.04 s both speeds are back.
		Input.Tap(new Vector2(640, 360));
		Engine.Run(0.04f);
		Assert.Equal(running.x, van.velocity.x, 0);
		Assert.Equal(-2, enemy.velocity.x);
		Engine.Run(1);
		Assert.NotEqual(timer, Field(Van, "timeIntern"));
		Assert.NotEqual(flapperAt, flapper.transform.position);
	}

	[Fact]
	public void AnimationFlagsPlayTheirClipOnceTheSourceIsIdle()
	{
		Title();
		animationScript van = Find("moving").GetComponent<animationScript>();
		van.jump = true;
		Engine.Frame();
		Assert.False(van.jump);
		Assert.Equal("jump", van.audio.clip.name);
		// Flags set while the source is still busy stay set until it is idle: suspension plays
		// within 0.4 s, then flap within 0.5 s.
		van.flap = van.suspension = true;
		Engine.Frame();
		Assert.True(van.flap && van.suspension);
		Assert.True(Until(() => !van.suspension, 0.4f));
		Assert.Equal("suspension", van.audio.clip.name);
		Assert.True(Until(() => !van.flap, 0.5f));
		Assert.Equal("flap", van.audio.clip.name);

		animationScript enemy = Enemy(5, "normal", 1).GetComponentInChildren<animationScript>();
		Assert.Equal("enemyBody", enemy.tag);
		enemy.suspension = true;
		Engine.Run(1);
		// The enemy body's own animationScript keeps its suspension flag and plays nothing during
		// the second.
		Assert.True(enemy.suspension);
		Assert.False(enemy.audio.isPlaying);
	}
}
