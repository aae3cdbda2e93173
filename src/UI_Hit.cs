using UnityEngine;

/// <summary>
/// Hit marker on the crosshair, flashed each time the player's shot hits a unit.
/// </summary>
public class UI_Hit : MonoBehaviour
{
	public static UI_Hit instance;

	public TweenAlpha tweenAlpha;

	void Awake()
	{
		instance = this;
	}

	public void hit()
	{
		NGUITools.SetActive(tweenAlpha.gameObject, true);
		tweenAlpha.enabled = true;
		tweenAlpha.ResetToBeginning();
	}
}
