// A stand-in for the Unity engine, not Unity itself: time, input, saved data, sound, sprites and
// the application, with only the members that the project calls. Nothing is drawn or heard.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) => Host.Log.Add (message.ToString ());
	}

	/// <summary>Saved values, kept in a file of key=value lines so that a saved game outlives the
	/// program.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.prefs";
		static Dictionary<string, string> values;

		/// <summary>Not a Unity member: the file that holds the saved game.</summary>
		public static string path {
			get => file;
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (file))
						foreach (var pair in File.ReadAllLines (file).Select (l => l.Split ('=', 2)).Where (p => p.Length == 2))
							values [pair [0].Trim ()] = pair [1].Trim ();
				}
				return values;
			}
		}

		public static int GetInt (string key) => int.TryParse (GetString (key), out var value) ? value : 0;

		public static string GetString (string key) => Values.TryGetValue (key, out var value) ? value : "";

		public static void SetInt (string key, int value) => SetString (key, value.ToString ());

		public static void SetString (string key, string value)
		{
			Values [key] = value;
			File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public enum TouchPhase { Moved, Stationary }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The pointer and the first finger, set by the host.</summary>
	public static class Input
	{
		static Touch [] touches = new Touch [0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => touches.Length;

		public static bool GetMouseButton (int button) => button == 0 && touches.Length > 0;

		public static Touch GetTouch (int index) => touches [index];

		/// <summary>Not a Unity member: a finger down and moving at that screen point, or lifted
		/// where it is null.</summary>
		public static void SetFinger (Vector2? screenPoint)
		{
			touches = new Touch [0];
			if (screenPoint is Vector2 p) {
				touches = new [] { new Touch { phase = TouchPhase.Moved, position = p } };
				mousePosition = new Vector3 (p.x, p.y, 0);
			}
		}
	}

	/// <summary>A fixed camera: a 720 x 1280 pixel screen, 100 pixels a world unit, centred on the
	/// world's origin.</summary>
	public class Camera
	{
		public static Camera main { get; } = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 position) => new Vector3 ((position.x - 360) / 100, (position.y - 640) / 100, position.z);
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing: a sound played is logged by name.</summary>
	public class AudioSource : Component
	{
		public bool mute;

		public void Play () => Host.Log.Add ("sound " + gameObject.name);

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Host.Log.Add ("sound " + clip.name);
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Vector4.one;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string bundleIdentifier { get; set; }

		/// <summary>No browser: the URL is logged.</summary>
		public static void OpenURL (string url) => Host.Log.Add ("OpenURL " + url);

		/// <summary>The host builds the scene at the end of the frame.</summary>
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Host.Log.Add ("LoadLevel " + name);
			Host.levelToLoad = name;
		}
	}

	/// <summary>No social platform is signed in here.</summary>
	public static class Social
	{
		public static void ShowLeaderboardUI () => Debug.Log ("Social: no signed-in player, no leaderboard can be shown");
	}
}
