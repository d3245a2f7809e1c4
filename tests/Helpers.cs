using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start program's levels as a user would and reads what the scripts set.</summary>
static class Play
{
	/// <summary>From the start until mainRun has replaced the loading screen.</summary>
	public static void Title(int seed = 1)
	{
		Game.Start();
		UnityEngine.Random.seed = seed;
		Until(() => Engine.level == "mainRun", 6);
		Engine.Frame();
	}

	/// <summary>The title's start tap, then the second the start takes.</summary>
	public static void Begin(int seed = 1)
	{
		Title(seed);
		Game.Command("tap");
		Engine.Run(1.1f);
	}

	public static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !Engine.quit; t += Engine.step)
		{
			Engine.Frame();
			if (done()) return true;
		}
		return false;
	}

	/// <summary>Runs while tapping to jump each enemy that comes near, until done or out of time.</summary>
	public static bool Drive(Func<bool> done, float seconds)
	{
		return Until(() =>
		{
			float x = Van.transform.position.x;
			if (Engine.Objects.Any(e => e.tag == "enemy" && e.transform.position.x - x > 2.5f && e.transform.position.x - x < 4.5f && e.transform.position.y < 2))
				Input.Tap(new Vector2(640, 360));
			return done();
		}, seconds);
	}

	public static PlayerScript Van { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>(); } }
	public static BGLooper Looper { get { return Find("BGLooper").GetComponent<BGLooper>(); } }
	public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }
	public static GameObject[] All(string name) { return Engine.Objects.Where(o => o.name == name).ToArray(); }
	public static Animator Animator(string name) { return Find(name).GetComponent<Animator>(); }

	public static object Field(object script, string name) { return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script); }
	public static void SetField(object script, string name, object value) { script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value); }

	/// <summary>What the game prints while the action runs.</summary>
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}
