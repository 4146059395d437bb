// Stand-in for Unity's PlayerPrefs (UnityEngine): strings and ints by key, kept in the file
// StubEngine.PrefsPath (read on first use, written on each change; in memory when null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				string path = StubEngine.PrefsPath;
				if (path != null && File.Exists(path))
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string value = Unescape(parts[2]);
						values[Unescape(parts[1])] = parts[0] == "i" ? (object)int.Parse(value) : value;
					}
				return values;
			}
		}

		static void Write()
		{
			string path = StubEngine.PrefsPath;
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
				lines.Add((kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.ToString()));
			File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		internal static void Forget() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			// The file is written at every change, while Unity keeps changes in memory until Save
			// or quit.
			Write();
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Write();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Write();
		}
		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}
	}
}
