// A stand-in for the Unity engine, not Unity itself: objects, components and messages,
// with only the members that the project calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		internal virtual bool Dead => destroyed;

		/// <summary>A destroyed object tests false and compares equal to null, as in Unity.</summary>
		public static implicit operator bool (Object o) => o is not null && !o.Dead;
		public static bool operator == (Object a, Object b) => (bool)a ? ReferenceEquals (a, b) : !(bool)b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => base.Equals (other);
		public override int GetHashCode () => base.GetHashCode ();

		internal Object Copy () => (Object)MemberwiseClone ();

		/// <summary>Clones the object with its children and copies of their components; references
		/// inside the copy point at the copy. The clone joins the scene and its behaviours get Awake.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object> ();
			var clone = ((GameObject)original).CloneTree (map);
			clone.name = original.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != null; t = t.BaseType)
					foreach (var f in t.GetFields (Host.Members | System.Reflection.BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out var copy))
							f.SetValue (c, copy);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var b in map.Values.OfType<MonoBehaviour> ())
				Host.Call (b, "Awake", null);
			return clone;
		}

		public static void Destroy (Object obj) => Destroy (obj, 0);

		/// <summary>Takes effect at the end of the frame, or after the delay.</summary>
		public static void Destroy (Object obj, float t) => Host.destroys.Add ((obj, Host.time + t));
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, prefab;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public bool activeSelf => active;

		public void SetActive (bool value) => active = value;

		/// <summary>Active, in the scene (not a prefab) and not destroyed, with all its parents.</summary>
		internal bool Live {
			get {
				for (var t = transform; t is not null; t = t.parent)
					if (!t.gameObject.active || t.gameObject.prefab || t.gameObject.destroyed)
						return false;
				return true;
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { go = this };
			components.Add (c);
			if (c is MonoBehaviour b)
				Host.Call (b, "Awake", null);
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => Host.objects.FirstOrDefault (o => o.name == name && o.Live);

		/// <summary>Calls the method of that name on every behaviour of an active object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			if (Live)
				foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
					received |= Host.Call (b, methodName, value);
			if (!received)
				Host.Log.Add ("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject CloneTree (Dictionary<object, object> map)
		{
			var g = new GameObject (name) { active = active };
			map [this] = g;
			g.components.Clear ();
			foreach (var c in components) {
				var copy = (Component)c.Copy ();
				if (copy is MonoBehaviour b)
					b.started = false;
				map [c] = copy;
				g.components.Add (copy);
			}
			foreach (var child in Host.objects.Where (o => ReferenceEquals (o.transform.parent, transform)).ToList ())
				child.CloneTree (map);
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal override bool Dead => go.destroyed;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public T GetComponent<T> () where T : Component => go.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the coroutine to its first yield at once; the frames resume it.</summary>
		public void StartCoroutine (string methodName, object value)
		{
			var routine = (System.Collections.IEnumerator)GetType ().GetMethod (methodName, Host.Members).Invoke (this, new [] { value });
			Host.Resume (new Host.Routine { owner = this, steps = routine });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
