/*
 * Drives the missile aim circle from the enemies in view. On each frame of a running, unpaused
 * game, Update scans controler.hostileAI.baseAIList, collects the tightest Y and X stability
 * percentages among nearby live hostile units, and decides whether any of them is locked on.
 * isInDejectileBounds1 then restyles the circle, but only when the lock-on state flips.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SO_Aim : MonoBehaviour
{
	public SO_Controler controler;

	[UnityEngine.Serialization.FormerlySerializedAs("aimParent")]
	public GameObject aimParentGo;

	[UnityEngine.Serialization.FormerlySerializedAs("trackMissileAimCircle")]
	public GameObject orbitalDejectileAimCircle;

	[UnityEngine.Serialization.FormerlySerializedAs("missileAimCircleWidget")]
	public UISprite DejectileAimCircleWidget;

	public int width;

	public int height;

	public bool isIn;

	public Vector3 position;

	public bool isInStabilityY;

	public float percentStabilityY;

	public bool isInstabilityX;

	public float percentStabilityX;

	public Transform tran;

	public static SO_Aim instance;

	private Vector3 missileAimCircleWidgetLocalPosition;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Locked on gives a small 30-pixel yellow sprite; not locked gives a 45-pixel translucent
	/// sprite moved back to the local position saved in Start.
	/// </summary>
	public void isInDejectileBounds1(bool isIn, Vector3 pos)
	{
		if (this.isIn != isIn)
		{
			this.isIn = isIn;
			if (isIn)
			{
				DejectileAimCircleWidget.spriteName = "mzj_03";
				DejectileAimCircleWidget.width = 30;
				DejectileAimCircleWidget.height = 30;
				DejectileAimCircleWidget.color = new Color(1f, 0.8823529f, 0.043137256f);
			}
			else
			{
				DejectileAimCircleWidget.spriteName = "mzj_02";
				DejectileAimCircleWidget.width = 45;
				DejectileAimCircleWidget.height = 45;
				DejectileAimCircleWidget.transform.localPosition = missileAimCircleWidgetLocalPosition;
				DejectileAimCircleWidget.color = new Color(1f, 1f, 1f, 0.3921569f);
			}
		}
	}

	private void Start()
	{
		missileAimCircleWidgetLocalPosition = DejectileAimCircleWidget.transform.localPosition;
		position = aimParentGo.transform.position;
	}

	private void Update()
	{
		if (!GunshipGameData.isGameEnd && !GunshipGameData.isGamePause && GunshipGameData.isGameStart)
		{
			bool isInAim = false;
			isInStabilityY = false;
			isInstabilityX = false;
			// Percentages restart at 1 each frame, so only values below 1 are kept, and -1 from
			// the warplane means outside the bounds. Example: X values 0.6 then 0.3 leave 0.3,
			// with tran on the second unit.
			percentStabilityY = 1f;
			percentStabilityX = 1f;
			Vector3 aimPos = Vector3.zero;
			Vector3 nowCameraView = Vector3.zero;
			float nowDistance = 0f;
			// The auto-aim range grows by 700 when the camera is switched, and is then squared
			// before it is compared with distanceToPlane.
			float autoAimDistance = controler.warplane.autoAim;
			if (SO_CameraShotFarAndNear.instance.isSwitched)
			{
				autoAimDistance += 700f;
			}
			autoAimDistance *= autoAimDistance;
			for (int i = 0; i < controler.hostileAI.baseAIList.Count; i++)
			{
				// Inactive, dead and friendly units are skipped.
				if (controler.hostileAI.baseAIList[i].gameObject.active && !controler.hostileAI.baseAIList[i].isDied && !controler.hostileAI.baseAIList[i].grounp_AI.isFriend)
				{
					nowDistance = controler.hostileAI.baseAIList[i].distanceToPlane;
					nowCameraView = controler.hostileAI.baseAIList[i].cameraView;
					if (nowDistance <= GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE)
					{
						float nowPercent = controler.warplane.getInStabilityBoundsPercentY(nowCameraView);
						if (nowPercent != -1f)
						{
							if (nowPercent < percentStabilityY)
							{
								percentStabilityY = nowPercent;
							}
							isInStabilityY = true;
						}
						nowPercent = controler.warplane.getInStabilityBoundsPercentX(nowCameraView);
						if (nowPercent != -1f)
						{
							if (nowPercent < percentStabilityX)
							{
								percentStabilityX = nowPercent;
								// tran is not reset each frame, so it keeps the last chosen unit
								// while none qualifies.
								tran = controler.hostileAI.baseAIList[i].transform;
							}
							isInstabilityX = true;
						}
					}
					// If several enemies qualify for lock-on, the last one in the list sets aimPos.
					// Each of them notifies the tutorial.
					if (nowDistance < GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE && nowDistance < autoAimDistance && controler.warplane.isInMissileShotBounds(nowCameraView))
					{
						isInAim = true;
						aimPos = nowCameraView;
						SO_Teach.instance.targetInAim();
					}
				}
			}
			isInDejectileBounds1(isInAim, aimPos);
		}
	}
}
