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
		object count = Field(Looper, "accelCount");
		Assert.True(Drive(() => !Field(Looper, "accelCount").Equals(count), 5));
	}

	static GameObject[] Spawned(string name) { return All(name).Where(o => o.transform.position.x > Van.transform.position.x).ToArray(); }

	/// <summary>An enemy made from the level's prefab, as BGLooper makes it, that far ahead of the van.</summary>
	static enemyScript Enemy(float ahead, string vanStatus, int seed)
	{
		Random.seed = seed;
		Van.status = vanStatus;
		var enemy = (GameObject)Object.Instantiate(Looper.EnemyKombi, new Vector3(Van.transform.position.x + ahead, 0.35f, 0), Quaternion.identity);
		Engine.Frame();
		return enemy.GetComponent<enemyScript>();
	}

	[Fact]
	public void PlayGamesSignsInAtTheStartAndTakesTheReports()
	{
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
		Looper.totalKM = 30;
		NextCycle();
		float x = 0, cycleEnd = Engine.time;
		Assert.True(Until(() => { if (Spawned("EnemyKombi").Any()) return true; x = Van.transform.position.x; return false; }, 1));
		Assert.Equal(cycleEnd + 0.5f, Engine.time, 1);
		Assert.InRange(Spawned("EnemyKombi").Single().transform.position.x - x, 40, 40.5f);
		Assert.Equal(-6, Spawned("item").Single().transform.position.y, 0);

		Begin(2);
		Looper.totalKM = 30;
		Van.status = "suspension";
		NextCycle();
		Engine.Run(0.5f);
		Assert.Single(Spawned("EnemyKombi"));
		Assert.Empty(Spawned("item"));

		Begin(2);
		NextCycle();
		Engine.Run(0.5f);
		Assert.Empty(Spawned("item"));
		Van.trip = true;
		NextCycle();
		Van.status = "flap";
		Engine.Run(0.5f);
		Assert.InRange(Spawned("EnemyEye").Single().transform.position.y, 0.35f + 3.8f, 0.35f + 5.8f);

		Begin();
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
			var shapes = Enumerable.Range(1, 30).Select(seed => Enemy(40, status, seed)).ToArray();
			int[] expected = status == "flap" ? new[] { 4, 5 } : status == "suspension" ? new[] { 0, 1, 2, 3 } : new[] { 0, 1, 2, 4 };
			Assert.Equal(expected, shapes.Select(e => e.maybe).Distinct().OrderBy(m => m));
			foreach (enemyScript e in shapes)
			{
				Assert.Equal(e.maybe == 0 ? 1 : -1, e.transform.localScale.x);
				if (e.maybe == 2) Assert.Equal(new[] { 3f, 3.2f }, new[] { e.enemyBody.size.x, e.enemyRoad.size.x });
				if (e.maybe == 3) Assert.Equal(4.25f, e.enemyRoad.center.y);
				if (e.maybe == 4) Assert.Equal(3.9f, e.rigidbody2D.gravityScale);
				if (e.maybe == 5) Assert.Equal(3.6f, e.enemyBody.size.y);
				Assert.Equal(new[] { "normal", "normal", "sausage", "suspension", "flap", "stretch" }[e.maybe], e.status);
			}
		}
	}

	[Fact]
	public void EnemiesSoundOnScreenStretchOffScreenWhileTheVanFlapsAndFlapOn()
	{
		Title();
		enemyScript far = Enemy(40, "normal", 1), near = Enemy(5, "normal", 1);
		Assert.Equal(new[] { 0, 0 }, new[] { far.maybe, near.maybe });
		Assert.False(far.audio.isPlaying);
		Assert.True(near.audio.isPlaying);
		Assert.Equal("motor", near.audio.clip.name);
		Assert.Equal("motor2", Enumerable.Range(1, 20).Select(seed => Enemy(5, "suspension", seed)).First(e => e.maybe == 3).audio.clip.name);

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
		Until(() => { top = System.Math.Max(top, flapper.transform.position.y); return false; }, 2);
		Assert.True(top > 5);
		Assert.Equal("flap", flapper.status);
	}
}
