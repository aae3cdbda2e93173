// Stand-in for Unity's Screen, PlayerPrefs, Resources, TextAsset, Debug, SystemInfo, LayerMask and AsyncOperation.
// PlayerPrefs live in memory, or in a file when the host sets PlayerPrefs.filePath. Resources.Load reads text files
// under <root>/Resources/ and asks the host's fallback for anything else (prefabs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; } = 1280;
		public static int height { get; } = 720;
	}

	public static class PlayerPrefs
	{
		// key -> [type, value]; type is "i", "f" or "s".
		static Dictionary<string, string[]> prefs = new Dictionary<string, string[]>();
		static string path;

		public static string filePath
		{
			get { return path; }
			set
			{
				path = value;
				prefs = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) : new Dictionary<string, string[]>();
			}
		}

		static string Get(string key, string type)
		{
			string[] e;
			return prefs.TryGetValue(key, out e) && e[0] == type ? e[1] : null;
		}
		static void Set(string key, string type, string v) { prefs[key] = new[] { type, v }; Save(); }

		public static int GetInt(string key, int def = 0) { string v = Get(key, "i"); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : def; }
		public static float GetFloat(string key, float def = 0f) { string v = Get(key, "f"); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : def; }
		public static string GetString(string key, string def = "") { return Get(key, "s") ?? def; }
		public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }

		public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(prefs)); }
	}

	public class TextAsset : Object
	{
		public string text { get; set; }
		public override string ToString() { return text; }
	}

	public class AsyncOperation
	{

	}

	public static class Resources
	{
		static readonly string[] extensions = { ".txt", ".csv", ".bytes", ".json", ".xml" };
		static string rootDir;

		// Host hook for everything that is not a text file (prefabs, materials, textures).
		public static Func<string, Object> fallback;

		// Folder holding Resources/ and src/; found by walking up from the current and the base directory.
		public static string root
		{
			get { return rootDir ?? (rootDir = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory)); }
			set { rootDir = value; }
		}

		static string FindRoot(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && Directory.Exists(Path.Combine(d.FullName, "src"))) return d.FullName;
			return null;
		}

		public static Object Load(string name)
		{
			if (root != null)
				foreach (string ext in extensions)
				{
					string file = Path.Combine(root, "Resources", name + ext);
					if (File.Exists(file))
					{
						byte[] data = File.ReadAllBytes(file);
						string n = Path.GetFileName(name);
						return new TextAsset { name = n, text = new StreamReader(new MemoryStream(data), true).ReadToEnd() };
					}
				}
			return fallback != null ? fallback(name) : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Debug
	{
		static void Write(string level, object message)
		{
			string s = level + (message == null ? "Null" : message.ToString());
			Console.Error.WriteLine(s);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
		public static int graphicsMemorySize { get { return 512; } }
	}

	public struct LayerMask
	{
		// Layer numbers inferred from the masks in the code (engine-api.md §7); unknown names give 0.
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Enemy", 8 }, { "Friendly", 9 }, { "Plane", 16 } };

		public static int NameToLayer(string name)
		{
			int l;
			return name != null && layers.TryGetValue(name, out l) ? l : 0;
		}
	}
}
