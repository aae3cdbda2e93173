/*
 * Forwards NGUI touch events for one button to its UI_BaseLogic, which tells buttons apart by
 * sign. When isDragScroll is set, press, drag and scroll are first passed to the nearest enclosing
 * UIScrollView, so the list still scrolls while the button is handled.
 */
using UnityEngine;

public class UI_BaseButton : MonoBehaviour {
	public int sign;
	public bool isPress;
	public int fingerId;
	public bool isDragScroll;
	public UI_BaseLogic logic;

	public void OnClick()
	{
		this.logic.commonTapButton(this);
	}

	public void OnPress(bool pressed)
	{
		// Set before the logic is called, so commonPressButton reads isPress as down or up.
		this.isPress = pressed;
		UIScrollView tmpScroll = this.findScrollView();
		if (tmpScroll != null)
		{
			tmpScroll.Press(pressed);
		}
		this.logic.commonPressButton(this);
	}

	public void OnDrag(Vector2 delta)
	{
		UIScrollView tmpScroll = this.findScrollView();
		if (tmpScroll != null)
		{
			tmpScroll.Drag();
		}
		this.logic.commonDragButton(this);
	}

	public void OnScroll(float delta)
	{
		UIScrollView tmpScroll = this.findScrollView();
		if (tmpScroll != null)
		{
			tmpScroll.Scroll(delta);
		}
		this.logic.commonScrollButton(this, delta);
	}

	public Vector2 getPressPostion()
	{
		// Keeps the finger of the tap so prize animations start where it touched.
		Touch[] tmpTouches = Input.touches;
		// With no touches, the mouse position is returned and fingerId keeps its earlier value.
		if (tmpTouches.Length > 0)
		{
			this.fingerId = tmpTouches[0].fingerId;
			return tmpTouches[0].position;
		}
		return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}

	UIScrollView findScrollView()
	{
		// Only buttons set up with the scroll flag move the scroll view they sit in.
		if (!this.isDragScroll)
		{
			return null;
		}
		Transform tmpParent = this.transform.parent;
		while (tmpParent != null)
		{
			UIScrollView tmpScroll = tmpParent.GetComponent<UIScrollView>();
			if (tmpScroll != null)
			{
				return tmpScroll;
			}
			tmpParent = tmpParent.parent;
		}
		return null;
	}
}
