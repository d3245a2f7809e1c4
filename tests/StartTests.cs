/*
 * Tests that drive the game through Game.Start, Game.Command and Engine.Run, then check objects,
 * components and animator triggers once set amounts of engine time have passed. Each test builds
 * its own state with Game.Start or the Title helper imported from Play, so the order of commands
 * and run times decides which assertions hold.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Loading, title, layout and Escape.</summary>
public class StartTests
{
	[Fact]
	public void LoadingShowsItsTextAddsMainRunThenFadesIntoIt()
	{
		Game.Start();
		Engine.Run(0.1f);
		GUIText text = Find("loading text").GetComponent<GUIText>();
		SpriteRenderer splash = Find("splash").GetComponent<SpriteRenderer>();
		Assert.Equal("loading", Engine.level);
		Assert.True(text.enabled);
		Assert.NotNull(Find("van"));
		// At 2.9 seconds the loading text must still show, and by 3.1 seconds it must be gone.
		Engine.Run(2.8f);
		Assert.True(text.enabled);
		Engine.Run(0.2f);
		Assert.False(text.enabled);
		// The level must switch within 1.3 more seconds, so the total time falls between 3.9 and
		// 4.3 seconds.
		Assert.True(Until(() => Engine.level == "mainRun", 1.3f));
		Assert.Equal(0, splash.color.a);
		Assert.InRange(Engine.time, 3.9f, 4.3f);
	}

	[Fact]
	public void TitleRollsTheCreditsOnPlusAndStartsTheRunOnAnyOtherTap()
	{
		Title();
		Animator credits = Animator("credits");
		GUIText plus = Find("+").GetComponent<GUIText>();
		// The credits taps come after a suspend command, so the plus button must still respond
		// while suspended.
		Game.Command("suspend");
		Game.Command("tap +");
		Assert.Equal("-", plus.text);
		Assert.True(credits.GetBool("in"));
		Assert.Contains("who", credits.triggers);
		Game.Command("tap +");
		Assert.Equal("+", plus.text);
		Assert.False(credits.GetBool("in"));

		// After a plain tap the van stays kinematic, is released by 0.4 seconds with gravity 3,
		// and reaches gravity 5.9 by 1.0 second.
		Rigidbody2D van = Van.rigidbody2D;
		Game.Command("tap");
		Assert.Contains("gameStart", Animator("pin").triggers);
		Assert.True(van.isKinematic);
		Engine.Run(0.4f);
		Assert.False(van.isKinematic);
		Assert.Equal(3f, van.gravityScale);
		Assert.Contains("bumpIt", Animator("moving").triggers);
		Engine.Frame();
		// One frame after release, the horizontal velocity must be at least 90% of initForce times
		// the step.
		Assert.True(van.velocity.x >= Find("pin").GetComponent<pinCollidScript>().initForce * Engine.step * 0.9f);
		Engine.Run(0.6f);
		Assert.Equal(5.9f, van.gravityScale);
		Assert.True(Van.gameStarted);
		Engine.Run(3.2f);
		Assert.Null(GameObject.FindGameObjectWithTag("titlegui"));
		Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<startScript>() != null);

		// Suspending right after the tap must not stop the van's release.
		Title();
		Game.Command("tap");
		Game.Command("suspend");
		Engine.Run(0.4f);
		Game.Command("tap");
		Assert.False(Van.rigidbody2D.isKinematic);
	}

	[Fact]
	public void CornersHoldTheCollidersAndIconAndTextsScaleWithTheScreen()
	{
		Title();
		Camera camera = Camera.main;
		Vector3 topLeft = camera.ScreenToWorldPoint(new Vector3(0, camera.pixelHeight, 0));
		Vector3 topRight = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, 0));
		Vector2 credits = Find("+").GetComponent<BoxCollider2D>().bounds.center;
		// The comparisons use a precision of 3 decimal places.
		Assert.Equal(topLeft.x, credits.x, 3);
		Assert.Equal(topLeft.y, credits.y, 3);
		Vector3 icon = Find("status").transform.position;
		Assert.Equal(topRight.x - 0.7f, icon.x, 3);
		Assert.Equal(topRight.y - 1.9f, icon.y, 3);
		scaleFont font = Find("score").GetComponent<scaleFont>();
		// Font size is Screen.width divided by ratio and truncated, so a width of 800 with a ratio
		// of 20 gives 40.
		Assert.Equal((int)(Screen.width / font.ratio), Find("score").GetComponent<GUIText>().fontSize);

		Engine.LoadLevel("gameOver", false);
		Engine.Frame();
		camera = Camera.main;
		topLeft = camera.ScreenToWorldPoint(new Vector3(0, camera.pixelHeight, 0));
		Vector2 more = Find("plus").GetComponent<BoxCollider2D>().bounds.center;
		Assert.Equal(topLeft.x, more.x, 3);
		Assert.Equal(topLeft.y, more.y, 3);
	}

	[Fact]
	public void EscapeQuitsInEachLevel()
	{
		// Escape is checked on loading, on the title and on gameOver.
		Game.Start();
		Game.Command("escape");
		Assert.True(Engine.quit);
		Title();
		Game.Command("escape");
		Assert.True(Engine.quit);
		Game.Start();
		Engine.LoadLevel("gameOver", false);
		Engine.Frame();
		Game.Command("escape");
		Assert.True(Engine.quit);
	}
}
