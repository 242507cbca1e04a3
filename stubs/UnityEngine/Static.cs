// Stand-in for the Unity engine's static services: time, preferences, logging, gizmos,
// application calls and the inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// These are plain fields here, while the engine's deltaTime, time and frameCount are
	/// read-only.
	/// </summary>
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
		public static int frameCount;
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		/// <summary>
		/// This draws nothing, while the engine draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		/// <summary>
		/// This only logs the URL, while the engine opens it.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static readonly List<(Vector3 center, float radius, Color color)> spheres = new List<(Vector3, float, Color)> ();

		public static void DrawSphere (Vector3 center, float radius) { spheres.Add ((center, radius, color)); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class TextArea : Attribute
	{
		public TextArea (int minLines, int maxLines) { }
	}

	public class Header : Attribute
	{
		public Header (string header) { }
	}
}
