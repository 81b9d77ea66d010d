// A stand-in for the Unity engine, not Unity itself: the engine's loop, which the start drives.
// Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static double time;
		internal static string levelToLoad;

		/// <summary>What the engine logged: Debug.Log lines, URLs opened, scenes loaded, sounds played.</summary>
		public static readonly List<string> Log = new List<string> ();

		/// <summary>Builds the scene of that name; Application.LoadLevel hands it the name.</summary>
		public static Action<string> LoadScene;

		/// <summary>Keeps the object and its children out of the running scene, as a prefab.</summary>
		public static void MakePrefab (GameObject prefab) => prefab.prefab = true;

		/// <summary>Destroys every object, as a scene change does.</summary>
		public static void Clear ()
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear ();
			destroys.Clear ();
			routines.Clear ();
		}

		/// <summary>Calls the method on every behaviour of the active objects, as the engine does
		/// with OnApplicationPause.</summary>
		public static void Broadcast (string methodName, object value)
		{
			foreach (var b in Behaviours ())
				Call (b, methodName, value);
		}

		/// <summary>One frame: Start, FixedUpdate, Update, the coroutines that are due, the due
		/// destroys, then a scene load that was asked for.</summary>
		public static void Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (var b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start", null);
			}
			foreach (var name in new [] { "FixedUpdate", "Update" })
				foreach (var b in Behaviours ().Where (b => b.started))
					if (b.gameObject.Live)
						Call (b, name, null);
			foreach (var r in routines.ToList ()) {
				if (r.owner.Dead)
					routines.Remove (r);
				else if (time >= r.resumeAt)
					Resume (r);
			}
			foreach (var d in destroys.Where (d => d.at <= time).ToList ()) {
				destroys.Remove (d);
				Kill ((GameObject)d.obj);
			}
			if (levelToLoad != null) {
				var level = levelToLoad;
				levelToLoad = null;
				Clear ();
				LoadScene (level);
			}
		}

		static void Kill (GameObject g)
		{
			g.destroyed = true;
			objects.Remove (g);
			foreach (var child in objects.Where (o => ReferenceEquals (o.transform.parent?.go, g)).ToList ())
				Kill (child);
		}

		static List<MonoBehaviour> Behaviours () => objects.Where (o => o.Live).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		internal static void Resume (Routine r)
		{
			if (!r.steps.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.resumeAt = time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			if (!routines.Contains (r))
				routines.Add (r);
		}

		/// <summary>Calls a method of that name, private ones too, with the argument or with none
		/// where it takes none; false where the behaviour has no such method.</summary>
		internal static bool Call (MonoBehaviour b, string methodName, object value)
		{
			var method = b.GetType ().GetMethod (methodName, Members);
			if (method == null)
				return false;
			method.Invoke (b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { value }, null);
			return true;
		}
	}
}
