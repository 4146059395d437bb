// Stand-in for Unity's Object.Instantiate (UnityEngine): a deep copy of an object's tree with its
// components and their serialized fields; references into the original tree point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
	internal static class Cloner
	{
		sealed class ByReference : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null) return original.CloneAsset();

			Dictionary<object, object> map = new Dictionary<object, object>(new ByReference());
			List<GameObject> tree = new List<GameObject>();
			LifeCycle.Collect(source.transform, tree);
			StubEngine.cloning++;
			try
			{
				foreach (GameObject g in tree) CopyObject(g, map);
				foreach (GameObject g in tree)
					for (int i = 1; i < g.components.Count; i++)
						CopyFields(g.components[i], (Component)map[g.components[i]], map);
			}
			finally { StubEngine.cloning--; }

			GameObject copy = (GameObject)map[source];
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if (!StubEngine.Deferring)
			{
				List<GameObject> copies = new List<GameObject>();
				LifeCycle.Collect(copy.transform, copies);
				foreach (GameObject g in copies)
					if (!g.destroyed && g.activeInHierarchy) LifeCycle.Activate(g);
			}
			return (Object)map[original];
		}

		static void CopyObject(GameObject g, Dictionary<object, object> map)
		{
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.layer = g.layer;
			c.SetActive(g.activeSelf);
			Transform from = g.transform, to = c.transform;
			if (!ReferenceEquals(from.parent, null) && map.ContainsKey(from.parent)) to.AttachLocal((Transform)map[from.parent]);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[g] = c;
			map[from] = to;
			for (int i = 1; i < g.components.Count; i++)
			{
				Component src = g.components[i];
				MonoBehaviour mb = src as MonoBehaviour;
				Component dst = c.AddComponentInternal(src.GetType(), mb != null && mb.dormant);
				if (src is Behaviour) ((Behaviour)dst).enabledValue = ((Behaviour)src).enabledValue;
				map[src] = dst;
			}
		}

		// Game scripts copy what Unity serializes; engine and library components copy all fields.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			bool gameScript = SceneReferences.IsGameScript(src.GetType());
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					if (gameScript && !(SceneReferences.IsSerialized(f) && Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Namespace == "UnityEngine") return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object) return value;
			Type t = value.GetType();
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1)
					for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (!t.IsValueType && t.IsSerializable && t.Namespace != "UnityEngine" && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t))
			{
				object copy = FormatterServices.GetUninitializedObject(t);
				// The copy goes into the map before its fields are copied, so a plain serializable
				// object reached through two fields stays one shared object in the clone and a
				// null field stays null, whereas Unity's serializer copies such objects by value
				// for each field, which splits the sharing and fills a null field with a new
				// instance.
				map[value] = copy;
				for (Type b = t; b != null; b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}
}
