/*
 * Holds game-wide constants, tunable static values and lookup tables of object names. Most of it
 * is fixed at compile time or by field initialisers. init fills the name arrays and the stage name
 * lists once, guarded by isInit, and computes screenScale from the current screen size. Prize_TYPE
 * gives numeric ids to prize kinds.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalDefineData : MonoBehaviour 
{
	/// <summary>
	/// 0x2d0 is 720. init also uses this value as the divisor for screen height.
	/// </summary>
	public const float
		AI_DISPLAY_DISTANCE = 0x2d0;

	/// <summary>
	/// 0x65 is 101.
	/// </summary>
	public const int
		BOSS_START_LEVEL = 0x65;

	/// <summary>
	/// Each *_TYPE count sets how many entries init writes into the matching array: BUILDING 10,
	/// TANK 6, PERSON 3, SHIP 4 and PLANE 3. A count larger than its array's length would make init
	/// throw IndexOutOfRangeException.
	/// </summary>
	public const int
		BUILDING_TYPE = 10;
	public const int
	CAN_PLAY_BOSS_PASS_MIN_LEVEL = 7;
	public const int CLIP_ADD_TIP_MAX_LEVEL = 7;

	public const float
		ENVIROMENT_DISPLAY_DISTACNE = 1100;

	public const int
		GIVE_PLANE_TRACKING_MISSILE = 13;

	public const string
		YELLOW_LABEL_END = "[-]";

	/// <summary>
	/// NGUI colour tag for yellow text, closed by YELLOW_LABEL_END.
	/// </summary>
	public const string
		YELLOW_LABEL_START = "[FFFF00]";

	public const int
		LIFT_APPEAR = 5;

	public const int
		PERSON_TYPE = 3;
	/// <summary>
	/// Same NGUI colour-tag pattern as the yellow pair: the START tag sets the colour and "[-]"
	/// closes it.
	/// </summary>
	public const string PINK_LABEL_END = "[-]";
	public const string PINK_LABEL_START = "[8318FB]";

	public const int
		PLANE_TYPE = 3;

	public const int
		POWER_START_LEVEL = 4;

	public const string
		RED_LABEL_END = "[-]";

	/// <summary>
	/// Red colour tag, closed by RED_LABEL_END.
	/// </summary>
	public const string
		RED_LABEL_START = "[FF3131]";

	public const int
		SHIP_TYPE = 4;

	public const int
		TANK_TYPE = 6;

	public const int
		UPGRADE_CHECK_LEVEL = 3;

	public const int
		WEAPON_ADD_CLIP_COUNT = 4;

	/// <summary>
	/// 0x44c is 1100, the same value as ENVIROMENT_DISPLAY_DISTACNE.
	/// </summary>
	public const float
		WEAPON_MAX_DISTANCE = 0x44c;

	public const int
		WEAPON_PIECE_COMBINE_COUNT = 5;


	public const int
		WEAPON_TYPE_COUNT = 4;

	//UI_End button signs
	public const int WEN_TAP_BUTTON_SIGN_SHIPBUY_NO = UI_Sign.END_BRING_BACK_NO;
	/// <summary>
	/// These button signs copy the UI_Sign constants, so they change when UI_Sign changes.
	/// </summary>
	public const int WEN_TAP_BUTTON_SIGN_SHIPBUY = UI_Sign.END_BRING_BACK_YES;
	public const int WEN_TAP_BUTTON_SIGN_SUCCESS_NEXT = UI_Sign.END_SUCC_NEXT;
	public const int WEN_TAP_BUTTON_SIGN_SUCCESS_RETRY = UI_Sign.END_SUCC_RETRY;
	public const int WEN_TAP_BUTTON_SIGN_FAIL_NEXT = UI_Sign.END_FAIL_NEXT;
	public const int WEN_TAP_BUTTON_SIGN_FAIL_RETRY = UI_Sign.END_FAIL_RETRY;
	public const int WEN_TAP_BUTTON_SIGN_FAIL_UPGRADE = UI_Sign.END_FAIL_UPGRADE;
	public const int WEN_TAP_BUTTON_SIGN_CLICK_PIECE1 = UI_Sign.END_SUCC_PIECE_ONE;
	public const int WEN_TAP_BUTTON_SIGN_CLICK_PIECE2 = UI_Sign.END_SUCC_PIECE_TWO;
	public const int WEN_TAP_BUTTON_SIGN_CLICK_PIECE3 = UI_Sign.END_SUCC_PIECE_THREE;
	public const int WEN_TAP_BUTTON_SIGN_CLICK_PIECE4 = UI_Sign.END_SUCC_PIECE_FOUR;
	public const int WEN_TAP_BUTTON_SIGN_FAIL_NEXTLEVEL = UI_Sign.END_SUCC_NEXT_LEVEL;
	/// <summary>
	/// Set as the literal 12 rather than from UI_Sign, so a renumbering in UI_Sign will not carry
	/// over to it. WEN_TAP_BUTTON_SIGN_VideoForDoubleCoin (16) is the same.
	/// </summary>
	public const int WEN_TAP_BUTTON_SIGN_FAIL_ADDCOIN = 12;
	public const int WEN_TAP_BUTTON_SIGN_STARTIPS = UI_Sign.END_SUCC_STAR_TIPS;
	public const int WEN_TAP_BUTTON_SIGN_RATE = UI_Sign.END_RATE_YES;
	public const int WEN_TAP_BUTTON_SIGN_RATE_NO = UI_Sign.END_RATE_NO;
	public const int WEN_TAP_BUTTON_SIGN_VideoForDoubleCoin = 16;

	public const string NOTHING = "";
	public const string HAS_COUNT = "";

	public static float
		AI_DISPLAY_DOUBLE_DISTANCE = 555025f;

	public static float
		ANI_INVOKE_TIME = 0.4f;

	public static System.Collections.Generic.List<string>
		arrowHouseStageList = new System.Collections.Generic.List<string>();

	public static float
		AUTO_SHOT_CENTER = 45;

	public static int
		BOSS_ENERGY_COUNT = 10;

	public static string
		BOUNDS_STORAGE_PATH = "Assets/Resources/Scene/Map/";

	public static System.Collections.Generic.List<string>
		boxStageList = new System.Collections.Generic.List<string>();

	public static string[]
		BUILDING_ARRAY = new string[10];

	/// <summary>
	/// Each separator is kept both as a one-element char array, which suits string.Split, and as a
	/// one-character string holding the same character.
	/// </summary>
	public static char[]
		COMMA_SPERTATE_CHAR = new char[1]{','};

	public static string
		COMMA_SPERTATE_STR = ",";

	public static int
		DIE_BUY_HEALTH_SPEND_COUNT = 10;

	public static int
		ENERGY_COUNT = 6;

	public static char[]
		HORIZONTAL_SPERTATE_CHAR = new char[1]{'_'};

	public static string
		HORIZONTAL_SPERTATE_STR = "_";

	public static System.Collections.Generic.List<string>
		houseStageList = new System.Collections.Generic.List<string>();

	public static bool
		isInit = false;

	public static string
		LEVEL_LOAD_PATH = "Scene/Level/";

	public static string
		LIGHT_LOAD_PATH = "Scene/Light/";

	public static int
		LOCK_NEW_PLANE_LEVEL = 3;

	public static string
		MAP_LOAD_PATH = "Scene/Map/";

	/// <summary>
	/// 0x500 is 1280.
	/// </summary>
	public static float
		MAX_RADAR_DISTANCE = 0x500;

	public static int
		MIN_ENERGY_COUNT = 3;

	public static char[]
		NEW_LINE_SPERTATE_CHAR = new char[]{'\n'};

	public static string
		NEW_LINE_SPERTATE_STR = "\n";

	public static System.Collections.Generic.List<string>
		particleAddYList = new System.Collections.Generic.List<string>();

	public static string[]
		PERSON_ARRAY = new string[3];
	public static string[] PLANE_ARRAY = new string[3];

	public static string[]
		SHIP_ARRAY = new string[4];

	public static int SLOT_SPEND_DIAMOND_COUNT = 20;

	public static float
		STABILITY_MOVE_RADIU = 100;

	public static System.Collections.Generic.List<string>
		stationStageList = new System.Collections.Generic.List<string>();

	public static string[]
		TANK_ARRAY = new string[6];

	public static int
		UPGRADE_TIPS_LEVEL = 4;

	public static char[]
		VERTICAL_SPERTATE_CHAR = new char[1]{'|'};

	public static string VERTICAL_SPERTATE_STR = "|";

	/// <summary>
	/// Set by init to the screen size divided by 1280 wide and 720 high. For example, a 1920x1080
	/// screen gives (1.5, 1.5).
	/// </summary>
	public static Vector2
		screenScale;

	public static void init()
	{
		if(false == isInit)
		{
			// The flag is set before the work is done, so any later call returns at once.
			// screenScale is therefore not recomputed if the screen size changes.
			isInit = true;

			screenScale.x = Screen.width/1280f;
			screenScale.y = Screen.height/GlobalDefineData.AI_DISPLAY_DISTANCE;

			for (int i = 0; i < GlobalDefineData.BUILDING_TYPE; i++ )
			{
				// Names are the prefix plus the index, e.g. "building0" to "building9".
				GlobalDefineData.BUILDING_ARRAY[i] = "building" + i;
			}

			for (int i = 0; i < GlobalDefineData.TANK_TYPE; i++ )
			{
				GlobalDefineData.TANK_ARRAY[i] = "tank" + i;
			}

			for (int i = 0; i < GlobalDefineData.PERSON_TYPE; i++ )
			{
			    GlobalDefineData.PERSON_ARRAY[i] = "person" + i;
			}

			for (int i = 0; i < GlobalDefineData.SHIP_TYPE; i++ )
			{
			    GlobalDefineData.SHIP_ARRAY[i] = "ship" + i;
			}

            for (int i = 0; i < GlobalDefineData.PLANE_TYPE; i++)
            {
                GlobalDefineData.PLANE_ARRAY[i] = "plane" + i;
            }


			// The lists are cleared before filling, so running init again after isInit is reset
			// does not add duplicate entries.
			GlobalDefineData.boxStageList.Clear();
			GlobalDefineData.houseStageList.Clear();
			GlobalDefineData.arrowHouseStageList.Clear();
			GlobalDefineData.stationStageList.Clear();
			GlobalDefineData.particleAddYList.Clear();

			GlobalDefineData.boxStageList.Add("junyongyouhu_02");
			GlobalDefineData.boxStageList.Add("wujian_junyongyouhu_03");
			GlobalDefineData.boxStageList.Add("wujian_junyongyouhu_04");
			GlobalDefineData.boxStageList.Add("wujian_mutongdui");
			GlobalDefineData.boxStageList.Add("mutong");
			GlobalDefineData.boxStageList.Add("box_4");
			GlobalDefineData.boxStageList.Add("box_5");
			GlobalDefineData.boxStageList.Add("g_box_0");
			GlobalDefineData.boxStageList.Add("wujian_muxiang");

			GlobalDefineData.houseStageList.Add("g_house_1");
			GlobalDefineData.houseStageList.Add("g_house_2");
			GlobalDefineData.houseStageList.Add("wujian_tiepengzi");
			GlobalDefineData.houseStageList.Add("wujian_tiepifang");
			GlobalDefineData.houseStageList.Add("wujian_junzhangpeng");

			GlobalDefineData.arrowHouseStageList.Add("g_house_3");
			GlobalDefineData.arrowHouseStageList.Add("wujian_tiekantai");

			GlobalDefineData.stationStageList.Add("changyouguang1");
			GlobalDefineData.stationStageList.Add("changyouguang2");
			GlobalDefineData.stationStageList.Add("changyouguang3");
			GlobalDefineData.stationStageList.Add("yuanyouguang1");
			GlobalDefineData.stationStageList.Add("gaoyouxiang");
			GlobalDefineData.stationStageList.Add("youzhan");
			GlobalDefineData.stationStageList.Add("youtian");

			// This list holds every house and arrow-house name and every station name except
			// "youzhan"; some names appear in it twice.
			GlobalDefineData.particleAddYList.Add("g_house_3");
			GlobalDefineData.particleAddYList.Add("g_house_1");
			GlobalDefineData.particleAddYList.Add("g_house_2");
			GlobalDefineData.particleAddYList.Add("wujian_tiepengzi");
			GlobalDefineData.particleAddYList.Add("wujian_tiepifang");
			GlobalDefineData.particleAddYList.Add("wujian_junzhangpeng");
			GlobalDefineData.particleAddYList.Add("wujian_tiekantai");
			GlobalDefineData.particleAddYList.Add("changyouguang1");
			GlobalDefineData.particleAddYList.Add("changyouguang2");
			GlobalDefineData.particleAddYList.Add("changyouguang3");
			GlobalDefineData.particleAddYList.Add("yuanyouguang1");
			GlobalDefineData.particleAddYList.Add("gaoyouxiang");
			GlobalDefineData.particleAddYList.Add("youtian");
			GlobalDefineData.particleAddYList.Add("wujian_tiepengzi");
			GlobalDefineData.particleAddYList.Add("wujian_tiepifang");
			GlobalDefineData.particleAddYList.Add("wujian_junzhangpeng");
			GlobalDefineData.particleAddYList.Add("wujian_tiekantai");
		}

	}

	/// <summary>
	/// Values that are not given follow the previous one: DIAMOND is 2, ENEMY 3 and RESUME_WEAPON
	/// 5. PIECE is set to 6.
	/// </summary>
	public enum Prize_TYPE
	{
		COIN = 1,
		DIAMOND,
		ENEMY,
		PIECE = 6,
		RESUME_HEALTH = 4,
		RESUME_WEAPON
	}
}
