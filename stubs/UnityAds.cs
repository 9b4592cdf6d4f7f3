// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No video plays: Show reports
// Finished to the result callback at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static string gameId;
		public static bool testMode;

		public static void Initialize(string appId, bool testMode)
		{
			gameId = appId;
			Advertisement.testMode = testMode;
		}

		public static bool IsReady() { return !string.IsNullOrEmpty(gameId); }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("[unity ads] " + gameId + " shows a video");
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
