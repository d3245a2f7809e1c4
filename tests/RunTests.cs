/*
 * Each test starts the game or a run through the Play helpers and checks movement, the wrapping
 * world, the sky choices, the crash with its saved scores, and the score screen. Wrap counts are
 * read from how far panels jumped, and the sky choice from the trigger given to the one panel that
 * moved. Screen.height and PlayerPrefs are global, so a test that changes them sets them back or
 * overwrites them.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Running and jumping, the endless world, the crash and the score screen.</summary>
public class RunTests
{
	[Fact]
	public void VanRunsRightAndJumpsOnlyFromTheGroundWithTheCameraKeepingItsOffset()
	{
		Begin();
		Transform van = Van.transform, camera = Camera.main.transform;
		float offset = camera.position.x - van.position.x, x = van.position.x;
		Engine.Run(0.5f);
		// In half a second the van covers more than 5, stays at about y 0.55, and the camera keeps
		// its offset to three decimals.
		Assert.True(van.position.x > x + 5);
		Assert.Equal(0.55f, van.position.y, 1);
		Assert.Equal(offset, camera.position.x - van.position.x, 3);
		Animator body = Animator("moving");
		Assert.True(body.GetBool("grounded"));

		Game.Command("tap");
		Assert.True(Van.rigidbody2D.velocity.y > 10);
		Assert.False(body.GetBool("grounded"));
		Engine.Run(0.1f);
		float rising = Van.rigidbody2D.velocity.y;
		Game.Command("tap");
		// A second tap in the air gives no new jump: the vertical speed keeps falling.
		Assert.True(Van.rigidbody2D.velocity.y < rising);
		Assert.True(Until(() => body.GetBool("grounded"), 2));
		// Once grounded, a tap jumps again.
		Game.Command("tap");
		Assert.True(Van.rigidbody2D.velocity.y > 10);
	}

	[Fact]
	public void PanelsWrapEightWidthsAheadCountingAMetreEverySecondRoad()
	{
		Title();
		string[] backgrounds = { "doCloud1", "doCloud1B", "doCloud1C", "doCloud2", "doTree2", "doTree1", "doForest2" };
		// At the title each Backgrounderer has exactly one trigger, taken from that set.
		Assert.All(All("Backgrounderer"), b => Assert.Contains(b.GetComponent<Animator>().triggers.Single(), backgrounds));
		GameObject[] skies = All("sky"), roads = All("Road");
		float[] skyX = skies.Select(s => s.transform.position.x).ToArray(), roadX = roads.Select(r => r.transform.position.x).ToArray();
		Assert.False(Looper.audio.isPlaying);
		Game.Command("tap");
		Engine.Run(4);
		Assert.Contains(Looper.audio.clip.name, new[] { "track1", "track2", "track3" });
		Assert.True(Looper.audio.isPlaying);

		float[] skyMoves = skies.Select((s, i) => s.transform.position.x - skyX[i]).ToArray();
		float[] roadMoves = roads.Select((r, i) => r.transform.position.x - roadX[i]).ToArray();
		// Skies wrap in steps of 48 and roads in steps of 32. totalKM is half the road wraps, so 6
		// wraps give 3 and the score text "3M".
		Assert.True(Wraps(skyMoves, 48) >= 1);
		int wrapped = Wraps(roadMoves, 32);
		Assert.True(wrapped >= 4);
		Assert.Equal(wrapped / 2, Looper.totalKM);
		Assert.Equal(wrapped / 2 + "M", Find("score").GetComponent<GUIText>().text);
	}

	/// <summary>How many times panels moved ahead by whole steps, checking that each move was whole.</summary>
	static int Wraps(float[] moves, float step)
	{
		// Each move must be a whole number of steps to two decimals; a move of 96 with step 48
		// passes as 2 steps.
		Assert.All(moves, m => Assert.Equal(System.Math.Round(m / step) * step, m, 2));
		// Summing before rounding counts every wrap: moves of 64 and 32 with step 32 give 3.
		return (int)System.Math.Round(moves.Sum() / step);
	}

	/// <summary>The background that the next wrapped sky panel is given.</summary>
	static string NextBackground()
	{
		GameObject[] skies = All("sky");
		float[] x = skies.Select(s => s.transform.position.x).ToArray();
		// The wait ends when any sky panel moves. Single then requires that only one panel moved,
		// and the last trigger on its Backgrounderer child is the new background.
		Assert.True(Until(() => skies.Where((s, i) => s.transform.position.x != x[i]).Any(), 3));
		return skies.Where((s, i) => s.transform.position.x != x[i]).Single().transform.FindChild("Backgrounderer").GetComponent<Animator>().triggers.Last();
	}

	[Fact]
	public void SkyBackgroundFollowsDistanceTripAndScreenHeight()
	{
		Begin();
		Van.trip = false;
		Assert.Contains(NextBackground(), new[] { "doCloud1", "doCloud1B", "doCloud1C", "doCloud2", "doTree2" });
		// Raising internKM and then setting trip each change the set of backgrounds allowed. With
		// trip still on, internKM 0 gives the forest and tree set.
		SetField(Looper, "internKM", 60);
		Assert.Contains(NextBackground(), new[] { "doTree1", "doTree2", "doForest1", "doForest2", "doCloud1B" });
		Van.trip = true;
		Assert.Contains(NextBackground(), new[] { "doGirlS", "doGirlM", "doGirlL" });
		SetField(Looper, "internKM", 0);
		Assert.Contains(NextBackground(), new[] { "doForest1", "doForest2", "doTree1" });

		Screen.height = 600;
		try
		{
			Begin();
			Van.trip = true;
			SetField(Looper, "internKM", 60);
			for (int i = 0; i < 4; i++) Assert.Equal("doGirlS", NextBackground());
		}
		finally { Screen.height = 720; }
	}

	[Fact]
	public void CrashEndsTheRunSavesTheScoresAndLoadsGameOver()
	{
		Begin();
		Looper.totalKM = 10000;
		// Clearing the report list means only this run's reports count. Within 2.1 s the 10000
		// achievement is reported while the run is still going.
		PlayGamesPlatform.Instance.reported.Clear();
		Engine.Run(2.1f);
		Assert.False(Looper.GameOver);
		Assert.Contains("ACHIEVEMENT_10000_ID", PlayGamesPlatform.Instance.reported);
		// Without Drive, nothing jumps, so the van runs until it crashes within the 20 seconds.
		string printed = Printed(() => Assert.True(Until(() => Looper.GameOver, 20)));
		Assert.Contains("Reported score successfully", printed);
		foreach (string id in new[] { "ACHIEVEMENT_50_ID", "ACHIEVEMENT_100_ID", "ACHIEVEMENT_1000_ID", "ACHIEVEMENT_10000_ID", "LEADERBOARD_ID" })
			Assert.Contains(id, PlayGamesPlatform.Instance.reported);
		int distance = Looper.totalKM;
		Assert.True(distance > 10000);
		Assert.Equal(distance, PlayerPrefs.GetInt("high"));
		Assert.Equal(distance, PlayerPrefs.GetInt("actual"));
		Assert.Equal("gameOver", Looper.audio.clip.name);
		Assert.True(Looper.audio.isPlaying);
		Assert.Equal("gameOvered", Van.status);
		Assert.NotNull(Find("deathSystem"));
		SpriteRenderer icon = Find("status").GetComponent<SpriteRenderer>();
		// The van's timer is forced to 3 before the wait that ends in the black-screen trigger and
		// the gameOver level.
		SetField(Van, "timeIntern", 3);
		Engine.Run(0.5f);
		Assert.Contains("gameover", Animator("blackScreen").triggers);
		Assert.True(Until(() => icon.color.a > 0 || Engine.level == "gameOver", 1));
		Assert.Equal("gameOver", Engine.level);

		Game.Command("tap");
		Engine.Run(1);
		PlayGamesPlatform.Instance.reported.Clear();
		// The second tap starts a new run. Its crash must leave high at the first distance and
		// report no leaderboard score, while actual takes the new distance.
		Game.Command("tap");
		Engine.Run(1);
		Assert.True(Until(() => Looper.GameOver, 20));
		Assert.DoesNotContain("LEADERBOARD_ID", PlayGamesPlatform.Instance.reported);
		Assert.Equal(distance, PlayerPrefs.GetInt("high"));
		Assert.Equal(Looper.totalKM, PlayerPrefs.GetInt("actual"));
	}

	[Fact]
	public void ScoreScreenShowsTheBestAndTakesItsThreeTaps()
	{
		Game.Start();
		Engine.Frame();
		PlayerPrefs.SetInt("actual", 12);
		PlayerPrefs.SetInt("high", 12);
		Engine.LoadLevel("gameOver", false);
		Engine.Frame();
		// When actual equals high, the screen shows "NEW Best" and hides the best line. A lower
		// actual shows both lines.
		Assert.Equal("NEW Best: 12M", Find("score").GetComponent<GUIText>().text);
		Assert.False(Find("best").GetComponent<GUIText>().enabled);

		PlayerPrefs.SetInt("actual", 5);
		Engine.LoadLevel("gameOver", false);
		Engine.Frame();
		Assert.Equal("Actual Run: 5M", Find("score").GetComponent<GUIText>().text);
		Assert.Equal("Best Run: 12M", Find("best").GetComponent<GUIText>().text);

		Assert.Contains("open: https://play.google.com/store/apps/developer?id=example-studio", Printed(() => Game.Command("tap plus")));
		// Both button taps are checked only through the lines they print.
		Assert.Contains("play games: leaderboard", Printed(() => Game.Command("tap Actual")));
		Assert.True(Find("score").GetComponent<AudioSource>().isPlaying);
		Engine.Run(1);
		// After a second, a tap plays the restart transition and loads mainRun within 0.6 s, while
		// the score sound keeps playing.
		Game.Command("tap");
		Assert.Contains("restart", Animator("transition").triggers);
		Assert.True(Find("score").GetComponent<AudioSource>().isPlaying);
		Assert.True(Until(() => Engine.level == "mainRun", 0.6f));
	}
}
