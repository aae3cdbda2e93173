// Plays the part of Unity's scene files: builds scene 0 (loading), 1 (title and menus) and 2 (one level) in code.
// Component classes are looked up by name in the Game assembly; a class not in the build is skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace Host
{
	public partial class SceneBuilder
	{
		public static readonly Assembly Game = Assembly.Load("Game");

		// The objects that outlive scenes: made once, in the first scene.
		static readonly string[] Persistent = { "AudioDebark", "CytarenSdk", "Afford", "ResourceUnloadScenc" };
		static readonly string[] Scene0 = { "UI_Middle" };
		static readonly string[] Scene1 = { "SO_Controler", "JumpToStartUI", "UI_Started", "UI_Main", "UI_OneItem", "UI_Setting", "UI_Shop",
			"UI_Task2", "UI_Upgrade", "UI_Prize", "AccomplishmentUI", "DailyTaskUI", "UI_MonthSign", "UI_Slot", "UI_Border", "BossOfEnemyUI",
			"UI_NotAllowToClick", "UI_Notify", "GetPrizeItemAniUI", "EnvironmentUI", "WarplaneFly", "SO_CameraUI", "SO_Accomplishment",
			"SO_DailyTask", "SO_Audio", "PlaneManager" };
		// Scene 2 holds what SO_Controler names, except the menu screens, plus these.
		static readonly string[] MenuOnly = { "JumpToStartUI", "UI_Started", "UI_Main", "UI_Setting", "UI_Shop", "UI_Task2", "UI_Upgrade", "UI_Prize",
			"AccomplishmentUI", "DailyTaskUI", "UI_MonthSign", "UI_Slot", "UI_Border", "BossOfEnemyUI", "GetPrizeItemAniUI", "EnvironmentUI",
			"WarplaneFly", "SO_CameraUI" };
		static readonly string[] Scene2Extra = { "SO_Audio", "SO_CameraShotFarAndNear", "PlaneManager", "UI_Ani_AICoin", "UI_Ani_AIPower", "UI_Hit",
			"UI_Notify", "UI_NotAllowToClick" };

		// Where the scene puts a reference when its name does not say ("." = on the screen's own object); several = one per array element.
		static readonly Dictionary<string, string[]> Layout = new Dictionary<string, string[]>
		{
			{ "UI_Started.progressSpr", new[] { "backgroundGo" } }, { "UI_Started.liftBtn", new[] { "startParentGo" } },
			{ "UI_OneItem.affordItemUnit", new[] { "." } }, { "UI_OneItem.affordLiftUnit", new[] { "." } }, { "UI_OneItem.addPurchaseUnit", new[] { "." } },
			{ "UI_OneItem.purchaseCloseBtnArr", new[] { "affordItemUnit", "affordLiftUnit" } },
			{ "UI_OneItem.affordCoinUnit", new[] { "affordItemUnit.coinAffordParentObj" } }, { "UI_OneItem.purchaseDiamondUnit", new[] { "affordItemUnit.diamondAffordParentObj" } },
			{ "AffordItemUnit.affordChooseObjArr", new[] { "." } }, { "AffordItemUnit.affordUnChooseObjArr", new[] { "." } }, { "AffordItemUnit.affordChooseBtnArr", new[] { "." } },
			{ "UI_Prize.accomplishmentParentObj", new[] { "prizeParentGo" } }, { "UI_Prize.scrollViewParent", new[] { "prizeParentGo" } },
			{ "EveryDayLoadingUnit.*", new[] { "upUI" } }, { "UI_Shop.warplaneDesParent", new[] { "shopParentGo" } },
			{ "UI_Shop.warplaneParentObj", new[] { "warplaneScrollViewObj" } }, { "UI_Shop.uiCenterOnChild", new[] { "warplaneParentObj" } },
			{ "UI_Shop.warplaneWeaponDesButton", Enumerable.Range(0, 5).Select(i => "warplaneWeaponDesParentArr." + i).ToArray() },
		};
		// Objects the scene holds inactive until the code shows them.
		static readonly HashSet<string> Hidden = new HashSet<string> { "UI_Started.liftParentObj", "UI_Prize.prizeParentGo", "UI_Slot.slotParentGo",
			"UI_Notify.notifyParentGo", "UI_NotAllowToClick.notAllowGo", "UI_NotAllowToClick.loadingCircleGo", "EveryDayLoadingUnit.upUI",
			"DailyTaskUI.dailyTaskParentObj", "UI_MonthSign.monthSignParentObj", "AccomplishmentUI.accomplishmentArray", "UI_Shop.shopParentGo" };

		// Components the scene adds to a referenced object beyond its field type ("Class.field" -> component); On: a component field that sits
		// on the object Layout names instead of a child of its own (left unfilled: its fields would add children there).
		static readonly Dictionary<string, Type> With = new Dictionary<string, Type>
		{
			{ "UI_Shop.warplaneScrollViewObj", typeof(UIScrollView) }, { "WarplaneInfoUnit.backgroundGo", typeof(UICenterOnClick) },
		};
		static readonly Dictionary<string, string> On = new Dictionary<string, string> { { "UI_Shop.uiCenterOnChild", "warplaneParentObj" } };

		// Sizes of arrays the initializer leaves null, and of inspector lists, that the code indexes.
		static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> { { "WarplaneFlyInfoUnit.warplaneGoArr", 6 } };

		readonly Dictionary<Type, Component> kept = new Dictionary<Type, Component>();
		Dictionary<Type, Component> scene = new Dictionary<Type, Component>();
		readonly HashSet<Type> managers = new HashSet<Type>();
		readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		readonly HashSet<string> missing = new HashSet<string>();
		public readonly List<string> Notes = new List<string>();

		public SceneBuilder()
		{
			foreach (string n in Persistent.Concat(Scene0).Concat(Scene1).Concat(Scene2Extra).Concat(Readers().Select(t => t.Name)))
				if (T(n) != null) managers.Add(T(n));
			Type c = T("SO_Controler");
			if (c != null) foreach (FieldInfo f in c.GetFields()) if (f.FieldType.Assembly == Game) managers.Add(f.FieldType);
			Resources.fallback = Prefab;
		}

		public static Type T(string name) { return Game.GetType(name); }

		static IEnumerable<Type> Readers()
		{
			return Game.GetTypes().Where(t => t.Name.EndsWith("CvsReader") && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);
		}

		/// <summary>Application.levelLoader: builds scene `level` after LoadLevel has cleared the old one.</summary>
		public void Load(int level)
		{
			scene = new Dictionary<Type, Component>();
			List<GameObject> roots = new List<GameObject>();
			if (level == 0 && kept.Count == 0)
			{
				foreach (string n in Persistent) Root(n, roots, kept);
				GameObject data = Off(new GameObject("Data"));
				foreach (Type t in Readers()) kept[t] = data.AddComponent(t);
				roots.Add(data);
			}
			string[] names = level == 0 ? Scene0 : level == 1 ? Scene1 : Scene2Names();
			if (level == 2 && (T("SO_Game") == null || T("SO_Controler") == null))
			{
				Notes.Add("scene 2 loaded (empty: SO_Game or SO_Controler is not in the build)");
				return;
			}
			foreach (string n in names) Root(n, roots, scene);
			foreach (Component c in kept.Values.Concat(scene.Values).ToList())
				if (roots.Contains(c.transform.root.gameObject)) Fill(c, 0);
			Custom();
			if (level == 2) Scene2();
			foreach (GameObject g in roots)
			{
				if (kept.Values.Any(k => k.gameObject == g)) UnityEngine.Object.DontDestroyOnLoad(g);
				g.SetActive(true);
			}
			Notes.Add("scene " + level + " loaded");
		}

		string[] Scene2Names()
		{
			Type c = T("SO_Controler");
			List<string> l = new List<string> { "SO_Controler" };
			foreach (FieldInfo f in c.GetFields())
				if (f.FieldType.Assembly == Game && typeof(Component).IsAssignableFrom(f.FieldType) && !MenuOnly.Contains(f.FieldType.Name)) l.Add(f.FieldType.Name);
			return l.Concat(Scene2Extra).Distinct().ToArray();
		}

		void Root(string name, List<GameObject> roots, Dictionary<Type, Component> into)
		{
			Type t = T(name);
			if (t == null) { if (missing.Add(name)) Notes.Add(name + " is not in the build"); return; }
			GameObject g = Off(new GameObject(name));
			into[t] = g.AddComponent(t);
			roots.Add(g);
		}

		static GameObject Off(GameObject g) { g.SetActive(false); return g; }

		Component Existing(Type t) { Component c; return scene.TryGetValue(t, out c) || kept.TryGetValue(t, out c) ? c : null; }

		/// <summary>Fills every unset inspector reference of c (public or [SerializeField], not [HideInInspector], set by no code) with a plain default.
		/// A new child goes under the "parent" field it is named after or else the one declared last before it (see Layout).</summary>
		public void Fill(Component c, int depth) { Fill(c, c.gameObject, depth); }

		void Fill(object c, GameObject host, int depth)
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && !f.IsDefined(typeof(HideInInspector), false) && !CodeSets(f)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
			List<FieldInfo> parents = fields.Where(f => IsParent(f) && !Layout.ContainsKey(Key(f))).ToList();
			foreach (FieldInfo f in parents.Concat(fields.Except(parents)))
			{
				object v = f.GetValue(c);
				object nv = Value(f.FieldType, v, f.Name, HostOf(c, f, fields, host), depth, Key(f));
				if (!ReferenceEquals(nv, v)) f.SetValue(c, nv);
				string[] at;
				if (nv is Array && Layout.TryGetValue(Key(f), out at) && at.Length > 1)
					for (int i = 0; i < at.Length && i < ((Array)nv).Length; i++)
						if (GoOf(((Array)nv).GetValue(i)) != null) GoOf(((Array)nv).GetValue(i)).transform.parent = GoOf(Path(c, at[i])).transform;
			}
			foreach (FieldInfo f in fields.Where(f => Hidden.Contains(Key(f))))
				foreach (object o in f.GetValue(c) is Array ? (IEnumerable)f.GetValue(c) : new[] { f.GetValue(c) })
					if (GoOf(o) != null) GoOf(o).SetActive(false);
		}

		static string Key(FieldInfo f) { return f.DeclaringType.Name + "." + f.Name; }

		static HashSet<string> codeSet;

		// "A field no code sets is an inspector reference": the fields stored (stfld, or passed by ref: ldflda) by any method of the game
		// other than a constructor (field initializers).
		static bool CodeSets(FieldInfo f)
		{
			if (codeSet == null)
			{
				codeSet = new HashSet<string>();
				Dictionary<short, OpCode> ops = typeof(OpCodes).GetFields().Select(x => (OpCode)x.GetValue(null)).ToDictionary(o => o.Value);
				foreach (Type t in Game.GetTypes())
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						byte[] il = m.GetMethodBody() == null ? null : m.GetMethodBody().GetILAsByteArray();
						for (int i = 0; il != null && i < il.Length;)
						{
							OpCode op = ops[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : (short)il[i]];
							i += op.Size;
							if (op == OpCodes.Stfld || op == OpCodes.Ldflda)
								try { FieldInfo x = m.Module.ResolveField(BitConverter.ToInt32(il, i)); codeSet.Add(Key(x)); } catch (ArgumentException) { }
							OperandType k = op.OperandType;
							i += k == OperandType.InlineNone ? 0 : k == OperandType.ShortInlineBrTarget || k == OperandType.ShortInlineI || k == OperandType.ShortInlineVar ? 1
								: k == OperandType.InlineVar ? 2 : k == OperandType.InlineI8 || k == OperandType.InlineR ? 8
								: k == OperandType.InlineSwitch ? 4 + 4 * BitConverter.ToInt32(il, i) : 4;
						}
					}
			}
			return codeSet.Contains(Key(f));
		}

		static bool IsParent(FieldInfo f)
		{
			return (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform)) && f.Name.ToLowerInvariant().Contains("parent") && !Kids.ContainsKey(Key(f));
		}

		GameObject HostOf(object c, FieldInfo f, List<FieldInfo> fields, GameObject host)
		{
			string[] at;
			if ((Layout.TryGetValue(Key(f), out at) || Layout.TryGetValue(f.DeclaringType.Name + ".*", out at) && at[0] != f.Name)) return at[0] == "." ? host : GoOf(Path(c, at[0])) ?? host;
			if (IsParent(f)) return host;
			string n = f.Name.ToLowerInvariant();
			FieldInfo p = fields.Where(IsParent).FirstOrDefault(x => Stem(x).Length >= 3 && n.StartsWith(Stem(x)))
				?? fields.Take(fields.IndexOf(f)).LastOrDefault(IsParent);
			return p == null ? host : GoOf(p.GetValue(c)) ?? host;
		}

		// "field" or "field.field" (a field of the object a field holds), or "field.N" (element N of an array field).
		static object Path(object c, string path)
		{
			foreach (string n in path.Split('.')) c = c is Array ? ((Array)c).GetValue(int.Parse(n)) : c.GetType().GetField(n).GetValue(c);
			return c;
		}

		static string Stem(FieldInfo f) { string n = f.Name.ToLowerInvariant(); return n.Substring(0, n.IndexOf("parent")); }

		static GameObject GoOf(object o)
		{
			return o is GameObject && (GameObject)o ? (GameObject)o : o is Component && (Component)o ? ((Component)o).gameObject : null;
		}

		object Value(Type ft, object v, string name, GameObject host, int depth, string key)
		{
			if (ft == typeof(string)) return v ?? "";
			if (ft == typeof(AnimationCurve)) return v ?? new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			if (ft == typeof(Material)) return (Material)v ? v : new Material();
			if (IsRef(ft))
			{
				UnityEngine.Object o = v as UnityEngine.Object;
				return o || depth > 4 ? v : Make(ft, name, host, depth, key);
			}
			if (ft.IsArray && ft.GetArrayRank() == 1)
			{
				Type et = ft.GetElementType();
				Array a = (Array)v;
				if (a == null)
				{
					int n;
					a = Array.CreateInstance(et, Sizes.TryGetValue(key, out n) ? n : 0);
				}
				if (IsRef(et) || IsData(et) || et == typeof(Material))
					for (int i = 0; i < a.Length; i++)
						a.SetValue(Value(et, a.GetValue(i), name + i, host, depth, key), i);
				return a;
			}
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)(v ?? Activator.CreateInstance(ft));
				Type et = ft.GetGenericArguments()[0];
				int n;
				for (int i = l.Count; Sizes.TryGetValue(key, out n) && i < n; i++) l.Add(Value(et, null, name + i, host, depth, key));
				return l;
			}
			if (IsData(ft) && v == null && depth <= 4)
			{
				object d = Activator.CreateInstance(ft);
				Fill(d, host, depth + 1);
				return d;
			}
			if (IsData(ft) && v != null && depth <= 4) Fill(v, host, depth + 1);
			return v;
		}

		static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		// A [Serializable] class of the project: Unity never leaves such a field null.
		static bool IsData(Type t)
		{
			return t.IsClass && t.Assembly == Game && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		object Make(Type ft, string name, GameObject host, int depth, string key)
		{
			if (ft.Assembly == Game && (managers.Contains(ft) || ft.Name == "UI_BaseLogic")) return Existing(ft);
			if (ft == typeof(Collider)) ft = typeof(BoxCollider);
			if (ft.IsAbstract) return null;
			GameObject g = On.ContainsKey(key) ? host : new GameObject(name);
			if (g != host) g.transform.parent = host.transform;
			Type w;
			if (With.TryGetValue(key, out w)) g.AddComponent(w);
			if (ft == typeof(GameObject)) return g;
			if (ft == typeof(Transform)) return g.transform;
			Component c = g.AddComponent(ft);
			if (g != host) Fill(c, depth + 1);
			return c;
		}

		// Children the code looks up with GetChild: field -> count and component of each child.
		static readonly Dictionary<string, KeyValuePair<int, string>> Kids = new Dictionary<string, KeyValuePair<int, string>>
		{
			{ "UI_Prize.accomplishmentParentObj", new KeyValuePair<int, string>(14, "AccomplishmentUnit") },
			{ "UI_Shop.warplaneParentObj", new KeyValuePair<int, string>(8, "WarplaneInfoUnit") },
		};

		// Per-class additions where the code expects more than the fields: children it looks up, widths.
		void Custom()
		{
			foreach (KeyValuePair<string, KeyValuePair<int, string>> k in Kids)
			{
				string[] cf = k.Key.Split('.');
				Component c;
				if (T(cf[0]) == null || !scene.TryGetValue(T(cf[0]), out c)) continue;
				GameObject parent = GoOf(c.GetType().GetField(cf[1]).GetValue(c));
				for (int i = 0; parent != null && T(k.Value.Value) != null && i < k.Value.Key; i++)
				{
					GameObject g = new GameObject(k.Value.Value + i);
					g.transform.parent = parent.transform;
					Component u = g.AddComponent(T(k.Value.Value));
					Fill(u, 1);
					// an achievement row's type is set in the inspector, one per row
					if (u.GetType().GetField("styleIndex") != null) u.GetType().GetField("styleIndex").SetValue(u, i);
				}
			}
			// The reward hub's tabs sit inside the hub: leaving it hides the open tab.
			Component prize = T("UI_Prize") == null ? null : Existing(T("UI_Prize"));
			foreach (string tab in new[] { "UI_MonthSign.monthSignParentObj", "DailyTaskUI.dailyTaskParentObj", "UI_Slot.slotParentGo" })
			{
				string[] cf = tab.Split('.');
				Component c = prize == null || T(cf[0]) == null ? null : Existing(T(cf[0]));
				if (c != null) GoOf(Path(c, cf[1])).transform.parent = GoOf(Path(prize, "prizeParentGo")).transform;
			}
			Component m = T("UI_Middle") == null ? null : Existing(T("UI_Middle"));
			if (m != null) ((UIWidget)m.GetType().GetField("progressSprite").GetValue(m)).width = 400;
		}

		/// <summary>Resources.fallback: the missing art. A prefab is a blank object with just the components and children the code looks up.</summary>
		UnityEngine.Object Prefab(string path)
		{
			string p = path.ToLowerInvariant();
			if (p.Contains("skybox") || p.EndsWith("big")) return new Material();
			if (p.StartsWith("scene/lightmap/")) return new Texture2D();
			GameObject g;
			if (prefabs.TryGetValue(p, out g) && g) return g;
			g = EngineLoop.MakePrefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
			prefabs[p] = g;
			string unit = p == "ngui/logic/setting" ? "SettingInfoUnit" : p == "ngui/logic/boss" ? "BossOfEnemyUnit"
				: p == "ngui/uiscene/planeflyobj" ? "WarplaneFlyInfoUnit" : null;
			if (unit != null && T(unit) != null) Fill(g.AddComponent(T(unit)), 1);
			if (p.StartsWith("scene/map/") && p.EndsWith("_height")) new GameObject("0").transform.parent = g.transform;
			Scene2Prefab(p, g);
			return g;
		}
	}
}
