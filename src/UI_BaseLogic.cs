using UnityEngine;

public class UI_BaseLogic : MonoBehaviour {
	public SO_Controler controler;

	public virtual void commonTapButton(UI_BaseButton obj)
	{
	}

	public virtual void commonPressButton(UI_BaseButton obj)
	{
	}

	public virtual void commonDragButton(UI_BaseButton obj)
	{
	}

	public virtual void commonScrollButton(UI_BaseButton obj, float delta)
	{
	}

	public void initButton(GameObject go, ref UI_BaseButton btn, int sign, bool isDragScroll)
	{
		// Safe to call on every show: the button on go is reused, only its settings are written.
		btn = go.GetComponent<UI_BaseButton>();
		if (btn == null)
		{
			btn = go.AddComponent<UI_BaseButton>();
		}
		btn.sign = sign;
		btn.logic = this;
		btn.isDragScroll = isDragScroll;
	}
}
