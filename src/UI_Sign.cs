/// <summary>
/// Integer codes that buttons carry as their sign and that panel logic compares against to pick an
/// action; UI_Slot, for one, starts or stops a spin on 60 (SLOT_START) and treats lower codes as
/// its prize cells 0 to 17. Codes are grouped by screen under section comments, and one value can
/// recur across groups (1 is PAUSE_EXIT, SETTING_CLOSE, START_START and END_BRING_BACK_YES), so a
/// code only means something inside the panel that reads it. The arrow codes from 10000 up sit far
/// above the rest, whose highest is ACH_TYPE at 100.
/// </summary>
public class UI_Sign
{
	/// <summary>
	/// The four arrow codes run 10000 to 10003 in the order right, left, up, down, so subtracting
	/// RIGHT maps them to 0 to 3 with right as 0.
	/// </summary>
	public const int LEFT = 10001;
	public const int RIGHT = 10000;
	public const int DOWN = 10003;
	public const int UP = 10002;

	public const int ACH_TYPE = 100;
	//pause_ui
	public const int PAUSE_RESUME = 0;
	public const int PAUSE_EXIT = 1;
	public const int PAUSE_EXIT_QUIT = 2;
	public const int PAUSE_EXIT_CONFIRM = 3;

	/// <summary>
	/// Three consecutive codes, 4 to 6, so sign minus PAUSE_GRAVITY_ONE gives 0, 1 or 2 for the
	/// chosen gravity option.
	/// </summary>
	public const int PAUSE_GRAVITY_ONE = 4;
	public const int PAUSE_GRAVITY_TWO = 5;
	public const int PAUSE_GRAVITY_THREE = 6;

	public const int PAUSE_HELP = 7;
	public const int PAUSE_HELP_CLOSE = 8;

	//setting_ui
	public const int SETTING_CLOSE = 1;

	/// <summary>
	/// The settings screen numbers the same three gravity options 2 to 4, so offsets from
	/// SETTING_GRAVITY_1 line up with offsets from PAUSE_GRAVITY_ONE although the raw codes differ.
	/// </summary>
	public const int SETTING_GRAVITY_1 = 2;
	public const int SETTING_GRAVITY_2 = 3;
	public const int SETTING_GRAVITY_3 = 4;


	public const int PLAY_PAUSE = 0;
	public const int PLAY_HEALTH = 1;
	public const int PLAY_WEAPON = 2;
	public const int PLAY_MISSION_ENTER = 3;
	public const int PLAY_SWITCH_START = 4;
	public const int PLAY_BUY_PLANE_WEAPON_OK = 5;

	public const int PLANE_MOVE_AVOID = 10;
	public const int PLANE_MOVE_SPEED_UP = 11;


	//armor_ui

	public const int END_SUCC_NEXT = 2;
	public const int END_SUCC_RETRY = 3;
	public const int END_SUCC_STAR_TIPS = 13;
	/// <summary>
	/// The four piece codes are consecutive, 7 to 10; for example END_SUCC_PIECE_ONE + 2 equals
	/// END_SUCC_PIECE_THREE.
	/// </summary>
	public const int END_SUCC_PIECE_ONE = 7;
	public const int END_SUCC_PIECE_TWO = 8;
	public const int END_SUCC_PIECE_THREE = 9;
	public const int END_SUCC_PIECE_FOUR = 10;
	public const int END_SUCC_NEXT_LEVEL = 11;

	public const int END_FAIL_NEXT = 4;
	public const int END_FAIL_RETRY = 5;
	public const int END_FAIL_UPGRADE = 6;

	public const int END_BRING_BACK_YES = 1;
	public const int END_BRING_BACK_NO = 0;

	public const int END_RATE_YES = 14;
	public const int END_RATE_NO = 15;



	//weapon_ui

	public const int SHOOT_WEAPON_SUPER = 9;
	public const int SHOOT_WEAPON_ONE = 0;


	//storage_ui

	public const int STORE_BUY_PLANE = 41;
	public const int STORE_UPGRADE = 42;
	public const int STORE_BACK = 40;
	public const int STORE_BEFORE_PLANE = 45;
	public const int STORE_NEXT_PLANE = 46;
	public const int STORE_LOCK_LEVEL_OK = 47;
	public const int STORE_LOCK_LEVEL_CANCEL = 48;
	public const int STORE_LOCK_LEVEL_CLOSE = 49;


	public const int STORE_WEAPON_DES_ONE = 30;

	//start_ui

	public const int START_START = 1;
	/// <summary>
	/// START_YES through START_NO_NO_VIEW fill 2 to 5, right after START_START at 1 and before the
	/// two MORE view codes at 6 and 7.
	/// </summary>
	public const int START_YES = 2;
	public const int START_NO = 3;
	public const int START_YES_NO_VIEW = 4;
	public const int START_NO_NO_VIEW = 5;

	public const int START_MORE_HAVE_VIEW = 6;
	public const int START_MORE_NO_VIEW = 7;

	public const int START_MORE_GAME = 0;

	public const int START_LIMIT = 8;
	public const int START_SETTING = 9;

	public const int START_LIMIT_CLOSE = 11;

	public const int START_LIFT = 10;

	//main_ui
	public const int MAIN_STORE = 31;
	public const int MAIN_AWARD = 30;
	public const int MAIN_BOSS = 32;
	public const int MAIN_BATTLE = 33;

