using UnityEngine;

/// <summary>
/// The game's Google Play Games services, reached through Unity's Social API, which the Google
/// Play Games plugin serves on a phone.
/// </summary>
public class MyGooglePlayServiceUtil
{
		public static void ShowLeaderboard ()
		{
				Social.ShowLeaderboardUI ();
		}
}
