// Stand-in for Unity's GameObject (UnityEngine): name, tag, layer, active state, its components
// and the messages sent to them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal GameObject placeholderOwner;
		bool activeSelfValue = true;

		/// <summary>
		/// Any string can be set as the tag here, whereas in Unity, setting a tag that is not
		/// defined in the project's tag list throws.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, whereas Unity accepts only layers 0 to 31 and logs an
		/// error for any other value.
		/// </summary>
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform), false);
			StubEngine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) LifeCycle.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponentInternal(typeof(T), false); }

		internal Component AddComponentInternal(Type type, bool dormant)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) mb.dormant = dormant;
			components.Add(c);
			LifeCycle.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			CollectInChildren(transform, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (c is T && !c.destroyed) found.Add((T)c);
			for (int i = 0; i < t.childCount; i++) CollectInChildren(t.GetChild(i), includeInactive, found);
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
