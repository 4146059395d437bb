// Stand-in for the references a Unity scene file would hold (UnityEngine): after a scene's setup,
// each still-empty serialized reference of a game script gets a blank placeholder object named
// "Script.field", or the scene's only instance when the field's type is a game script. Fields of
// library base classes and [HideInInspector] fields are left alone (no designer set them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SceneReferences
	{
		// A game script: a MonoBehaviour from outside the stand-ins (the game's assembly, a test's).
		internal static bool IsGameScript(Type t)
		{
			return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Object).Assembly;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		sealed class Filler
		{
			readonly Queue<MonoBehaviour> work = new Queue<MonoBehaviour>();
			readonly HashSet<MonoBehaviour> placeholderScripts = new HashSet<MonoBehaviour>();
			readonly Dictionary<string, Object> shared = new Dictionary<string, Object>();
			readonly List<MonoBehaviour> instances;

			public Filler(List<GameObject> created)
			{
				instances = new List<MonoBehaviour>(StubEngine.behaviours);
				foreach (GameObject go in created)
					foreach (Component c in go.components)
						if (IsGameScript(c.GetType())) work.Enqueue((MonoBehaviour)c);
			}

			public void Run()
			{
				while (work.Count > 0)
				{
					MonoBehaviour script = work.Dequeue();
					for (Type t = script.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
							try { FillField(script, f); }
							catch (Exception e) { StubEngine.ReportException(e); }
						}
				}
			}

			void FillField(MonoBehaviour script, FieldInfo f)
			{
				Type type = f.FieldType;
				if (type.IsArray && type.GetArrayRank() == 1 && Fillable(type.GetElementType()))
				{
					Array array = (Array)f.GetValue(script);
					// A null array, or a null list below, stays null in this stub, while Unity's
					// serializer gives a serialized array or list field an empty one when it loads
					// the scene.
					if (array == null) return;
					for (int i = 0; i < array.Length; i++)
						if (Object.IsNull((Object)array.GetValue(i))) array.SetValue(Make(script, f, type.GetElementType(), "[" + i + "]"), i);
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Fillable(type.GetGenericArguments()[0]))
				{
					IList list = (IList)f.GetValue(script);
					if (list == null) return;
					for (int i = 0; i < list.Count; i++)
						if (Object.IsNull((Object)list[i])) list[i] = Make(script, f, type.GetGenericArguments()[0], "[" + i + "]");
				}
				else if (Fillable(type) && Object.IsNull((Object)f.GetValue(script)))
					f.SetValue(script, Make(script, f, type, ""));
			}

			static bool Fillable(Type t)
			{
				return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Object) && t != typeof(Component)
					&& t != typeof(Behaviour) && t != typeof(MonoBehaviour);
			}

			Object Make(MonoBehaviour script, FieldInfo f, Type type, string index)
			{
				if (IsGameScript(type))
				{
					MonoBehaviour only = null;
					int count = 0;
					foreach (MonoBehaviour mb in instances)
						if (!mb.destroyed && !mb.dormant && type.IsInstanceOfType(mb)) { only = mb; count++; }
					if (count == 1) return only;
				}
				string name = script.GetType().Name + "." + f.Name + index;
				bool sharedByKey = placeholderScripts.Contains(script);
				string key = name + "|" + type.FullName;
				Object made;
				if (sharedByKey && shared.TryGetValue(key, out made)) return made;
				if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type))
				{
					GameObject go = new GameObject(name);
					go.placeholderOwner = script.gameObject;
					if (type == typeof(GameObject)) made = go;
					else if (type == typeof(Transform)) made = go.transform;
					else
					{
						bool game = IsGameScript(type);
						Component c = go.AddComponentInternal(type, game);
						if (game)
						{
							((MonoBehaviour)c).enabledValue = false;
							placeholderScripts.Add((MonoBehaviour)c);
							work.Enqueue((MonoBehaviour)c);
						}
						made = c;
					}
				}
				else
				{
					made = (Object)Activator.CreateInstance(type, true);
					made.name = name;
				}
				if (sharedByKey) shared[key] = made;
				return made;
			}
		}

		internal static void Fill(List<GameObject> created)
		{
			new Filler(created).Run();
		}
	}
}
