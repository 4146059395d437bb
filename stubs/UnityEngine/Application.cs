// Stand-in for Unity's Application (UnityEngine): the phone platform (Android), the network state,
// the host's scene list (LoadLevel, LoadLevelAsync, loadedLevel), Quit and OpenURL.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		internal void Done() { isDone = true; }
	}

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, whatever the host; Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;
		public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }

		public static NetworkReachability internetReachability
		{
			get { return StubEngine.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static int loadedLevel { get { return StubEngine.loadedLevel; } }
		public static string loadedLevelName { get { return StubEngine.SceneName(StubEngine.loadedLevel); } }

		// The scene loads at the start of the next frame.
		public static void LoadLevel(int index) { Request(index, null); }
		public static void LoadLevel(string name) { Request(IndexOf(name), null); }
		public static AsyncOperation LoadLevelAsync(int index) { return Request(index, new AsyncOperation()); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Request(IndexOf(levelName), new AsyncOperation()); }

		static int IndexOf(string name)
		{
			int index = StubEngine.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		static AsyncOperation Request(int index, AsyncOperation operation)
		{
			if (index < 0 || index >= StubEngine.SceneCount)
			{
				if (index >= StubEngine.SceneCount) Debug.LogError("Level " + index + " couldn't be loaded: it is not in the scene list.");
				return operation;
			}
			StubEngine.RequestLoad(index, operation);
			return operation;
		}

		public static void Quit() { StubEngine.QuitRequested = true; }
		/// <summary>
		/// Only prints a line, where Unity opens the URL in a browser.
		/// </summary>
		public static void OpenURL(string url) { StubEngine.Output("OpenURL: " + url); }
		/// <summary>
		/// Writes no image file, unlike Unity, which saves a PNG.
		/// </summary>
		public static void CaptureScreenshot(string filename) { StubEngine.Output("CaptureScreenshot: " + filename); }
	}
}
