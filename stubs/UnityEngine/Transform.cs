// Stand-in for the Unity engine's Transform: a pose in a hierarchy (scale stays local).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return (object)parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			// The parent's scale is ignored here, while the engine applies it to localPosition.
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = (object)parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = (object)parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if ((object)parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = p;
			if ((object)p != null)
				p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		/// <summary>
		/// This matches direct children by name only, while the engine's Find also takes a path
		/// such as "a/b".
		/// </summary>
		public Transform Find (string n) { return children.FirstOrDefault (c => c.name == n); }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException here, while the engine throws a
		/// UnityException.
		/// </summary>
		public Transform GetChild (int index) { return children[index]; }

		internal Transform FindDeep (string n)
		{
			return name == n ? this : children.Select (c => c.FindDeep (n)).FirstOrDefault (t => (object)t != null);
		}

		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }

		public void Rotate (Vector3 eulers) { Rotate (eulers.x, eulers.y, eulers.z); }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle); }
	}
}
