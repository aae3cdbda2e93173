using UnityEngine;

/// <summary>
/// In-game HUD of the play scene: pause, the health and ammo items, the kill coins, the target-place
/// progress and the mission-complete prompt. over() opens the end screen once per run.
/// </summary>
public class UI_Play : UI_BaseLogic
{
	public enum STATE
	{
		play,
		die,
		loading,
		over,
		powerTeach,
		resumeHealthTeach,
		resumeWeaponTeach,
	}

	public static UI_Play instance;

	public GameObject playParentGo;
	public GameObject pauseBtn;
	public GameObject healthBtn;
	public GameObject weaponBtn;
	public UILabel healthCountLab;
	public UILabel weaponCountLab;
	public UILabel coinLab;
	public GameObject aimPlaceProgressGo;
	public UISprite aimPlaceProgressSpr;
	public TweenAlpha dropHealthAlpha;
	//mission complete prompt
	public GameObject taskEnterParentGo;
	public GameObject taskEnterBtn;
	//level-13 plane and weapon trial prompt
	public GameObject buyPlaneWeaponParentGo;
	public GameObject buyPlaneWeaponOkBtn;

	private bool haveInit;
	private bool isOver;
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
			initButton(pauseBtn, ref nguiButton, UI_Sign.PLAY_PAUSE, false);
			initButton(healthBtn, ref nguiButton, UI_Sign.PLAY_HEALTH, false);
			initButton(weaponBtn, ref nguiButton, UI_Sign.PLAY_WEAPON, false);
			initButton(taskEnterBtn, ref nguiButton, UI_Sign.PLAY_MISSION_ENTER, false);
			initButton(buyPlaneWeaponOkBtn, ref nguiButton, UI_Sign.PLAY_BUY_PLANE_WEAPON_OK, false);
		}
		isOver = false;
		GunshipGameData.isGameEnd = false;
		GunshipGameData.isGamePause = false;
		Time.timeScale = 1f;
		NGUITools.SetActive(playParentGo, false);
		NGUITools.SetActive(taskEnterParentGo, false);
		NGUITools.SetActive(buyPlaneWeaponParentGo, false);
		NGUITools.SetActive(dropHealthAlpha.gameObject, false);
		hideAimPlaceProgress();
		coinLab.text = "0";
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		if (GunshipGameData.isGamePause || GunshipGameData.isGameEnd || !GunshipGameData.isGameStart)
		{
			return;
		}
		switch (obj.sign)
		{
		case UI_Sign.PLAY_PAUSE:
			if (SO_Teach.instance.checkPauseCanClick())
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				pausePlay();
				UI_Pause.instance.show();
			}
			break;
		case UI_Sign.PLAY_HEALTH:
			useResumeHealth();
			break;
		case UI_Sign.PLAY_WEAPON:
			useResumeWeapon();
			break;
		case UI_Sign.PLAY_MISSION_ENTER:
			over();
			break;
		case UI_Sign.PLAY_BUY_PLANE_WEAPON_OK:
			NGUITools.SetActive(buyPlaneWeaponParentGo, false);
			break;
		}
	}

	public void playStart()
	{
		controler.so_game.playStartInit();
		UI_OneItem.instance.startUnshow();
		NGUITools.SetActiveSelf(playParentGo, true);
		//the loading bar hid the mission labels (UI_Start.otherUIInit)
		NGUITools.SetActive(UI_Task.instance.taskLabelParentGo, true);
		postItem();
	}

	public void buyWarplaneWeaponStart()
	{
		NGUITools.SetActive(buyPlaneWeaponParentGo, true);
	}

	/// <summary>
	/// Stops play and fire; the end screen calls it too, so it opens no menu itself.
	/// </summary>
	public void pausePlay()
	{
		GunshipGameData.isGamePause = true;
		Time.timeScale = 0f;
		controler.uiWeaponShoot.reset();
	}

	/// <summary>
	/// Outside loading (pause menu, revive) the run goes on and the HUD comes back.
	/// </summary>
	public void resumePlay()
	{
		GunshipGameData.isGamePause = false;
		Time.timeScale = 1f;
		if (UI_OneItem.instance.playState != STATE.loading)
		{
			GunshipGameData.isGameEnd = false;
			UI_OneItem.instance.startUnshow();
			NGUITools.SetActiveSelf(playParentGo, true);
			postItem();
		}
	}

	//after a revive
	public void resmueWeapon()
	{
		controler.so_weapon.resumePlay();
	}

	public void allDie()
	{
		controler.uiWeaponShoot.reset();
	}

	public void taskEnterStart()
	{
		NGUITools.SetActive(taskEnterParentGo, true);
	}

	/// <summary>
	/// Reached from the prompt button and from SO_Task's delayed success or failure; only the first
	/// call opens the end screen.
	/// </summary>
	public void over()
	{
		if (isOver)
		{
			return;
		}
		isOver = true;
		NGUITools.SetActive(taskEnterParentGo, false);
		//the end screen takes the place of the HUD
		NGUITools.SetActive(playParentGo, false);
		if (GunshipGameData.gameCompleteTask == 1)
		{
			UI_End.instance.endStart(UI_End.STATE.Mission_Success);
		}
		else
		{
			UI_End.instance.endStart(UI_End.STATE.Mission_Faild);
		}
	}

	public void dropHealth()
	{
		NGUITools.SetActive(dropHealthAlpha.gameObject, true);
		dropHealthAlpha.enabled = true;
		dropHealthAlpha.ResetToBeginning();
	}

	public void updateCalulateCoin(int award)
	{
		coinLab.text = (SO_Result.instance.destroyedPrize + SO_Result.instance.pickUpItemCoinPrize) + string.Empty;
		UI_Ani_AICoin.instance.play(award);
	}

	public void updateTargetPlaceProgress(float percent)
	{
		NGUITools.SetActive(aimPlaceProgressGo, true);
		aimPlaceProgressSpr.fillAmount = percent;
	}

	public void hideAimPlaceProgress()
	{
		NGUITools.SetActive(aimPlaceProgressGo, false);
	}

	void postItem()
	{
		healthCountLab.text = DocFileData.resumeHealthCount + string.Empty;
		weaponCountLab.text = DocFileData.resumeWeaponCount + string.Empty;
	}

	/// <summary>
	/// The item tutorial lets the first use through even with none in stock.
	/// </summary>
	void useResumeHealth()
	{
		bool isTeach = UI_OneItem.instance.playState == STATE.resumeHealthTeach;
		if (DocFileData.resumeHealthCount <= 0 && !isTeach)
		{
			UI_OneItem.instance.showEasyTipsItem("No health item left!");
			return;
		}
		if (DocFileData.resumeHealthCount > 0)
		{
			DocFileData.saveResumeHealth(-1);
		}
		controler.warplane.nowHealth = controler.warplane.allHealth;
		controler.uiHealth.setWarplaneHealth();
		SO_Particle.instance.addHealth();
		SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.USE_RESUME_HEALTH);
		if (isTeach)
		{
			UI_OneItem.instance.playState = STATE.play;
			SO_Teach.instance.teachResumeHealthEnd();
		}
		postItem();
	}

	void useResumeWeapon()
	{
		bool isTeach = UI_OneItem.instance.playState == STATE.resumeWeaponTeach;
		if (DocFileData.resumeWeaponCount <= 0 && !isTeach)
		{
			UI_OneItem.instance.showEasyTipsItem("No ammo item left!");
			return;
		}
		if (DocFileData.resumeWeaponCount > 0)
		{
			DocFileData.saveResumeWeapon(-1);
		}
		controler.so_weapon.reAffordWeapon(getFullClip(Armament.TYPE.missile), getFullClip(Armament.TYPE.ballisticMissile),
			getFullClip(Armament.TYPE.targetMissile), getFullClip(Armament.TYPE.rocket));
		SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.USE_RESUME_WEAPON);
		if (isTeach)
		{
			UI_OneItem.instance.playState = STATE.play;
			SO_Teach.instance.teachResumeWeaponEnd();
		}
		postItem();
	}

	//one full load (capacity * clip) of the fitted weapon of this type
	int getFullClip(Armament.TYPE type)
	{
		for (int i = 0; i < controler.so_weapon.soWeaponList.Count; i++)
		{
			ArmamentPropertyCvsReader.ArmamentProperty tmpProperty = controler.so_weapon.soWeaponList[i].weaponProperty;
			if (tmpProperty.type == type)
			{
				return tmpProperty.capacityCount * tmpProperty.clip;
			}
		}
		return 0;
	}
}
