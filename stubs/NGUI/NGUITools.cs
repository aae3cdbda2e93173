// Stand-in for NGUI 3 (Tasharen): NGUITools, UICamera (current touch only) and UIEventListener.
using UnityEngine;

public static class NGUITools
{
	// NGUI 3: activating a GameObject whose children are all inactive activates them too, recursively.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i));
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null && go.activeSelf != state) go.SetActive(state);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}


	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	internal static T FindInChildren<T>(Transform t) where T : Component
	{
		for (int i = 0; i < t.childCount; i++)
		{
			T c = t.GetChild(i).GetComponent<T>();
			if (c == null) c = FindInChildren<T>(t.GetChild(i));
			if (c != null) return c;
		}
		return null;
	}

	internal static float deltaTime(bool ignoreTimeScale) { return ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime; }
}

// Touch state for UIScrollView.Drag; the host sets it before delivering messages (EngineLoop.Send(go, "OnDrag", delta) ...).
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
	}

	/// <summary>
	/// Never null in this stub, unlike NGUI, where currentTouch is null outside the handling of a
	/// touch event.
	/// </summary>
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	/// <summary>
	/// Only the click delegate exists in this stub; NGUI's listener also relays press, hover, drag,
	/// select and other events.
	/// </summary>
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}
