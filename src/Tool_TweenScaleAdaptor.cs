using UnityEngine;

public class Tool_TweenScaleAdaptor : MonoBehaviour {
	public TweenScale tweenScale;

	public void play(bool isForward)
	{
		// The direction is set before the reset, so a reverse play starts from the end value.
		this.tweenScale.enabled = true;
		this.tweenScale.Play(isForward);
		this.tweenScale.ResetToBeginning();
	}
}
