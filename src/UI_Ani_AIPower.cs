using UnityEngine;

/// <summary>
/// Power orb flying from the crosshair to the super-weapon bar after a kill. The power of kills made
/// during a flight is added up and handed to the bar when the orb arrives.
/// </summary>
public class UI_Ani_AIPower : MonoBehaviour
{
	public static UI_Ani_AIPower instance;

	public GameObject powerGo;
	public TweenPosition tweenPosition;

	private bool isFly;
	private float arriveTime;
	private float addPercent;

	void Awake()
	{
		instance = this;
	}

	public void start(float percent)
	{
		addPercent += percent;
		isFly = true;
		arriveTime = Time.time + tweenPosition.duration;
		NGUITools.SetActive(powerGo, true);
		tweenPosition.enabled = true;
		tweenPosition.ResetToBeginning();
	}

	void Update()
	{
		if (isFly && Time.time >= arriveTime)
		{
			isFly = false;
			NGUITools.SetActive(powerGo, false);
			SO_CameraShotFarAndNear.instance.supplyPercent(addPercent);
			addPercent = 0f;
		}
	}
}
