// Stand-in for the engine's host, the part that plays a level: it runs frames, the gizmo pass
// and level loads over the scene's scripts, clears the scene and makes prefabs. Scripts'
// messages (Awake, Start, Update...) are found by name, private ones too, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<(MonoBehaviour owner, string name, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly List<(Object target, float time)> doomed = new List<(Object, float)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool loading = true;

		// An object kept out of the scene, that Instantiate copies into it.
		public static GameObject Prefab (string name)
		{
			GameObject g = new GameObject (name);
			g.prefab = true;
			return g;
		}

		// One frame: Start for new scripts, Update, coroutines, Invoke timers, the Animators' pose,
		// OnAnimatorIK(0) beside an Animator, LateUpdate, then the destroys that are due. A script's
		// exception is logged and the frame goes on.
		public static void Frame (float seconds = 0.02f)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			for (List<MonoBehaviour> fresh; (fresh = Live ().FindAll (c => !c.started && Runs (c))).Count > 0;)
				foreach (MonoBehaviour c in fresh.Where (c => !c.started && Runs (c))) {
					c.started = true;
					Call (c, "Start");
				}
			Each (Live (), "Update");
			foreach (Coroutine r in routines.ToList ())
				if (!r.stopped && Time.frameCount >= r.frame && Time.time >= r.time)
					Step (r);
			foreach (var i in invokes.ToList ())
				if (Time.time >= i.time) {
					invokes.Remove (i);
					if (i.owner)
						Call (i.owner, i.name);
				}
			foreach (Animator a in objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Animator> ()).Where (a => a && a.enabled))
				a.WritePose ();
			Each (Live ().FindAll (c => c.GetComponent<Animator> ()), "OnAnimatorIK", true, 0);
			Each (Live (), "LateUpdate");
			foreach (var d in doomed.ToList ())
				if (Time.time >= d.time) {
					doomed.Remove (d);
					Remove (d.target);
				}
		}

		public static void DrawGizmos () { Each (Live (), "OnDrawGizmos", false); }

		// Wakes the scene built since it was cleared, then tells every script the level's index.
		public static void LoadLevel (int index)
		{
			loading = false;
			foreach (GameObject g in objects.Where (g => g.activeInHierarchy).ToList ())
				foreach (Component c in g.components.Where (c => !c.awake).ToList ())
					Wake (c);
			Each (Live (), "OnLevelWasLoaded", false, index);
		}

		public static void Clear ()
		{
			foreach (GameObject g in objects)
				g.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			invokes.Clear ();
			doomed.Clear ();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			loading = true;
			PlayerPrefs.DeleteAll ();
			Gizmos.spheres.Clear ();
			InControl.InputManager.ActiveDevice = null;
			InControl.TouchManager.Device.Action4.IsPressed = false;
			InControl.TouchManager.ControlsEnabled = true;
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool Runs (MonoBehaviour c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		static void Each (List<MonoBehaviour> scripts, string name, bool startedOnly = true, params object[] args)
		{
			foreach (MonoBehaviour c in scripts)
				if ((c.started || !startedOnly) && Runs (c))
					Call (c, name, args);
		}

		// Calls the method of that name with no or one parameter. As in the engine, a value that is
		// not of the parameter's type fails the call with an error.
		internal static bool Call (Component c, string name, params object[] args)
		{
			if (!methods.TryGetValue ((c.GetType (), name), out MethodInfo m)) {
				for (Type t = c.GetType (); t != null && m == null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods[(c.GetType (), name)] = m;
			}
			if (m == null)
				return false;
			ParameterInfo[] p = m.GetParameters ();
			object value = args.Length == 0 || p.Length == 0 ? null : args[0];
			if (value != null && !p[0].ParameterType.IsInstanceOfType (value)) {
				Debug.LogError ("Failed to call " + name + " of " + c.GetType ().Name + " with a " + value.GetType ().Name);
				return true;
			}
			try {
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { value }, null);
			} catch (Exception e) {
				Log (e);
			}
			return true;
		}

		static void Log (Exception e) { Debug.LogError (e.GetType ().Name + ": " + e.Message); }

		internal static void Wake (Component c)
		{
			if (loading)
				return;
			c.awake = true;
			Call (c, "Awake");
			if (c is Behaviour b && b.enabled)
				Call (c, "OnEnable");
		}

		// The object's hierarchy came into the scene's play or left it.
		internal static void Activated (GameObject g, bool on)
		{
			foreach (Component c in g.components.ToList ()) {
				if (on && !c.awake)
					Wake (c);
				else if (c.awake && c is Behaviour b && b.enabled)
					Call (c, on ? "OnEnable" : "OnDisable");
				if (!on)
					Stop (c);
			}
			foreach (Transform t in g.transform.children.ToList ())
				if (t.gameObject.active)
					Activated (t.gameObject, on);
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine)
		{
			string type = routine.GetType ().Name;
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = type.Substring (1, Math.Max (type.IndexOf ('>') - 1, 0)) };
			routines.Add (r);
			Step (r);
			return r;
		}

		// A coroutine that throws ends.
		static void Step (Coroutine r)
		{
			bool more = false;
			try {
				more = r.routine.MoveNext ();
			} catch (Exception e) {
				Log (e);
			}
			if (!more) {
				r.stopped = true;
				routines.Remove (r);
				return;
			}
			r.frame = Time.frameCount + 1;
			r.time = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		internal static void Stop (Component owner, string name = null)
		{
			foreach (Coroutine r in routines.Where (r => (object)r.owner == owner && (name == null || r.name == name)))
				r.stopped = true;
			routines.RemoveAll (r => r.stopped);
		}

		static void Remove (Object target)
		{
			if (target.destroyed)
				return;
			if (target is Component c) {
				Gone (c);
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject g = (GameObject)target;
			foreach (Transform child in g.transform.children.ToList ())
				Remove (child.gameObject);
			foreach (Component k in g.components.ToList ())
				Gone (k);
			g.destroyed = true;
			objects.Remove (g);
			g.transform.SetParent (null, false);
		}

		static void Gone (Component c)
		{
			if (c.awake)
				Call (c, "OnDestroy");
			c.destroyed = true;
			Stop (c);
		}

		// Copies the whole hierarchy with its scripts' fields, pointing references into it at
		// the copy's own parts; the copy wakes at once.
		internal static Object Copy (Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree (source, map);
			copy.name += "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields (c, (Component)pair.Value, map);
			if ((object)parent != null)
				copy.transform.SetParent (parent, false);
			else {
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
			}
			if (place) {
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			if (copy.activeInHierarchy)
				Activated (copy, true);
			return map[original];
		}

		static GameObject CopyTree (GameObject g, Dictionary<Object, Object> map)
		{
			GameObject n = new GameObject (g.name) { tag = g.tag, layer = g.layer, active = g.active };
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components.Where (c => !(c is Transform))) {
				Component k = (Component)Activator.CreateInstance (c.GetType (), true);
				k.gameObject = n;
				n.components.Add (k);
				map[c] = k;
			}
			foreach (Transform child in g.transform.children)
				CopyTree (child.gameObject, map).transform.SetParent (n.transform, false);
			return n;
		}

		// The fields that the engine keeps: public or [SerializeField] ones, and all of its own.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof (Object).Assembly || f.IsPublic || f.IsDefined (typeof (SerializeField)))
						f.SetValue (to, Remap (f.GetValue (from), map));
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue (o, out Object m) ? m : o;
			if (value is Array a) {
				Array b = (Array)a.Clone ();
				for (int i = 0; i < b.Length; i++)
					b.SetValue (Remap (b.GetValue (i), map), i);
				return b;
			}
			return value;
		}
	}
}
