// Stand-in for Game Center as Unity's Social API reaches it. A sign-in service is not rebuilt here: each
// report is printed and answered false, since no player is signed in.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Print("Game Center: progress " + progress + " on " + achievementID + " (not signed in)");
			callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Print("Game Center: score " + score + " on " + board + " (not signed in)");
			callback(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace; nothing of it is called.
	static class Placeholder {}
}
