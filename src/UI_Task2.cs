/*
 * Shows two panels from one controller: a map of seven level buttons and the brief of one level.
 * show(state) switches the main state to battle and makes exactly one panel visible. Picking an
 * unlocked level stores it in GunshipGameData.level and opens the brief. The brief reads that
 * level's task texts from TaskCvsReader and the energy cost of its kind. The start button compares
 * DocFileData.enemyCount with that cost before it loads the play scene. back returns to the map
 * only from the brief of a normal level.
 */
using UnityEngine;

/// <summary>
/// Level select (six maps of seven levels) and the mission brief of the chosen level, whose start
/// button checks the energy before loading the play scene.
/// </summary>
public class UI_Task2 : UI_BaseLogic
{
	/// <summary>
	/// Which panel is visible. back reads it to decide where to return.
	/// </summary>
	public enum STATE
	{
		chooseCommonLevel,
		missionDestribe,
	}

	/// <summary>
	/// Six maps of seven levels put levels 1 to 42 on the map buttons.
	/// </summary>
	public const int LEVEL_COUNT = 7;
	public const int MAP_COUNT = 6;

	public static UI_Task2 instance;

	public STATE myState;

	public GameObject chooseLevelParentGo;
	//one entry per level of the map shown; the entry is its button
	public LevelInfoUnit[] levelInfoUnitArr = new LevelInfoUnit[LEVEL_COUNT];
	public UILabel mapLab;
	public GameObject beforeMapBtn;
	public GameObject nextMapBtn;

	public GameObject missionDestribeParentGo;
	public UILabel levelLab;
	/// <summary>
	/// Up to three task texts. Rows with fewer tasks blank the remaining labels.
	/// </summary>
	public UILabel[] taskLabArr = new UILabel[3];
	public UILabel energyLab;
	public GameObject destribeBackBtn;
	public GameObject destribeNextBtn;

	/// <summary>
	/// Zero-based map index. Every assignment clamps it to 0 to MAP_COUNT - 1.
	/// </summary>
	private int mapIndex;
	private UI_BaseButton nguiButton;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void startInit()
	{
		for (int i = 0; i < LEVEL_COUNT; i++)
		{
			// Level button i gets sign MISSION_CHOOSE_LEVEL + i, which the default branch of
			// commonTapButton turns back into a level.
			initButton(levelInfoUnitArr[i].gameObject, ref nguiButton, UI_Sign.MISSION_CHOOSE_LEVEL + i, false);
		}
		initButton(beforeMapBtn, ref nguiButton, UI_Sign.MISSION_CHOOSE_BEFORE, false);
		initButton(nextMapBtn, ref nguiButton, UI_Sign.MISSION_CHOOSE_NEXT, false);
		initButton(destribeBackBtn, ref nguiButton, UI_Sign.MISSION_DESTRIBE_BACK, false);
		initButton(destribeNextBtn, ref nguiButton, UI_Sign.MISSION_DESTRIBE_NEXT, false);
		// Both panels start hidden until show is called.
		unShow();
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
		switch (obj.sign)
		{
		case UI_Sign.MISSION_CHOOSE_BEFORE:
		case UI_Sign.MISSION_CHOOSE_NEXT:
			// Paging stops at the ends. At map index 5, next gives Clamp(6, 0, 5) = 5, and at 0,
			// before stays at 0.
			mapIndex = Mathf.Clamp(mapIndex + (obj.sign == UI_Sign.MISSION_CHOOSE_NEXT ? 1 : -1), 0, MAP_COUNT - 1);
			showMap();
			break;
		case UI_Sign.MISSION_DESTRIBE_BACK:
			back();
			break;
		case UI_Sign.MISSION_DESTRIBE_NEXT:
			startLevel();
			break;
		default:
			// Every sign not matched above is read as a level button. On the second map (index 1),
			// button offset 2 gives 1 * 7 + 2 + 1 = level 10.
			chooseLevel(mapIndex * LEVEL_COUNT + obj.sign - UI_Sign.MISSION_CHOOSE_LEVEL + 1);
			break;
		}
	}

