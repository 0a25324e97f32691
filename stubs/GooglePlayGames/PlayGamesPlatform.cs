// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): a local player signs in
// unless the phone is offline; scores, achievements and the screens are recorded and printed. An
// achievement reaches the service only from a signed-in player while the phone is online.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	// Title names this namespace; nothing of it is called.
	internal class Config { }
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }
		bool signedIn;

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			Host.Event("[play games] signing in");
			Host.Later(0.5f, () =>
			{
				signedIn = !Host.Offline;
				Host.Event("[play games] sign-in " + (signedIn ? "succeeded" : "failed"));
				callback(signedIn);
			});
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Host.Event("[play games] score " + score + " on " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool sent = signedIn && !Host.Offline;
			Host.Event("[play games] achievement " + achievementID + " " + progress + "%" + (sent ? "" : " failed"));
			callback(sent);
		}

		public void ShowAchievementsUI() { Host.Event("[play games] achievements screen"); }
		public void ShowLeaderboardUI() { Host.Event("[play games] leaderboard screen"); }
	}
}
