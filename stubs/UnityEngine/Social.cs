// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the calls go
// to the active platform, which the Google Play Games stand-in provides.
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
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}

	// Unity's default platform until a plugin activates another: reports need a signed-in user.
	internal class Local : ISocialPlatform, ILocalUser
	{
		bool signedIn;
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }
		public void Authenticate(Action<bool> callback) { signedIn = true; callback(true); }
		public void ReportScore(long score, string board, Action<bool> callback) { if (!signedIn) Debug.LogError("Must authenticate first"); else callback(true); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (!signedIn) Debug.LogError("Must authenticate first"); else callback(true); }
		public void ShowAchievementsUI() { }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}