	public const int MAIN_ROTATE = 34;
	public const int MAIN_BEFORE = 35;
	public const int MAIN_AFTER = 36;

	public const int MAIN_LIFT = 37;
	public const int MAIN_BOUNDS = 38;
	public const int MAIN_AWARD_DOUBLE = 39;

	public const int MAIN_ENEMY_ADD = 40;
	public const int MAIN_TIPS_CLOSE = 41;


	//upgrade_ui
	public const int UPGRADE_ADD_CLIP = 64;
	public const int UPGRADE_BUY = 63;
	public const int UPGRADE_UPGRADE = 65;
	public const int UPGRADE_EQUIP = 66;

	public const int UPGRADE_BACK = 67;
	public const int UPGRADE_UPGRADE_BACK = 68;

	/// <summary>
	/// The four piece series start ten apart, at 20, 30, 40 and 50, so each can hold up to ten
	/// codes from its base before reaching the next; the last runs up to 60, just below
	/// UPGRADE_BEFORE at 61.
	/// </summary>
	public const int UPGRADE_PIECE_ONE = 20;

	public const int UPGRADE_GET_PIECE_ONE = 30;
	public const int UPGRADE_UPGRADE_DETAIL_PIECE_ONE = 40;

	public const int UPGRADE_ADD_HEALTH_PIECE_ONE = 50;

	public const int UPGRADE_GET = 69;

	public const int UPGRADE_UPGRADE_CONFIRM = 70;
	public const int UPGRADE_UPGRADE_CANCEL = 71;

	public const int UPGRADE_BEFORE = 61;
	public const int UPGRADE_AFTER = 62;


	public const int UPGRADE_BATTLE = 72;

	public const int UPGRADE_NEXT_WEAPON = 73;
	public const int UPGRADE_BEFORE_WEAPON = 74;

	public const int UPGRADE_CLOSE_PIECE = 75;


	public const int UPGRADE_ADD_HEALTH = 76;

	public const int UPGRADE_ADD_HEALTH_COMPIRM = 77;
	public const int UPGRADE_ADD_HEALTH_CANCEL = 78;

	public const int UPGRADE_WEAPON_TYPE_ONE = 0;
	public const int UPGRADE_WEAPON_TYPE_COUNT_ONE = 10;

	public const int UPGRADE_ADD_CLIP_DIALOG = 79;




	public const int MISSION_CHOOSE_LEVEL = 10;

	//challenge_ui

	public const int BOUNDS_CLOSE = 0;

	// mission

	public const int MISSION_DESTRIBE_PIECE_START = 0;

	/// <summary>
	/// Describe pieces count up from MISSION_DESTRIBE_PIECE_START at 0, so codes 0 to 69 stay clear
	/// of this screen's navigation codes, which begin at 70.
	/// </summary>
	public const int MISSION_DESTRIBE_BACK = 70;
	public const int MISSION_DESTRIBE_NEXT = 71;

	public const int MISSION_CHOOSE_BEFORE = 72;
	public const int MISSION_CHOOSE_NEXT = 73;

	public const int MISSION_CHOOSE_DRAG = 74;

	public const int MISSION_DESTRIBE_HOWTOGET = 75;

	public const int MISSION_BUY_PLANE_WEAPON_OK = 76;
	public const int MISSION_BUY_PLANE_WEAPON_CLOSE = 77;

	public const int ITEM_TIP_OK = 92;
	public const int ITEM_TIP_CLOSE = 93;

	public const int ITEM_PURCHASE_BUY_HEALTH = 94;
	public const int ITEM_PURCHASE_BUY_WEAPON = 95;
	public const int ITEM_PURCHASE_BUY_CLOSE = 96;

	public const int ITEM_ENEMY_OK = 90;
	public const int ITEM_ENEMY_CLOSE = 91;

	//用于 道具加血，金币不足时的购买面板
	public const int ITEM_PURCHASE_COIN_BASE = 0;
	/// <summary>
	/// The three bases are 0, 6 and 14, leaving six offsets for coin entries and eight for diamond
	/// entries before the next base.
	/// </summary>
	public const int ITEM_PURCHASE_DIAMOND_BASE = 6;
	public const int ITEM_PURCHASE_LIFT_BASE = 14;

	// 基础属性 系列(这个标识位用在面板点确认时发送的消息中)
	public const int ITEM_PURCHASE_LIFT = 88;
	// 基钻石
	public const int ITEM_PURCHASE_DIAMOND = 87;
	// 基金币
	public const int ITEM_PURCHASE_COIN = 86;
	// 关闭面板
	public const int ITEM_PURCHASE_CLOSE = 85;


	public const int ITEM_ADD_COIN = 80;
	public const int ITEM_ADD_DIAOND = 81;
	public const int ITEM_ADD_ENEMY = 82;

	public const int ITEM_SETTING = 83;
	public const int ITEM_BACK = 84;

	// extra
	public const int ITEM_EXTRA_PURCHASE_OK = 97;
	public const int ITEM_EXTRA_PURCHASE_CLOSE = 98;

	//////////slot, ach
	public const int SLOT_START = 60;

	public const int AWARD_BACK = 20;
	public const int AWARD_DAILY = 22;
	public const int AWARD_SIGN = 21;
	public const int AWARD_ACH = 23;
	public const int AWARD_SLOT = 24;


	public const int AWRAD_ONE = 20;

	public const int BOSS_TYPE_ONE = 1;
	public const int BOSS_DIFF_ONE = 5;


}
