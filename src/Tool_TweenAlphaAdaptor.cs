using UnityEngine;

public class Tool_TweenAlphaAdaptor : MonoBehaviour {
	public TweenAlpha tweenAlpha;

	public void play(bool isForward)
	{
		// The direction is set before the reset, so a reverse play starts from the end value.
		this.tweenAlpha.enabled = true;
		this.tweenAlpha.Play(isForward);
		this.tweenAlpha.ResetToBeginning();
	}
}
