// Stand-in for NGUI 3 (Tasharen) widgets: state only (text, sprite name, size, colour/alpha, depth, fill); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{

	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public enum Effect { None}

	public Effect effectStyle = Effect.None;
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;


	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public void Refresh() { }

	public void RebuildAllDrawCalls() { }
}

public class UISpriteData
{
	public string name;
	public int width = 100;
	public int height = 100;
}

public class UIAtlas : MonoBehaviour
{
	/// <summary>
	/// Any name gives a fresh 100 by 100 entry in this stub, while NGUI's atlas returns null for a
	/// sprite it does not hold.
	/// </summary>
	public UISpriteData GetSprite(string name) { return new UISpriteData { name = name }; }
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
	public bool runOnlyOnce = true;
}

public class UIStretch : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}
