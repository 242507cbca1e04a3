// Stand-in for the Unity engine (UnityEngine): objects, game objects and components, written
// from the calls of the game's scripts so that they run outside the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return o != null; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && this == null; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)EngineHost.Copy (original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T> (T original, Transform parent) where T : Object
		{
			return (T)EngineHost.Copy (original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)EngineHost.Copy (original, null, true, position, rotation);
		}

		// Destroyed at the end of the frame, or that many seconds later.
		public static void Destroy (Object obj, float t = 0f)
		{
			EngineHost.doomed.Add ((obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		string tagName = "Untagged";
		// As in the engine, a destroyed object's tag can't be read.
		public string tag
		{
			// A destroyed object throws InvalidOperationException here, while the engine throws
			// MissingReferenceException.
			get { if (destroyed) throw new System.InvalidOperationException (name + " has been destroyed"); return tagName; }
			// This accepts any string, while the engine throws when the tag is not defined in its
			// tag list.
			set { tagName = value; }
		}
		public int layer;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, prefab;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this, awake = true };
			components.Add (transform);
			EngineHost.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		// A prefab is kept out of the scene, and so is everything under it.
		public bool activeInHierarchy
		{
			get { return active && ((object)transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !prefab); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				EngineHost.Activated (this, value);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (activeInHierarchy)
				EngineHost.Wake (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// This also searches inactive game objects, while the engine's default matches only
		/// components on active game objects.
		/// </summary>
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; (object)t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default (T);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		// Calls the method of that name on each script of this object.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour c in components.OfType<MonoBehaviour> ().ToList ())
				received |= EngineHost.Call (c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike the engine, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return EngineHost.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		/// <summary>
		/// This adds only a renderer and the stub's plain sphere Collider, while the engine also
		/// adds a MeshFilter and a collider shaped for the primitive, such as a BoxCollider for a
		/// cube.
		/// </summary>
		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			GameObject g = new GameObject (type.ToString ());
			g.AddComponent<MeshRenderer> ();
			g.AddComponent<Collider> ();
			return g;
		}
	}

	public class Component : Object
	{
		internal bool awake, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T> (); }

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage (methodName, options);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage (methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awake && gameObject.activeInHierarchy)
					EngineHost.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs to its first yield at once; the host resumes it.
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return EngineHost.Start (this, routine);
		}

		public void StopCoroutine (string methodName) { EngineHost.Stop (this, methodName); }
		public void StopAllCoroutines () { EngineHost.Stop (this); }

		public void Invoke (string methodName, float time)
		{
			EngineHost.invokes.Add ((this, methodName, Time.time + time));
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal int frame;
		internal float time;
		internal bool stopped;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
