/*
 * Runs a repeating sparkle on a UISprite. Each cycle lasts a random 2 to 6 seconds and, with a
 * one-in-two chance, is visible. In a visible cycle, alpha and scale rise linearly to 1 at the
 * halfway point and fall back while the sprite rotates at 10 degrees per second. When a cycle
 * ends, isStart is cleared and the next Update starts a new one.
 */
using System;
using UnityEngine;
public class AffordShineUnit : MonoBehaviour
{
	public bool isStart;
	private float allTime;
	private bool isChange;
	private float startTime;
	public bool isAlpha = true;
	public bool isScale = true;
	public bool isRotate = true;
	private UISprite unitSprite;

	private void Awake()
	{
		this.unitSprite = base.GetComponent<UISprite>();
		// The sprite starts invisible, so nothing flashes before the first visible cycle.
		this.unitSprite.alpha = 0f;
	}

	public void change()
	{
		float percent = 0f;
		if (Time.time - this.startTime <= this.allTime / 2f)
		{
			// For example, with allTime 4 s, 1 s elapsed gives 0.5 on the way up and 3 s elapsed
			// gives 0.5 on the way down.
			percent = (Time.time - this.startTime) / (this.allTime / 2f);
		}
		else if (Time.time - this.startTime <= this.allTime)
		{
			percent = 1f - (Time.time - this.startTime - this.allTime / 2f) / (this.allTime / 2f);
		}
		else
		{
			// On the frame a cycle ends, percent stays 0, so alpha and scale are set to 0 before
			// the restart.
			this.isStart = false;
		}
		if (this.isAlpha && this.isChange)
		{
			this.changeAlpha(percent);
		}
		if (this.isRotate && this.isChange)
		{
			this.changeRotate();
		}
		if (this.isScale && this.isChange)
		{
			this.changeScale(percent);
		}
		// A hidden cycle forces alpha to 0 on every frame.
		if (!this.isChange)
		{
			this.unitSprite.alpha = 0f;
		}
	}

	public void changeAlpha(float percent)
	{
		this.unitSprite.alpha = percent;
	}

	public void changeRotate()
	{
		this.unitSprite.transform.Rotate(new Vector3(0f, 0f, 10f * Time.deltaTime));
	}

	public void changeScale(float percent)
	{
		this.unitSprite.transform.localScale = new Vector3(percent, percent, percent);
	}

	public void start()
	{
		this.isStart = true;
		this.startTime = Time.time;
		this.allTime = UnityEngine.Random.Range(2f, 6f);
		// The integer Range excludes its upper bound, so it returns only 0 or 1.
		if (UnityEngine.Random.Range(0, 2) == 1)
		{
			this.isChange = true;
		}
		else
		{
			this.isChange = false;
		}
	}

	private void Update()
	{
		if (!this.isStart)
		{
			this.start();
		}
		else
		{
			this.change();
		}
	}
}
