using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Starts the game at level 0 and turns typed commands into touches, keys and time.</summary>
public static class Game
{
	public static void Start()
	{
		Engine.Reset();
		Levels.Register();
		Engine.LoadLevel("loading", false);
	}

	/// <summary>tap [NAME], wait SECONDS, escape or suspend.</summary>
	public static void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		switch (words[0])
		{
			case "tap":
				Vector2? at = words.Length > 1 ? Where(words[1]) : new Vector2(Screen.width / 2f, Screen.height / 2f);
				if (at == null) { Console.WriteLine("nothing named " + words[1]); return; }
				Input.Tap(at.Value);
				Engine.Run(2 * Engine.step);
				break;
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				Console.WriteLine(Status());
				break;
			case "escape":
				Input.Press(KeyCode.Escape);
				Engine.Frame();
				break;
			case "suspend":
				Engine.Broadcast("OnApplicationPause", true);
				Engine.Broadcast("OnApplicationPause", false);
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: tap [NAME], wait SECONDS, escape, suspend");
				break;
		}
	}

	/// <summary>The screen point at the middle of the collider named so.</summary>
	static Vector2? Where(string name)
	{
		Collider2D c = Engine.Objects.SelectMany(o => o.GetComponents<Collider2D>()).FirstOrDefault(k => k.enabled && k.name == name);
		if (c == null || Camera.main == null) return null;
		return Camera.main.WorldToScreenPoint(c.bounds.center);
	}

	/// <summary>The level, the time, the van's position and status, and the text of each enabled GUIText.</summary>
	public static string Status()
	{
		GameObject van = GameObject.FindGameObjectWithTag("Player");
		string texts = string.Join(" | ", Engine.Objects.Select(o => o.GetComponent<GUIText>()).Where(t => t && t.enabled).Select(t => t.text));
		string player = van ? " van " + van.transform.position + " " + van.GetComponent<PlayerScript>().status : string.Empty;
		return string.Format(CultureInfo.InvariantCulture, "[{0} {1:0.00}s{2}] {3}", Engine.level, Engine.time, player, texts);
	}

	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}
}
