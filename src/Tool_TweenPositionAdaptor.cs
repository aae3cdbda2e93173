using UnityEngine;

public class Tool_TweenPositionAdaptor : MonoBehaviour {
	public TweenPosition tweenPosition;

	public void play(bool isForward)
	{
		// The direction is set before the reset, so a reverse play starts from the end value.
		this.tweenPosition.enabled = true;
		this.tweenPosition.Play(isForward);
		this.tweenPosition.ResetToBeginning();
	}
}
