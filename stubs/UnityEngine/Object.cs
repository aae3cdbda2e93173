// Stand-in for UnityEngine.Object: name, destroyed objects comparing equal to null, Instantiate (deep copy), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objName = "";

		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : objName; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else objName = value; }
		}


		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = !Alive(a), bn = !Alive(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		internal virtual void DestroyNow() { destroyed = true; }

		public static void Destroy(Object obj) { if (obj) EngineLoop.toDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject;
			if (obj is Component) g = ((Component)obj).go;
			if (g != null) g.transform.root.go.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in EngineLoop.all)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}


		public static Object Instantiate(Object original)
		{
			GameObject g = original as GameObject;
			Component comp = original as Component;
			if (comp != null) g = comp.go;
			if (g == null)
			{
				// This is a shallow field copy, so reference-type fields such as arrays are shared
				// with the original, whereas Unity's Instantiate duplicates the object's
				// serialized data.
				Object o = (Object)original.MemberwiseClone();
				o.id = ++lastId;
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(g, null, map);
			copy.name = g.name + "(Clone)";
			Transform t = copy.transform;
			t.localPosition = g.transform.position;
			t.localRotation = g.transform.rotation;
			t.localScale = g.transform.lossyScale;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			EngineLoop.Reconcile(copy);
			return comp != null ? map[comp] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject d = new GameObject(src.name);
			d.selfActive = src.selfActive;
			d.layer = src.layer;
			d.isStatic = src.isStatic;
			map[src] = d;
			map[src.transform] = d.transform;
			d.transform.localPosition = src.transform.localPosition;
			d.transform.localRotation = src.transform.localRotation;
			d.transform.localScale = src.transform.localScale;
			if (parent != null)
			{
				d.transform.parentT = parent;
				parent.children.Add(d.transform);
			}
			foreach (Component c in src.comps.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n = d.Attach(c.GetType());
				if (c is Behaviour) ((Behaviour)n).on = ((Behaviour)c).on;
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children.ToArray())
				CopyTree(ch.go, d.transform, map);
			return d;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, engine)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
		}

		static bool Serialized(FieldInfo f, bool engine)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (engine) return !typeof(Delegate).IsAssignableFrom(f.FieldType);
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerialType(f.FieldType, true);
		}

		static bool SerialType(Type t, bool outer)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return outer && t.GetArrayRank() == 1 && SerialType(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return outer && SerialType(t.GetGenericArguments()[0], false);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.Namespace == "UnityEngine" || Custom(t);
		}

		static bool Custom(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
				&& !(t.Namespace ?? "").StartsWith("System") && t.Namespace != "UnityEngine";
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Type et = t.GetElementType();
				if (et.IsValueType || et == typeof(string)) return a.Clone();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(CopyValue(x, map, depth + 1));
				return n;
			}
			if (!Custom(t) || depth > 7) return v;
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, false)) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}
