// Stand-in for the Unity engine's rendering, animation, sound and camera components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum HumanBodyBones { Hips, Spine, Chest, Neck, Head, LeftUpperArm, RightHand }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here; Unity's constructor makes a texture of that size.
		/// </summary>
		public Texture2D (int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material () { }
		public Material (Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		// Reading it first makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null)
					sharedMaterial = new Material (sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class Animation : Behaviour { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip> ();

		/// <summary>
		/// Records the clip in played instead of playing it; volumeScale is ignored.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale = 1f) { played.Add (clip); }
	}

	public class Camera : Behaviour
	{
		// The camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag ("MainCamera");
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object> ();

		/// <summary>
		/// Unlike Unity, whose hash of a name is the same in every run, this uses
		/// string.GetHashCode, which .NET may vary between runs; ids agree only within one process.
		/// </summary>
		public static int StringToHash (string name) { return name.GetHashCode (); }

		public void SetBool (string name, bool value) { SetBool (StringToHash (name), value); }
		public void SetBool (int id, bool value) { parameters[id] = value; }
		public bool GetBool (string name) { return GetBool (StringToHash (name)); }
		public bool GetBool (int id) { return Get<bool> (id); }
		public void SetTrigger (string name) { SetTrigger (StringToHash (name)); }
		public void SetTrigger (int id) { parameters[id] = true; }
		public void SetInteger (int id, int value) { parameters[id] = value; }
		public int GetInteger (int id) { return Get<int> (id); }
		public void SetFloat (int id, float value) { parameters[id] = value; }
		public float GetFloat (int id) { return Get<float> (id); }

		T Get<T> (int id) { return parameters.TryGetValue (id, out object v) ? (T)v : default (T); }

		// The bone is the descendant named after it.
		public Transform GetBoneTransform (HumanBodyBones humanBoneId) { return transform.FindDeep (humanBoneId.ToString ()); }

		public void SetBoneLocalRotation (HumanBodyBones humanBoneId, Quaternion rotation)
		{
			GetBoneTransform (humanBoneId).localRotation = rotation;
		}

		// With no clips, the animated pose is the one the bones had when the level woke; the host
		// writes it to the bones every frame, before OnAnimatorIK and LateUpdate.
		Dictionary<Transform, Quaternion> pose = new Dictionary<Transform, Quaternion> ();

		void Awake ()
		{
			pose = Enum.GetValues<HumanBodyBones> ().Select (GetBoneTransform).Where (t => t).ToDictionary (t => t, t => t.localRotation);
		}

		internal void WritePose ()
		{
			foreach (var bone in pose)
				bone.Key.localRotation = bone.Value;
		}
	}
}
