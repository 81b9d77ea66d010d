using UnityEngine;

/// <summary>
/// Words shared by the scenes.
/// </summary>
public class StaticWord
{
		/// <summary>
		/// This app's store page, from the bundle identifier of the build.
		/// </summary>
		public static string androidMarket = "market://details?id=" + Application.bundleIdentifier;
}
