using UnityEngine;

/// <summary>
/// The move pad (the circle the plane moves by, as CT_JoyStickDirection did with GUITextures): while
/// held, the knob's offset from the centre picks one of four directions for SO_Plane every frame;
/// releasing it (or reset, after a revive) stops the plane. Also the dodge and speed-up buttons;
/// dodge calls SO_Plane.avoid, the plane has no speed-up.
/// </summary>
public class UI_WarplaneMove : UI_BaseLogic
{
	const int MOVE_PAD = 12;

	public GameObject avoidBtn;
	public GameObject speedUpBtn;
	public GameObject movePadBtn;
	public GameObject moveKnobGo;
	public float radius = 60f;

	private UI_BaseButton nguiButton;
	private Vector2 offset;
	private bool isMove;

	public void init()
	{
		initButton(avoidBtn, ref nguiButton, UI_Sign.PLANE_MOVE_AVOID, false);
		initButton(speedUpBtn, ref nguiButton, UI_Sign.PLANE_MOVE_SPEED_UP, false);
		initButton(movePadBtn, ref nguiButton, MOVE_PAD, false);
		reset();
	}

	public void reset()
	{
		isMove = false;
		offset = Vector2.zero;
		moveKnobGo.transform.localPosition = Vector3.zero;
		controler.so_plane.stopPlane();
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		if (obj.sign == UI_Sign.PLANE_MOVE_AVOID && GunshipGameData.isGameStart && !GunshipGameData.isGamePause)
		{
			controler.so_plane.avoid();
		}
	}

	public override void commonPressButton(UI_BaseButton obj)
	{
		if (obj.sign == MOVE_PAD && !obj.isPress)
		{
			reset();
		}
	}

	public override void commonDragButton(UI_BaseButton obj)
	{
		if (obj.sign != MOVE_PAD)
		{
			return;
		}
		offset += UICamera.currentTouch.delta;
		if (offset.magnitude > radius)
		{
			offset = offset.normalized * radius;
		}
		moveKnobGo.transform.localPosition = offset;
		isMove = true;
	}

	void Update()
	{
		if (!isMove || !GunshipGameData.isGameStart || GunshipGameData.isGameEnd || GunshipGameData.isGamePause)
		{
			return;
		}
		//the larger offset picks the axis
		if (Mathf.Abs(offset.x) > Mathf.Abs(offset.y))
		{
			controler.so_plane.moveWarplane(offset.x >= 0 ? SO_Plane.DIRECTION.RIGHT : SO_Plane.DIRECTION.LEFT);
		}
		else
		{
			controler.so_plane.moveWarplane(offset.y >= 0 ? SO_Plane.DIRECTION.UP : SO_Plane.DIRECTION.DOWN);
		}
	}
}
