// Stand-in for NGUI 3 (Tasharen) lists and sliders: UIScrollView, UIGrid, UICenterOnChild, UICenterOnClick, SpringPanel,
// UIProgressBar, UISlider. Positions are local UI units; no clipping, no momentum.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical}

	public Movement movement = Movement.Horizontal;

	// Release re-centres through a UICenterOnChild below the view, if there is one.
	public void Press(bool pressed)
	{
		if (pressed) return;
		UICenterOnChild center = NGUITools.FindInChildren<UICenterOnChild>(transform);
		if (center != null && center.enabled) center.Recenter();
	}

	// Moves by UICamera.currentTouch.delta (set by the host), in local units.
	public void Drag()
	{
		if (UICamera.currentTouch != null) MoveRelative(UICamera.currentTouch.delta);
	}

	public void Scroll(float delta) { }

	public void MoveRelative(Vector3 relative)
	{
		if (movement == Movement.Horizontal) relative.y = 0f;
		else if (movement == Movement.Vertical) relative.x = 0f;
		relative.z = 0f;
		transform.localPosition = transform.localPosition + relative;
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	// Lays the (active) children out in sibling order, cellWidth apart along x and cellHeight down along -y.
	public void Reposition()
	{
		int i = 0, line = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform t = transform.GetChild(c);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * i, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * i, z);
			if (++i >= maxPerLine && maxPerLine > 0) { i = 0; line++; }
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	Transform Panel()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null) return sv.transform;
		UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
		return p != null ? p.transform : null;
	}

	// Offset of target from the view's centre (the origin of the view's parent), along the view's movement axes (unscaled view).
	Vector3 Offset(Transform panel, Transform target)
	{
		Vector3 offset = panel.localPosition + panel.InverseTransformPoint(target.position);
		UIScrollView sv = panel.GetComponent<UIScrollView>();
		if (sv != null && sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		if (sv != null && sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		return offset;
	}

	// Centres the active child nearest to the view's centre.
	public void Recenter()
	{
		Transform panel = Panel();
		if (panel == null) return;
		Transform best = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float d = Offset(panel, t).sqrMagnitude;
			if (d < min) { min = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	// Springs the view so that target sits at its centre; onFinished runs when the spring arrives.
	public void CenterOn(Transform target)
	{
		Transform panel = Panel();
		if (panel == null || target == null) return;
		SpringPanel.Begin(panel.gameObject, panel.localPosition - Offset(panel, target), springStrength).onFinished = onFinished;
	}
}

public class UICenterOnClick : MonoBehaviour
{
	public void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 p = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * NGUITools.deltaTime(true)));
		bool done = (p - target).magnitude < 0.01f;
		transform.localPosition = done ? target : p;
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
	// Drag moves the value by delta.x over the width of a UIWidget on this GameObject (100 if none); release ends the drag.
	void OnDrag(Vector2 delta)
	{
		UIWidget w = GetComponent<UIWidget>();
		value += delta.x / (w != null && w.width > 0 ? w.width : 100f);
	}

	void OnPress(bool pressed)
	{
		if (!pressed && onDragFinished != null) onDragFinished();
	}
}
