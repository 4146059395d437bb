// Stand-in for Unity's script life cycle (UnityEngine): Awake, OnEnable, OnDisable and OnDestroy as
// objects and scripts come and go, the messages found by name on the scripts (any access), and
// SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class LifeCycle
	{
		static readonly Dictionary<ValueTuple<Type, string, int>, MethodInfo> methods = new Dictionary<ValueTuple<Type, string, int>, MethodInfo>();

		// A method of the script by name, of any access, declared on the type or a base type.
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			ValueTuple<Type, string, int> key = ValueTuple.Create(type, name, parameterCount);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// Calls a method; an exception is printed and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e)
			{
				StubEngine.ReportException(e);
				return null;
			}
		}

		internal static object Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
			return m == null ? null : Call(mb, m, args.Length == 0 ? null : args);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.dormant || mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (mb.dormant || !mb.awoken || mb.enableSent || mb.destroyed || !mb.enabled) return;
			mb.enableSent = true;
			Send(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableSent) return;
			mb.enableSent = false;
			Send(mb, "OnDisable");
		}

		internal static void Start(MonoBehaviour mb)
		{
			mb.started = true;
			IEnumerator routine = Send(mb, "Start") as IEnumerator;
			if (routine != null) Coroutines.Start(mb, routine, "Start");
		}

		// Awake then OnEnable of each script of the object, as it becomes active.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !go.activeInHierarchy) continue;
				Awake(mb);
				if (go.activeInHierarchy) Enable(mb);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StubEngine.behaviours.Add(mb);
			if (StubEngine.Deferring || !c.gameObject.activeInHierarchy) return;
			Awake(mb);
			Enable(mb);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || StubEngine.Deferring) return;
			if (mb.enabled && mb.gameObject.activeInHierarchy)
			{
				Awake(mb);
				Enable(mb);
			}
			else Disable(mb);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (StubEngine.Deferring) return;
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach (GameObject g in tree)
			{
				if (nowActive)
				{
					if (g.activeInHierarchy) Activate(g);
					continue;
				}
				if (g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Disable((MonoBehaviour)c);
				Coroutines.StopAllOf(g);
			}
		}

		internal static void Collect(Transform t, List<GameObject> tree)
		{
			tree.Add(t.gameObject);
			foreach (Transform child in t.children.ToArray()) Collect(child, tree);
		}
	}

	// SendMessage: every script of the object with a method of that name (any access) is called.
	internal static class Messages
	{
		internal static void Send(GameObject go, string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = hasValue ? LifeCycle.FindMethod(mb.GetType(), methodName, 1) : null;
				if (m == null) m = LifeCycle.FindMethod(mb.GetType(), methodName, 0);
				if (m == null) continue;
				received = true;
				LifeCycle.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
