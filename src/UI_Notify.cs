using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Toast for completed achievements and daily tasks; posts arriving while one shows wait their
/// turn. Real time, so it also runs while the game is paused.
/// </summary>
public class UI_Notify : MonoBehaviour {
	public static UI_Notify instance;
	public const float SHOW_TIME = 2f;

	public GameObject notifyParentGo;
	public UILabel notifyLabel;

	private List<string> notifyList = new List<string>();
	private float endTime;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void post(AccomplishmentCvsReader.ACCPLISHMENT_TYPE type)
	{
		this.notifyList.Add("Achievement completed!");
	}

	public void post(DailyTaskCvsReader.Task_TYPE type)
	{
		this.notifyList.Add("Daily task completed!");
	}

	void Update()
	{
		if (Time.realtimeSinceStartup < this.endTime)
		{
			return;
		}
		if (this.notifyList.Count > 0)
		{
			this.notifyLabel.text = this.notifyList[0];
			this.notifyList.RemoveAt(0);
			NGUITools.SetActive(this.notifyParentGo, true);
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.NOTIFY_ACH_DAILY);
			this.endTime = Time.realtimeSinceStartup + SHOW_TIME;
		}
		else if (this.endTime > 0f)
		{
			this.endTime = 0f;
			NGUITools.SetActive(this.notifyParentGo, false);
		}
	}
}
