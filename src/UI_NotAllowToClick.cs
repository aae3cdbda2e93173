using UnityEngine;

/// <summary>
/// Full-screen top-most collider that swallows taps. Times are real time, because the tutorial
/// blocks with timeScale 0.
/// </summary>
public class UI_NotAllowToClick : MonoBehaviour {
	public static UI_NotAllowToClick instance;
	public const float LOADING_CIRCLE_TIME = 1.5f;

	public GameObject notAllowGo;
	public GameObject loadingCircleGo;

	private float endTime;
	private bool isNoTime;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void startNotAllow(float time)
	{
		this.endTime = Time.realtimeSinceStartup + time;
		NGUITools.SetActive(this.notAllowGo, true);
	}

	/// <summary>
	/// Lengthens a running block instead of restarting it.
	/// </summary>
	public void addNotAllow(float time)
	{
		this.startNotAllow(Mathf.Max(this.endTime - Time.realtimeSinceStartup, 0f) + time);
	}

	public void startNotAllowWithNoTime()
	{
		this.isNoTime = true;
		NGUITools.SetActive(this.notAllowGo, true);
	}

	/// <summary>
	/// Nobody stops the spinner, so it ends by itself like a timed block.
	/// </summary>
	public void startLoadingCircle()
	{
		this.startNotAllow(LOADING_CIRCLE_TIME);
		NGUITools.SetActive(this.loadingCircleGo, true);
	}

	public void cancel()
	{
		this.isNoTime = false;
		this.endTime = 0f;
		NGUITools.SetActive(this.notAllowGo, false);
		NGUITools.SetActive(this.loadingCircleGo, false);
	}

	void Update()
	{
		if (!this.isNoTime && this.endTime > 0f && Time.realtimeSinceStartup >= this.endTime)
		{
			this.cancel();
		}
	}
}
