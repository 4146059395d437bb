// Stand-in for Unity's Transform (UnityEngine): the object tree (parent, children, lookups by name
// or path) and local and world position, rotation and scale, the world computed from the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(parentTransform, value)) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = ReferenceEquals(value, null) ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x, localScale.x),
					Divide(worldScale.y, parentScale.y, localScale.y), Divide(worldScale.z, parentScale.z, localScale.z));
				// In this stub only the change of activation is passed on, while Unity also sends
				// OnTransformParentChanged to the object's scripts.
				if (wasActive != gameObject.activeInHierarchy) LifeCycle.ActiveChanged(gameObject, !wasActive);
			}
		}

		// Sets the parent without touching the local values (object creation and copies).
		internal void AttachLocal(Transform newParent)
		{
			if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (!ReferenceEquals(newParent, null)) newParent.children.Add(this);
		}

		static float Divide(float a, float b, float fallback) { return b == 0 ? fallback : a / b; }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
		/// Unity throws its own exception saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name, or a path "a/b" walked child by child; inactive ones included.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}
		public Transform FindChild(string name) { return Find(name); }

		Vector3 LocalToParent(Vector3 p) { return localPosition + localRotation * Vector3.Scale(localScale, p); }
		Vector3 ParentToLocal(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Divide(v.x, localScale.x, 0), Divide(v.y, localScale.y, 0), Divide(v.z, localScale.z, 0));
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = LocalToParent(p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			return ParentToLocal(parentTransform == null ? p : parentTransform.InverseTransformPoint(p));
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

	}
}
