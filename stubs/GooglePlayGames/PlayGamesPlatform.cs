// Stand-in for the Google Play Games plugin: a sign-in and achievements service that is not rebuilt.
// Sign-in answers true for a local player; reports are printed and kept while the program runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		public readonly List<string> reported = new List<string>();
		readonly List<string> scores = new List<string>();
		bool signedIn;

		/// <summary>Makes this platform Social.Active.</summary>
		public static void Activate() { Social.Active = Instance; }

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }
		public void Authenticate(Action<bool> callback) { signedIn = true; callback(true); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("play games: achievement " + achievementID + " " + progress + "%");
			reported.Add(achievementID);
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("play games: score " + score + " on " + board);
			reported.Add(board);
			scores.Add(board + " " + score);
			callback(signedIn);
		}

		public void ShowLeaderboardUI() { Console.WriteLine("play games: leaderboard: " + string.Join(", ", scores)); }
	}
}
