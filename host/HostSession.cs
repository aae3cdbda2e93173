// One run of the game as a player sees it: scene 0 first, then typed commands (tap, press, drag, key, tilt, wait, show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;

namespace Host
{
	public class HostSession
	{
		public const float Frame = 1f / 30f;
		public const int SettleFrames = 15;
		static readonly Vector2 TouchAt = new Vector2(640f, 360f);

		public readonly SceneBuilder Builder;
		public bool Quit { get; private set; }
		readonly HashSet<GameObject> pressed = new HashSet<GameObject>();
		Vector2 touch = TouchAt;
		int errorsSeen;

		/// <summary>A fresh start: a new player, unless prefsFile holds saved PlayerPrefs (it is also where they are saved).</summary>
		public HostSession(string prefsFile = null)
		{
			EngineLoop.Reset();
			Input.Reset();
			ResetStatics();
			UnityEngine.Random.seed = 12345;
			Billing.Store.pending = null;
			UICamera.currentTouch = new UICamera.MouseOrTouch();
			Application.platform = RuntimePlatform.Android;
			PlayerPrefs.filePath = prefsFile;
			Builder = new SceneBuilder();
			Application.levelLoader = Builder.Load;
			Application.LoadLevel(0);
			Frames(1);
		}

		/// <summary>Game statics start as in a new process: defaults, then the static initializers run again.</summary>
		static void ResetStatics()
		{
			foreach (Type t in SceneBuilder.Game.GetTypes())
			{
				if (t.IsEnum || t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = cctor.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				cctor.Invoke(null, null);
			}
		}

		/// <summary>The loaded scene: 0 loading, 1 title and menus, 2 a level.</summary>
		public int Scene { get { return Application.loadedLevel; } }

		public void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Step(Frame); }

		/// <summary>Runs one command line and returns the answer (what happened, or what is on the screen).</summary>
		public string Do(string command)
		{
			string[] a = (command ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) return "";
			string answer;
			try { answer = Run(a[0].ToLowerInvariant(), a); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				answer = "bad command: " + command + " (" + e.Message + ")";
			}
			return answer + Events();
		}