	public void show(STATE state)
	{
		myState = state;
		UI_Main.instance.myState = UI_Main.STATE.battle;
		UI_OneItem.instance.show(UI_Main.STATE.battle);
		NGUITools.SetActive(chooseLevelParentGo, state == STATE.chooseCommonLevel);
		NGUITools.SetActive(missionDestribeParentGo, state == STATE.missionDestribe);
		if (state == STATE.chooseCommonLevel)
		{
			// Opens on the map of the last normal level played, else of the newest unlocked one.
			int tmpLevel = GunshipGameData.level < GlobalDefineData.BOSS_START_LEVEL ? GunshipGameData.level : DocFileData.levelPass;
			// Level 15 gives (15 - 1) / 7 = 2, the third map. Level 0 gives -1 / 7 = 0 under C#
			// truncation, and the clamp covers the rest.
			mapIndex = Mathf.Clamp((tmpLevel - 1) / LEVEL_COUNT, 0, MAP_COUNT - 1);
			showMap();
		}
		else
		{
			showDestribe();
		}
	}

	public void unShow()
	{
		NGUITools.SetActive(chooseLevelParentGo, false);
		NGUITools.SetActive(missionDestribeParentGo, false);
	}

	public void back()
	{
		// From the brief of a normal level, back goes to the map. From a boss brief, or from the
		// map itself, it goes to the main screen.
		if (myState == STATE.missionDestribe && GunshipGameData.level < GlobalDefineData.BOSS_START_LEVEL)
		{
			show(STATE.chooseCommonLevel);
		}
		else
		{
			unShow();
			UI_Main.instance.show();
		}
	}

	private void showMap()
	{
		mapLab.text = "Map " + (mapIndex + 1);
		for (int i = 0; i < LEVEL_COUNT; i++)
		{
			// Levels are 1-based here, while getLevelStarCount is given the 0-based index.
			int tmpLevel = mapIndex * LEVEL_COUNT + i + 1;
			int tmpStar = DocFileData.getLevelStarCount(tmpLevel - 1);
			// The padlock shows only above levelPass. chooseLevel accepts level == levelPass, so
			// that level is open.
			NGUITools.SetActive(levelInfoUnitArr[i].padlock, tmpLevel > DocFileData.levelPass);
			for (int k = 0; k < 3; k++)
			{
				// Star k is lit when k < tmpStar, so two stars light the first two of three.
				NGUITools.SetActive(levelInfoUnitArr[i].starArr[k], k < tmpStar);
			}
		}
	}

	public void chooseLevel(int level)
	{
		// With levelPass 9, choosing level 10 shows "Pass level 9 to unlock!" and changes nothing.
		if (level > DocFileData.levelPass)
		{
			UI_OneItem.instance.showEasyTipsItem("Pass level " + (level - 1) + " to unlock!");
			return;
		}
		GunshipGameData.level = level;
		show(STATE.missionDestribe);
	}

	private void showDestribe()
	{
		int tmpLevel = GunshipGameData.level;
		levelLab.text = tmpLevel < GlobalDefineData.BOSS_START_LEVEL ? "Level " + tmpLevel : "Boss";
		// Same row choice as SO_Task: the row of the level, else the first row.
		int tmpRow = 0;
		// The last row whose levelIndex matches wins. With no match, row 0 is used, so the list
		// must not be empty.
		for (int i = 0; i < TaskCvsReader.instance.levelList.Count; i++)
		{
			if (TaskCvsReader.instance.levelList[i].levelIndex == tmpLevel)
			{
				tmpRow = i;
			}
		}
		for (int i = 0; i < taskLabArr.Length; i++)
		{
			taskLabArr[i].text = i < TaskCvsReader.instance.levelList[tmpRow].task.Count ? TaskCvsReader.instance.levelList[tmpRow].task[i].taskDes : string.Empty;
		}
		energyLab.text = getEnergyCost() + string.Empty;
	}

	//the energy a level takes when won; it must be at hand to start
	private int getEnergyCost()
	{
		// Levels at or above BOSS_START_LEVEL use the boss cost. The brief label and back use the
		// same split.
		return GunshipGameData.level < GlobalDefineData.BOSS_START_LEVEL ? GlobalDefineData.ENERGY_COUNT : GlobalDefineData.BOSS_ENERGY_COUNT;
	}

	public void startLevel()
	{
		// When the energy count is short, a purchase is offered and the scene is not loaded.
		if (DocFileData.enemyCount < getEnergyCost())
		{
			UI_OneItem.instance.showExtraPurchase(UI_OneItem.AFFORD_ENEMY, "Not enough energy! Get more energy?");
			return;
		}
		// UI_Started.load is called before the play scene load starts.
		UI_Started.instance.load();
		AppLoadWithMessage.load(AppLoadWithMessage.PLAY_SCENE);
	}
}
