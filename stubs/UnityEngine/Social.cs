// Stand-in for the Unity engine: the Social API and its default local platform, which nobody signs in to.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	/// <summary>The default platform: its user is not signed in and its reports answer false.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { callback(false); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void ShowLeaderboardUI() { }
	}
}

namespace UnityEngine
{
	using SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