		string Run(string verb, string[] a)
		{
			switch (verb)
			{
				case "show": return Show();
				case "quit": Quit = true; return "bye";
				case "tool": return Tools.Run(this, a);
				case "wait":
					EngineLoop.Run(F(a[1]));
					return "waited " + a[1] + " s";
				case "tilt":
					Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3]));
					Frames(SettleFrames);
					return "tilt " + Input.acceleration;
				case "key":
					KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
					Input.SetKey(k, true);
					Frames(1);
					Input.SetKey(k, false);
					Frames(SettleFrames);
					return "key " + k;
			}
			if (verb != "tap" && verb != "press" && verb != "release" && verb != "drag") return "unknown command: " + verb + " (tap, press, release, drag, key, tilt, wait, show, tool, quit)";
			string name = a[1];
			GameObject go = Find(name);
			if (go == null) return "no active object " + name;
			if (Blocked(go)) return "blocked: taps are not allowed now";
			bool wasDown = pressed.Contains(go);
			if (verb == "press" || verb == "tap" || verb == "drag" && !wasDown) Press(go, true);
			if (verb == "drag")
			{
				Vector2 d = new Vector2(F(a[2]), F(a[3]));
				touch += d;
				UICamera.currentTouch.delta = d;
				Input.SetTouches(new Touch(0, touch, TouchPhase.Moved));
				Input.SetMouse(touch, true);
				Send(go, "OnDrag", d);
				Frames(1);
			}
			if (verb == "release" || verb == "tap" || verb == "drag" && !wasDown)
			{
				Press(go, false);
				if (verb == "tap") Send(go, "OnClick", null);
				Frames(1);
				Input.SetTouches();
			}
			Frames(SettleFrames);
			return verb + " " + name;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// As NGUI's camera does: the touch goes to the object under it; a press holds one finger there until its release (then OnClick).
		void Press(GameObject go, bool down)
		{
			if (down) touch = TouchAt;
			UICamera.currentTouch.delta = Vector2.zero;
			Input.SetTouches(new Touch(0, touch, down ? TouchPhase.Began : TouchPhase.Ended));
			Input.SetMouse(touch, down);
			Send(go, "OnPress", down);
			if (!down) { pressed.Remove(go); return; }
			pressed.Add(go);
			Frames(1);
			Input.SetTouches(new Touch(0, touch, TouchPhase.Stationary));
		}

		static void Send(GameObject go, string message, object arg) { if (go) EngineLoop.Send(go, message, arg); }

		// UI_NotAllowToClick's full-screen collider takes the touch while it is up; a touch on it (the screen) or on a widget drawn
		// above it (a tutorial step raises the button it points at) goes through.
		static bool Blocked(GameObject go)
		{
			Type t = SceneBuilder.T("UI_NotAllowToClick");
			if (t == null) return false;
			foreach (UnityEngine.Object o in Active().SelectMany(g => g.GetComponents<Component>()).Where(c => t.IsInstanceOfType(c)))
			{
				GameObject blocker = t.GetField("notAllowGo").GetValue(o) as GameObject;
				if (blocker != null && blocker.activeInHierarchy && go != blocker && Depth(go) <= Depth(blocker)) return true;
			}
			return false;
		}

		static int Depth(GameObject g) { UIWidget w = g.GetComponent<UIWidget>(); return w == null ? 0 : w.depth; }

		/// <summary>Every active object of the scene, depth first.</summary>
		public static IEnumerable<GameObject> Active()
		{
			Stack<Transform> todo = new Stack<Transform>(EngineLoop.Objects.Where(g => g.activeInHierarchy).Select(g => g.transform).Reverse());
			while (todo.Count > 0)
			{
				Transform t = todo.Pop();
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--)
					if (t.GetChild(i).gameObject.activeSelf) todo.Push(t.GetChild(i));
			}
		}

		static string PathOf(GameObject g)
		{
			string p = g.name;
			for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		/// <summary>The active object called `name`, or whose path ends with `name` (e.g. "UI_Main/backBtn"); buttons first.</summary>
		public GameObject Find(string name)
		{
			List<GameObject> l = Active().Where(g => g.name == name || PathOf(g) == name || PathOf(g).EndsWith("/" + name)).ToList();
			return l.FirstOrDefault(IsButton) ?? l.FirstOrDefault();
		}

		static bool IsButton(GameObject g)
		{
			return g.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
		}

		/// <summary>What is on the screen: the scene, active panels and screens, labels with their text, bars and buttons.</summary>
		public string Show()
		{
			StringBuilder sb = new StringBuilder("scene " + Scene + (Time.timeScale == 0f ? " (paused)" : "") + "\n");
			List<GameObject> all = Active().ToList();
			Dictionary<string, int> count = all.GroupBy(g => g.name).ToDictionary(x => x.Key, x => x.Count());
			foreach (GameObject root in EngineLoop.Objects.Where(g => g.activeInHierarchy))
			{
				StringBuilder part = new StringBuilder();
				Walk(root.transform, 1, part, count);
				if (part.Length > 0) sb.Append(root.name).Append('\n').Append(part);
			}
			return sb.ToString().TrimEnd('\n');
		}

		void Walk(Transform t, int indent, StringBuilder sb, Dictionary<string, int> count)
		{
			GameObject g = t.gameObject;
			string line = null;
			UILabel label = g.GetComponent<UILabel>();
			UIProgressBar bar = g.GetComponent<UIProgressBar>();
			UISprite sprite = g.GetComponent<UISprite>();
			string n = count[g.name] > 1 && t.parent != null ? t.parent.name + "/" + g.name : g.name;
			if (g.GetComponent<UIPanel>() != null) line = "panel " + n;
			else if (label != null) line = "label " + n + ": \"" + label.text + "\"";
			else if (IsButton(g)) line = "button " + n;
			else if (bar != null) line = "bar " + n + ": " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
			else if (sprite != null && (g.name.ToLowerInvariant().Contains("progress") || g.name.ToLowerInvariant().Contains("bar")))
				line = "bar " + n + ": width " + sprite.width;
			if (line != null && t.parent != null) sb.Append(' ', indent * 2).Append(line).Append('\n');
			for (int i = 0; i < t.childCount; i++)
				if (t.GetChild(i).gameObject.activeSelf) Walk(t.GetChild(i), line != null ? indent + 1 : indent, sb, count);
		}

		// Scene loads, quit and script errors since the last command.
		string Events()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string n in Builder.Notes) sb.Append("\n[").Append(n).Append(']');
			Builder.Notes.Clear();
			List<string> errors = new List<string>();
			for (; errorsSeen < EngineLoop.Exceptions.Count; errorsSeen++)
			{
				Exception e = EngineLoop.Exceptions[errorsSeen];
				string[] at = (e.StackTrace ?? "").Split('\n');
				errors.Add(e.GetType().Name + ": " + e.Message + " " + (at.FirstOrDefault(l => l.Contains(".cs:line")) ?? at[0]).Trim());
			}
			foreach (IGrouping<string, string> e in errors.GroupBy(x => x))
				sb.Append("\n[error ").Append(e.Key).Append(e.Count() > 1 ? " (x" + e.Count() + ")]" : "]");
			if (Application.isQuit && !Quit) { Quit = true; sb.Append("\n[the game quit]"); }
			return sb.ToString();
		}
	}
}
