// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the part of a GameObject, forwarding lookups and the Unity 4 shortcuts to it.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }

		internal override void DestroyNow()
		{
			// A Transform is skipped silently in this stub; Unity also refuses to destroy one but
			// logs an error.
			if (destroyed || this is Transform) return;
			Remove();
			go.comps.Remove(this);
		}

		internal void Remove()
		{
			MonoBehaviour m = this as MonoBehaviour;
			if (m != null && m.live)
			{
				m.live = false;
				EngineLoop.Call(m, "OnDisable", null);
			}
			if (m != null && m.awoken) EngineLoop.Call(m, "OnDestroy", null);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour && go != null) EngineLoop.ReconcileOne((MonoBehaviour)this);
			}
		}
	}
}
