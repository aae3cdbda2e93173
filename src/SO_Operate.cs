using UnityEngine;

/// <summary>
/// Tilt steering. Each frame of play it turns the phone's tilt (the arrow keys off the phone) into
/// the plane's bank and pitch and the camera's tilt. titlUpDown above TITL_UP_DOWN_MIDDLE dives,
/// below it climbs. titlLeftRight below 0 turns right, as SO_Plane yaws by minus the rate it maps
/// from it.
/// </summary>
public class SO_Operate : MonoBehaviour
{
	public const float TITL_UP_DOWN_MIDDLE = 0f;

	/// <summary>
	/// Half width of the dead band around MIDDLE.
	/// </summary>
	public const float TITL_UP_DOWN_BOUNDS = 0.05f;

	public const float TITL_UP_DOWN_MAX = 0.4f;

	public const float TITL_UP_DOWN_MIN = -0.4f;

	/// <summary>
	/// Accelerometer x of the neutral hold in landscape for each gravity level of the settings:
	/// 0 held up at about 45 degrees, 1 held lower, at about 20 degrees.
	/// </summary>
	private static readonly float[] BALANCE_X = { -0.7f, -0.35f };

	/// <summary>
	/// Tilt given by a held arrow key.
	/// </summary>
	private const float KEY_TITL = 0.3f;

	public SO_Controler controler;

	public float titlUpDown = TITL_UP_DOWN_MIDDLE;

	public float titlLeftRight;

	private float balanceX;

	public void init()
	{
		titlUpDown = TITL_UP_DOWN_MIDDLE;
		titlLeftRight = 0f;
		balanceX = BALANCE_X[DocFileData.planeBanlanceLevel];
	}

	private void Update()
	{
		if (!GunshipGameData.isGameStart || GunshipGameData.isGameEnd || GunshipGameData.isGamePause)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// In landscape the phone's y axis lies along the screen's width: turning it like a
			// wheel to the right gives a negative y, a right turn. Tipping the top away, toward
			// flat, raises x toward 0 and dives.
			Vector3 acceleration = Input.acceleration;
			titlLeftRight = acceleration.y;
			titlUpDown = acceleration.x - balanceX + TITL_UP_DOWN_MIDDLE;
		}
		else
		{
			titlLeftRight = 0f;
			titlUpDown = TITL_UP_DOWN_MIDDLE;
			if (Input.GetKey(KeyCode.RightArrow))
			{
				titlLeftRight = -KEY_TITL;
			}
			else if (Input.GetKey(KeyCode.LeftArrow))
			{
				titlLeftRight = KEY_TITL;
			}
			if (Input.GetKey(KeyCode.UpArrow))
			{
				titlUpDown = TITL_UP_DOWN_MIDDLE - KEY_TITL;
			}
			else if (Input.GetKey(KeyCode.DownArrow))
			{
				titlUpDown = TITL_UP_DOWN_MIDDLE + KEY_TITL;
			}
		}
		titlUpDown = Mathf.Clamp(titlUpDown, TITL_UP_DOWN_MIN, TITL_UP_DOWN_MAX);
		titlLeftRight = Mathf.Clamp(titlLeftRight, -TITL_UP_DOWN_MAX, TITL_UP_DOWN_MAX);
		controler.so_plane.titlPlane(titlUpDown, titlLeftRight);
		controler.so_camera.titlMoveCamera(titlUpDown, titlLeftRight);
	}
}
