using UnityEngine;

/// <summary>
/// "+coins" pop over the HUD when a kill pays out; tweenAlpha sits on the label's object.
/// </summary>
public class UI_Ani_AICoin : MonoBehaviour
{
	public static UI_Ani_AICoin instance;

	public TweenAlpha tweenAlpha;
	public UILabel coinLab;

	void Awake()
	{
		instance = this;
	}

	public void play(int award)
	{
		coinLab.text = "+" + award;
		NGUITools.SetActive(tweenAlpha.gameObject, true);
		tweenAlpha.enabled = true;
		tweenAlpha.ResetToBeginning();
	}
}
