// The level-design tools and the debug helpers, as the editor ran them. `tool bounds|height ...` replaces the scene with the markers the
// tool reads and runs frames until it has written its files under GlobalDefineData.BOUNDS_STORAGE_PATH, taken from the folder after `to`
// (else the current one); `tool add NAME` puts a helper in the scene with its references wired; `tool gui NAME` runs NAME's OnGUI once.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Tools
	{
		/// <summary>a: the words of the command line, a[0] = "tool".</summary>
		public static string Run(HostSession s, string[] a)
		{
			string dir = ".";
			int to = Array.IndexOf(a, "to");
			if (to > 0) { dir = a[to + 1]; a = a.Take(to).ToArray(); }
			bool complex = a.Last() == "complex";
			float[] n = a.Skip(3).Where(w => w != "complex").Select(F).ToArray();
			switch (a.Length > 2 ? a[1] : "")
			{
				case "bounds":
					// The complex tool's files are named by the map number: a bad one is refused before the scene is replaced.
					if (complex) GunshipGameData.mapIndex = int.Parse(a[2], CultureInfo.InvariantCulture);
					return Write(dir, () => Bounds(a[2], n.Length > 0 ? n[0] : 100f, complex));
				case "height": return Write(dir, () => Height(a[2], n.Length > 0 ? n[0] : 40f, n.Length > 1 ? n[1] : 1f, n.Length > 2 ? n[2] : 0f));
				case "add": return Add(s, a[2]);
				case "gui":
					GameObject g = s.Find(a[2]);
					if (g == null) return "no active object " + a[2];
					EngineLoop.Send(g, "OnGUI");
					GUIText text = g.GetComponent<GUIText>();
					return "gui " + a[2] + (text != null ? ": \"" + text.text + "\"" : "");
			}
			return "usage: tool bounds MAP [HALF=100] [complex] [to DIR] | tool height MAP [SIZE=40] [SCALE=1] [HILL=0] [to DIR] | tool add NAME | tool gui NAME";
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static string Add(HostSession s, string name)
		{
			Type t = SceneBuilder.T(name);
			if (t == null || !typeof(MonoBehaviour).IsAssignableFrom(t)) return "no script " + name;
			GameObject g = new GameObject(name);
			g.SetActive(false);
			s.Builder.Fill(g.AddComponent(t), 0);
			g.SetActive(true);
			s.Frames(HostSession.SettleFrames);
			return "added " + name;
		}

		// The files go to DIR/BOUNDS_STORAGE_PATH, never to the shipped Resources/Scene/Map.
		static string Write(string dir, Func<string[]> tool)
		{
			string keep = GlobalDefineData.BOUNDS_STORAGE_PATH;
			string path = Path.GetFullPath(Path.Combine(dir, keep));
			if (Path.TrimEndingDirectorySeparator(path) == Path.GetFullPath(Path.Combine(Resources.root ?? ".", "Resources", "Scene", "Map")))
				return "refused: " + path + " holds the shipped maps";
			Directory.CreateDirectory(path);
			GlobalDefineData.BOUNDS_STORAGE_PATH = path;
			try
			{
				foreach (GameObject g in EngineLoop.Objects) UnityEngine.Object.DestroyImmediate(g);
				string[] files = tool().Select(f => path + f).ToArray();
				foreach (string f in files) File.Delete(f);
				int errors = EngineLoop.Exceptions.Count;
				for (int i = 0; i < 1000000 && !files.All(File.Exists) && EngineLoop.Exceptions.Count == errors; i++) EngineLoop.Step(HostSession.Frame);
				return "tool scene: " + string.Join(", ", files.Select(f => File.Exists(f) ? "wrote " + f + " " + Head(File.ReadAllText(f)) : "no " + f));
			}
			finally { GlobalDefineData.BOUNDS_STORAGE_PATH = keep; }
		}

		static string Head(string text) { return "\"" + (text.Length > 40 ? text.Substring(0, 40) + "..." : text) + "\""; }

		static GameObject Make(string name, GameObject parent, Vector3 pos, Vector3 euler, Vector3 scale)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.parent = parent.transform;
			g.transform.position = pos;
			g.transform.rotation = Quaternion.Euler(euler);
			g.transform.localScale = scale;
			return g;
		}

		// Map root MAP > "bounds" (BorderTool): six out walls at +-half (a wall's local x is its normal), a center, an in box of half/5 at
		// (half/2, 0, half/2). Complex: the walls go in a group "complex0" with a point inside it, plus a start; mapIndex names the files.
		static string[] Bounds(string map, float half, bool complex)
		{
			GameObject b = Make("bounds", new GameObject(map), Vector3.zero, Vector3.zero, Vector3.one);
			Make("center", b, Vector3.zero, Vector3.zero, Vector3.one);
			GameObject walls = b;
			if (complex)
			{
				Make("start", b, new Vector3(0, 0, -half / 2), Vector3.zero, Vector3.one);
				walls = Make("complex0", b, Vector3.zero, Vector3.zero, Vector3.one);
				Make("compareCenter", walls, Vector3.one, Vector3.zero, Vector3.one);
			}
			Make("out_height_0", walls, new Vector3(0, half, 0), new Vector3(0, 0, 90), Vector3.one);
			Make("out_height_1", walls, new Vector3(0, -half, 0), new Vector3(0, 0, 90), Vector3.one);
			Make("out_width_0", walls, new Vector3(0, 0, half), new Vector3(0, 90, 0), Vector3.one);
			Make("out_width_1", walls, new Vector3(0, 0, -half), new Vector3(0, 90, 0), Vector3.one);
			Make("out_length_0", walls, new Vector3(half, 0, 0), Vector3.zero, Vector3.one);
			Make("out_length_1", walls, new Vector3(-half, 0, 0), Vector3.zero, Vector3.one);
			Make("in_box", b, new Vector3(half / 2, 0, half / 2), Vector3.zero, Vector3.one * (half / 5));
			BorderTool tool = b.AddComponent<BorderTool>();
			if (!complex) tool.boundsToolSimple = b.AddComponent<BorderToolEasy>();
			else
			{
				tool.boundsToolComplex = b.AddComponent<BorderToolDifficult>();
				tool.boundsToolComplex.height = tool.boundsToolComplex.length = tool.boundsToolComplex.width = ((int)(2 * half / 10) + 6) * 10;
			}
			return new[] { map + "_config.txt", map + "_bounds.txt" };
		}

		// Ground "dixing" with its top at y 0 under tile "0" of MAP > "MAP_height" (SO_RayTool, size x size), and a box "dixing_hill"
		// of height hill over the tile's (+x, +z) quarter.
		static string[] Height(string map, float size, float scale, float hill)
		{
			Make("dixing", null, new Vector3(0, -0.5f, 0), Vector3.zero, new Vector3(size * 2, 1, size * 2)).AddComponent<BoxCollider>();
			if (hill > 0) Make("dixing_hill", null, new Vector3(size / 4, hill / 2, size / 4), Vector3.zero, new Vector3(size / 2, hill, size / 2)).AddComponent<BoxCollider>();
			GameObject tile = Make("0", Make(map + "_height", new GameObject(map), Vector3.zero, Vector3.zero, Vector3.one), Vector3.zero, Vector3.zero, Vector3.one);
			SO_RayTool ray = tile.AddComponent<SO_RayTool>();
			ray.center = tile;
			ray.width = ray.length = size;
			ray.scale = scale;
			return new[] { map + "_0_height.txt" };
		}
	}
}
