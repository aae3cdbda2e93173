using UnityEngine;

/// <summary>
/// Pause menu of the play scene: resume, exit to the menu (asked once more), gravity and help. The
/// help picture sits on the top layer; opened by helpTeach at the start of a level it holds the game
/// until closed, then starts the tutorial when the level teaches.
/// </summary>
public class UI_Pause : UI_BaseLogic
{
	//two levels, as in UI_Start and UI_Setting, so PAUSE_GRAVITY_THREE has no button
	const int GRAVITY_COUNT = 2;

	public static UI_Pause instance;

	public GameObject pauseParentGo;
	public GameObject resumeBtn;
	public GameObject exitBtn;
	public GameObject exitParentGo;
	public GameObject exitQuitBtn;
	public GameObject exitConfirmBtn;
	public GameObject[] gravityBtnArr = new GameObject[GRAVITY_COUNT];
	public GameObject[] gravityChooseGoArr = new GameObject[GRAVITY_COUNT];
	public GameObject helpBtn;
	public GameObject helpObj_upest;
	public GameObject helpCloseBtn;

	private bool haveInit;
	private bool isHelpTeach;
	private UI_BaseButton nguiButton;

	void Awake()
	{
		instance = this;
	}

	public void init()
	{
		if (!haveInit)
		{
			haveInit = true;
			initButton(resumeBtn, ref nguiButton, UI_Sign.PAUSE_RESUME, false);
			initButton(exitBtn, ref nguiButton, UI_Sign.PAUSE_EXIT, false);
			initButton(exitQuitBtn, ref nguiButton, UI_Sign.PAUSE_EXIT_QUIT, false);
			initButton(exitConfirmBtn, ref nguiButton, UI_Sign.PAUSE_EXIT_CONFIRM, false);
			for (int i = 0; i < GRAVITY_COUNT; i++)
			{
				initButton(gravityBtnArr[i], ref nguiButton, UI_Sign.PAUSE_GRAVITY_ONE + i, false);
			}
			initButton(helpBtn, ref nguiButton, UI_Sign.PAUSE_HELP, false);
			initButton(helpCloseBtn, ref nguiButton, UI_Sign.PAUSE_HELP_CLOSE, false);
		}
		isHelpTeach = false;
		NGUITools.SetActive(pauseParentGo, false);
		NGUITools.SetActive(exitParentGo, false);
		NGUITools.SetActive(helpObj_upest, false);
	}

	public void show()
	{
		NGUITools.SetActive(pauseParentGo, true);
		NGUITools.SetActive(exitParentGo, false);
		setGrav();
	}

	public void helpTeach()
	{
		isHelpTeach = true;
		UI_Play.instance.pausePlay();
		NGUITools.SetActive(helpObj_upest, true);
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
		switch (obj.sign)
		{
		case UI_Sign.PAUSE_RESUME:
			NGUITools.SetActive(pauseParentGo, false);
			UI_Play.instance.resumePlay();
			break;
		case UI_Sign.PAUSE_EXIT:
			NGUITools.SetActive(exitParentGo, true);
			break;
		case UI_Sign.PAUSE_EXIT_QUIT:
			NGUITools.SetActive(exitParentGo, false);
			break;
		case UI_Sign.PAUSE_EXIT_CONFIRM:
			exit();
			break;
		case UI_Sign.PAUSE_GRAVITY_ONE:
		case UI_Sign.PAUSE_GRAVITY_TWO:
			DocFileData.planeBanlanceLevel = obj.sign - UI_Sign.PAUSE_GRAVITY_ONE;
			DocFileData.setWarplaneBalanceLevel();
			controler.so_oprate.init();
			setGrav();
			break;
		case UI_Sign.PAUSE_HELP:
			NGUITools.SetActive(helpObj_upest, true);
			break;
		case UI_Sign.PAUSE_HELP_CLOSE:
			NGUITools.SetActive(helpObj_upest, false);
			if (isHelpTeach)
			{
				isHelpTeach = false;
				UI_Play.instance.resumePlay();
				if (GunshipGameData.isTeach)
				{
					SO_Teach.instance.teachStart();
				}
			}
			break;
		}
	}

	void setGrav()
	{
		for (int i = 0; i < GRAVITY_COUNT; i++)
		{
			NGUITools.SetActive(gravityChooseGoArr[i], i == DocFileData.planeBanlanceLevel);
		}
	}

	//the run is dropped: ammo used is still written off, as at the end of a level
	void exit()
	{
		NGUITools.SetActive(pauseParentGo, false);
		UI_End.instance.reduceClip();
		GunshipGameData.jumpToMain();
		UI_OneItem.instance.playState = UI_Play.STATE.loading;
		UI_Play.instance.resumePlay();
		UI_Start.instance.load();
		controler.so_game.resetPlane(false);
		AppLoadWithMessage.load(AppLoadWithMessage.UI_SCENE);
	}
}
