// Stand-in for the Unity engine's player loop and scene loading (UnityEngine), driven by the host
// and the tests: the scene list, frames, the output, the run settings and destruction of objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StubEngine
	{
		public static Action<string> Output = Console.WriteLine;
		public static bool LogEnabled;
		public static bool QuitRequested;
		public static bool Offline;
		public static string PrefsPath;
		public static string ResourcesOverlay;

		internal const float TimeEpsilon = 1e-4f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static Coroutines.Phase currentPhase = Coroutines.Phase.Normal;
		internal static int cloning;
		static bool settingUp;
		static List<GameObject> createdInSetup = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		static string[] sceneNames = new string[0];
		static Action<string> sceneSetup;
		static int pendingLevel = -1;
		static AsyncOperation pendingOperation;
		static bool anyLevelLoaded;
		static bool quitSent;
		internal static int loadedLevel = -1;

		internal static bool Deferring { get { return settingUp || cloning > 0; } }

		public static void SetSceneList(string[] names, Action<string> setup)
		{
			sceneNames = names;
			sceneSetup = setup;
		}

		public static IEnumerable<GameObject> AllObjects() { return LiveObjects(); }

		// Destroys everything without messages and clears the run; the settings above stay.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			Coroutines.running.Clear();
			Invokes.Clear();
			destroys.Clear();
			createdInSetup.Clear();
			settingUp = false;
			cloning = 0;
			pendingLevel = -1;
			pendingOperation = null;
			anyLevelLoaded = false;
			loadedLevel = -1;
			QuitRequested = false;
			quitSent = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Forget();
		}

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			if (pendingLevel >= 0) LoadNow();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && !mb.started) LifeCycle.Start(mb);
			// Coroutines waiting for the fixed step resume once a frame in this stub, and no
			// FixedUpdate message is sent, while Unity runs the fixed step zero or more times a
			// frame by its fixed time step.
			Coroutines.Resume(Coroutines.Phase.Fixed);
			SendToAll("Update", true);
			Coroutines.Resume(Coroutines.Phase.Normal);
			Invokes.Run();
			SendToAll("LateUpdate", true);
			GUI.BeginFrame();
			// OnGUI is sent once a frame in this stub, while Unity sends it once per GUI event, so
			// several times a frame.
			SendToAll("OnGUI", false);
			Coroutines.Resume(Coroutines.Phase.EndOfFrame);
			RunDestroys();
			if (QuitRequested && !quitSent)
			{
				quitSent = true;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.awoken && !mb.destroyed) LifeCycle.Send(mb, "OnApplicationQuit");
			}
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && !mb.dormant && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void SendToAll(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && (mb.started || !startedOnly)) LifeCycle.Send(mb, message);
		}

		internal static void ReportException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = "";
			if (e.StackTrace != null)
			{
				string first = e.StackTrace.Split('\n')[0].Trim();
				int cut = first.IndexOfAny(new[] { '[', '(' });
				where = " (" + (cut > 0 ? first.Substring(0, cut).Trim() : first) + ")";
			}
			// Unlike Unity's console, which logs the whole stack trace, this stub prints only the
			// exception's type, its message and the method of its first stack frame.
			Output("Exception: " + e.GetType().Name + ": " + e.Message + where);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (settingUp) createdInSetup.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) yield return go;
		}

		// Scenes ---------------------------------------------------------------------------------

		internal static int SceneCount { get { return sceneNames.Length; } }
		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Length ? sceneNames[index] : ""; }
		internal static int SceneIndex(string name) { return Array.IndexOf(sceneNames, name); }

		internal static void RequestLoad(int index, AsyncOperation operation)
		{
			pendingLevel = index;
			pendingOperation = operation;
		}

		static bool Kept(GameObject root)
		{
			if (root.keptOnLoad) return true;
			GameObject owner = root.placeholderOwner;
			return !Object.IsNull(owner) && Kept(owner.transform.root.gameObject);
		}

		static void LoadNow()
		{
			int index = pendingLevel;
			AsyncOperation operation = pendingOperation;
			pendingLevel = -1;
			pendingOperation = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !Kept(go)) DestroyNow(go);
			loadedLevel = index;
			settingUp = true;
			createdInSetup = new List<GameObject>();
			try { if (sceneSetup != null) sceneSetup(sceneNames[index]); }
			catch (Exception e) { ReportException(e); }
			try { SceneReferences.Fill(createdInSetup); }
			finally { settingUp = false; }
			foreach (GameObject go in createdInSetup.ToArray())
				if (!go.destroyed && go.activeInHierarchy) LifeCycle.Activate(go);
			// What Awake destroyed (a second copy of a kept object) is gone before the scene starts.
			RunDestroys();
			if (operation != null) operation.Done();
			if (anyLevelLoaded)
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (Runs(mb)) LifeCycle.Send(mb, "OnLevelWasLoaded", index);
			anyLevelLoaded = true;
		}

		// Destruction ----------------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float time)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void RunDestroys()
		{
			List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time + TimeEpsilon);
			destroys.RemoveAll(d => d.Value <= Time.time + TimeEpsilon);
			foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null) DestroyTree(go);
			else if (component is Transform) Debug.LogError("Destroying the transform component of a GameObject is not allowed.");
			else if (component != null)
			{
				Retire(component);
				component.gameObject.components.Remove(component);
			}
			else obj.destroyed = true;
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyTree(GameObject go)
		{
			go.transform.AttachLocal(null);
			List<GameObject> tree = new List<GameObject>();
			LifeCycle.Collect(go.transform, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) LifeCycle.Disable((MonoBehaviour)c);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray()) Retire(c);
				g.destroyed = true;
			}
		}

		static void Retire(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				LifeCycle.Disable(mb);
				if (mb.awoken) LifeCycle.Send(mb, "OnDestroy");
				Coroutines.Stop(mb, null);
				Invokes.Cancel(mb, null);
			}
			c.destroyed = true;
		}
	}
}
