// Stand-in for Unity's Resources and TextAsset (UnityEngine): text assets (.txt, .csv)
// read from StubEngine.ResourcesOverlay, then from the Resources folder beside the build; art and
// sound come back as blank placeholders named after their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] bytes;
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".csv" };
		// As in Unity, loading the same asset twice gives the same object.
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindText(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
			// Untyped, a path with no text asset is a sound: the scripts load their clips this way.
			if (systemTypeInstance == typeof(Object)) systemTypeInstance = typeof(AudioClip);
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance.IsAbstract
				|| typeof(GameObject).IsAssignableFrom(systemTypeInstance) || typeof(Component).IsAssignableFrom(systemTypeInstance))
				return null;
			string key = systemTypeInstance.FullName + ":" + path;
			Object placeholder;
			if (placeholders.TryGetValue(key, out placeholder)) return placeholder;
			placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
			placeholder.name = path;
			placeholders[key] = placeholder;
			return placeholder;
		}

		static string FindText(string path)
		{
			string[] folders = { StubEngine.ResourcesOverlay, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") };
			foreach (string folder in folders)
			{
				if (string.IsNullOrEmpty(folder)) continue;
				foreach (string extension in textExtensions)
				{
					string file = Path.Combine(folder, path + extension);
					if (File.Exists(file)) return file;
				}
			}
			return null;
		}
	}
}
