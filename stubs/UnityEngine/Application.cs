// Stand-in for UnityEngine.Application: settable platform, Unity 4 level loading handed to the host's levelLoader, Quit recorded in isQuit.
namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11}

	public sealed class Application
	{
		internal static int pendingLevel = -1;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

		public static int loadedLevel { get; internal set; }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static bool isQuit { get; set; }

		/// <summary>Set by the host: builds level `index` after LoadLevel has destroyed the objects not kept by DontDestroyOnLoad.</summary>
		public static System.Action<int> levelLoader;

		public static void Quit() { isQuit = true; }

		/// <summary>Inside a frame the load happens at the end of it (as in Unity 4); outside a frame at once.</summary>
		public static void LoadLevel(int index)
		{
			if (EngineLoop.inFrame) pendingLevel = index;
			else DoLoad(index);
		}

		internal static void DoLoad(int index)
		{
			pendingLevel = -1;
			foreach (GameObject g in EngineLoop.Objects) if (!g.keep) g.DestroyNow();
			loadedLevel = index;
			if (levelLoader != null) levelLoader(index);
		}
	}
}
