// Stand-in for UnityEngine.GameObject: components, activation (Unity 4 `active`/SetActiveRecursively too), Find and the Unity 4 shortcut properties.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, asset, keep, dying;
		readonly Transform tr;
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			EngineLoop.all.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !asset && !dying && !destroyed && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		internal bool ActiveChain()
		{
			for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive) return false;
			return true;
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) EngineLoop.Reconcile(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in tr.Subtree(true)) t.go.selfActive = state;
			EngineLoop.Reconcile(this);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour) EngineLoop.behaviours.Add((MonoBehaviour)c);
			if (c is Collider) EngineLoop.colliders.Add((Collider)c);
			if (c is Rigidbody) EngineLoop.bodies.Add((Rigidbody)c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = Attach(componentType);
			if (c is MonoBehaviour) EngineLoop.ReconcileOne((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in comps) if (!c.destroyed && c is T) r.Add((T)(object)c);
			return r.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			if (!includeInactive && tr.parentT != null && !tr.parentT.go.ActiveChain()) return r.ToArray();
			foreach (Transform t in tr.Subtree(includeInactive))
				foreach (Component c in t.go.comps) if (!c.destroyed && c is T) r.Add((T)(object)c);
			return r.ToArray();
		}

		/// <summary>
		/// Compares the whole name only and returns the first active match; unlike Unity, a name
		/// containing '/' is not followed as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in EngineLoop.all) if (g.activeInHierarchy && g.name == name) return g;
			return null;
		}

		internal T Need<T>() where T : Component
		{
			T c = GetComponent<T>();
			return c != null ? c : AddComponent<T>();
		}

		/// <summary>
		/// Unlike Unity 4, where these shortcuts give null when the component is missing, this stub
		/// adds the component on first read and returns it, so reading one changes the object.
		/// </summary>
		public AudioSource audio { get { return Need<AudioSource>(); } }
		public Renderer renderer { get { return Need<Renderer>(); } }
		public Animation animation { get { return Need<Animation>(); } }
		public Rigidbody rigidbody { get { return Need<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return Need<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return Need<GUITexture>(); } }
		public GUIText guiText { get { return Need<GUIText>(); } }
		public Collider collider { get { return Need<Collider>(); } }
		public Camera camera { get { return Need<Camera>(); } }

		internal override void DestroyNow()
		{
			if (destroyed || dying) return;
			dying = true;
			EngineLoop.Reconcile(this);
			Kill();
			if (tr.parentT != null) tr.parentT.children.Remove(tr);
			tr.parentT = null;
		}

		void Kill()
		{
			foreach (Component c in comps.ToArray()) c.Remove();
			foreach (Transform t in tr.children.ToArray()) t.go.Kill();
			destroyed = true;
		}
	}
}
