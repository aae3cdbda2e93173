using UnityEngine;

/// <summary>
/// Pooled foot soldier. It has no health bar and no pooled effects: it turns to its path and
/// target, and when it dies it falls over and lies for diedStayedTime.
/// </summary>
public class PersonOfEnemy_AI : Logic_AI
{
	public const string SHOT_POSITION = "shotPosition";
	public const float FALL_TIME = 0.5f;

	public Quaternion standRotation;

	public override void init(SO_Controler controler, int poolIndex, int typeIndex)
	{
		commonInit();

		this.controler = controler;
		this.poolIndex = poolIndex;

		showType = SHOW_TYPE.person;
		type = AI_Style.PERSON_ARRAY[typeIndex];

		gameObject.name = "person" + typeIndex + "_" + poolIndex;

		diedStayedTime = 2f;
		rotateSpeed = 6f;
		addPowerPercent = 0.005f;

		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.Contains(SHOT_POSITION))
			{
				shotFromObj = transform.GetChild(i).gameObject;
			}
		}
	}

	public override void diedAnimation()
	{
		diedStartTime = Time.time;
		standRotation = transform.rotation;
	}

	public override void haveDied()
	{
		haveDieCommonThing();
	}

	public override bool rotate(Quaternion qua)
	{
		return turnTo(transform, qua);
	}

	/// <summary>
	/// Falls backwards over FALL_TIME seconds.
	/// </summary>
	public override void updateDieStay()
	{
		if (isDied && gameObject.active)
		{
			transform.rotation = Quaternion.Lerp(standRotation, standRotation * Quaternion.Euler(-90f, 0f, 0f), Mathf.Clamp01((Time.time - diedStartTime) / FALL_TIME));
		}
	}
}
