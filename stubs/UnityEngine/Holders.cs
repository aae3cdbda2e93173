// Stand-ins for Unity's audio, animation, particle, rendering, GUI and lighting types. They only hold the values the
// game writes and do nothing else: no sound plays, no animation or particle runs, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		/// <summary>
		/// isPlaying is a plain settable flag here. Play, Stop and Pause do nothing and never
		/// change it, while in Unity it is read-only and follows playback.
		/// </summary>
		public bool isPlaying { get; set; }
		public void Play() { }
		public void Stop() { }
		public void Pause() { }
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		/// <summary>
		/// Always false, and both Play overloads also return false even with a clip set, whereas
		/// Unity returns true when a clip starts.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public bool Play() { return false; }
		public bool Play(string name) { return false; }
		public void CrossFade(string name) { }

		public void AddClip(AnimationClip c, string name) { }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		// Linear between keys, held flat outside them; 0 when there are none.
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, t));
			return keys[keys.Length - 1].value;
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float emissionRate { get; set; } = 10f;
		public bool loop { get; set; } = true;
		/// <summary>
		/// Always 0, since no particles are ever emitted.
		/// </summary>
		public int particleCount { get { return 0; } }

		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader carrying the given name; Unity returns null when no shader
		/// of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		// Replaced, never changed in place, so copies made by Instantiate (a memberwise clone) stay independent.
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Material() { }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; renderQueue = source.renderQueue;
			props = source.props;
		}
		T Get<T>(string key, T def) { object o; return props.TryGetValue(key, out o) && o is T ? (T)o : def; }
		void Put(string key, object v) { Dictionary<string, object> d = new Dictionary<string, object>(props); d[key] = v; props = d; }
		public void SetFloat(string n, float v) { Put(n, v); }

		public void SetColor(string n, Color v) { Put(n, v); }
		public Color GetColor(string n) { return Get(n, Color.white); }
		public void SetTextureOffset(string n, Vector2 v) { Put(n + "@offset", v); }
		public Vector2 GetTextureOffset(string n) { return Get(n + "@offset", Vector2.zero); }
		public void SetTextureScale(string n, Vector2 v) { Put(n + "@scale", v); }
		public Vector2 GetTextureScale(string n) { return Get(n + "@scale", Vector2.one); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public void Clear() { vertices = new Vector3[0]; colors = new Color[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		Material shared;
		[System.NonSerialized] bool instanced;
		public bool enabled { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapTilingOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		// As in Unity, the first read makes this renderer its own copy of the shared material; never null.
		public Material material
		{
			get
			{
				if (!instanced) { shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material(); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		// A unit box at the object's position scaled by its world scale, unless the host sets one.
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int n) { System.Array.Resize(ref positions, n < 0 ? 0 : n); }
		public void SetPosition(int i, Vector3 p) { if (i >= 0 && i < positions.Length) positions[i] = p; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class GUIElement : Behaviour
	{
		// Unity's rule: the object's viewport position and scale, in pixels, grown by the texture's pixelInset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			Rect inset = this is GUITexture ? ((GUITexture)this).pixelInset : new Rect();
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2f + inset.x, p.y * h - s.y * h / 2f + inset.y, s.x * w + inset.width, s.y * h + inset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset { get; set; }
	}

	public static class GUI
	{
		public static void Label(Rect r, string text) { }
		/// <summary>
		/// Never reports a click, and TextArea hands back the text unchanged.
		/// </summary>
		public static bool Button(Rect r, string text) { return false; }
		public static string TextArea(Rect r, string text) { return text; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
	}

	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject root) { }
	}
}
