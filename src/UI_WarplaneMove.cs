using UnityEngine;

/// <summary>
/// Dodge and speed-up buttons. Dodge calls SO_Plane.avoid; the plane has no speed-up yet, so that
/// button only takes its sign.
/// </summary>
public class UI_WarplaneMove : UI_BaseLogic
{
	public GameObject avoidBtn;
	public GameObject speedUpBtn;

	private UI_BaseButton nguiButton;

	public void init()
	{
		initButton(avoidBtn, ref nguiButton, UI_Sign.PLANE_MOVE_AVOID, false);
		initButton(speedUpBtn, ref nguiButton, UI_Sign.PLANE_MOVE_SPEED_UP, false);
	}

	//the buttons hold no state between taps
	public void reset()
	{
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		if (obj.sign == UI_Sign.PLANE_MOVE_AVOID && GunshipGameData.isGameStart && !GunshipGameData.isGamePause)
		{
			controler.so_plane.avoid();
		}
	}
}
