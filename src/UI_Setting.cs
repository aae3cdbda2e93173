/*
 * Settings panel for music and sound volume and the plane balance level. show loads the panel
 * prefab the first time it is needed, wires its buttons and sliders, and reflects the stored
 * values. Slider drags write to DocFileData immediately, but the values are saved only when back
 * runs. Button signs 1 to 3 map to close and the two balance levels.
 */
using UnityEngine;

public class UI_Setting : UI_BaseLogic {
	public static UI_Setting instance;
	
	UI_BaseButton nguiCloseButton;
	UI_BaseButton[] nguiGravityButton=new UI_BaseButton[2];
	
	[UnityEngine.Serialization.FormerlySerializedAs("settingAllParentObj")]
	public GameObject settingAllParentGo;

	[UnityEngine.Serialization.FormerlySerializedAs("settingUnit")]
	public SettingInfoUnit settingInfoUnit;
	/// <summary>
	/// Only the first instance becomes the singleton; later ones leave instance unchanged.
	/// </summary>
	void Awake()
	{
		if(instance==null)
		{
			instance=this;
		}
	}
	
	public void back()
	{	
		DocFileData.saveSounds();
		UI_Main.instance.myState=UI_Main.STATE.main;
		this.unDisplay();
	}
	
	/// <summary>
	/// Called when either slider finishes a drag, and it copies both values at once.
	/// </summary>
	public void change()
	{
		DocFileData.music = this.settingInfoUnit.musicSlider.value;
		DocFileData.sound = this.settingInfoUnit.soundSlider.value;
		SO_Audio.instance.settingUpdateAudio();
	}
	
	public override void commonTapButton(UI_BaseButton obj)
	{
		switch(obj.sign)
		{
		case 1:
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_TWO);
			this.back();
			break;
		case 2:
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			// The level doubles as the index of the mark shown by setGrav, so it must stay 0 or 1.
			DocFileData.planeBanlanceLevel = 0;
			DocFileData.setWarplaneBalanceLevel();
			this.setGrav();
			break;
		case 3:
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			DocFileData.planeBanlanceLevel = 1;
			DocFileData.setWarplaneBalanceLevel();
			this.setGrav();
			break;
		}
	}
	
	public void show()
	{
		this.startInit();
		UI_Main.instance.myState=UI_Main.STATE.setting;
		UI_OneItem.instance.state=UI_Main.STATE.setting;
		this.settingAllParentGo.SetActiveRecursively(true);
		this.settingInfoUnit.musicSlider.value = DocFileData.music;
		this.settingInfoUnit.soundSlider.value = DocFileData.sound;
		this.settingInfoUnit.soundSlider.onDragFinished = change;
		this.settingInfoUnit.musicSlider.onDragFinished = change;
		this.setGrav();
	}
	
	public void setGrav()
	{
		// Exactly one mark is shown, the one whose index equals planeBanlanceLevel; for any other
		// value both are hidden.
		for (int i = 0; i < 2; i++)
		{
			if (i == DocFileData.planeBanlanceLevel)
			{
				NGUITools.SetActive (this.settingInfoUnit.gravityChooseSignGoArr [i], true);
			}
			else 
			{
				NGUITools.SetActive (this.settingInfoUnit.gravityChooseSignGoArr [i], false);
			}
		}
	}
	
	public void startShow()
	{
		NGUITools.SetActive(this.settingAllParentGo,true);
	}
	
	public void startInit()
	{
		// The prefab is loaded and attached under settingAllParentGo only once; later calls reuse
		// it but still rebind the three buttons.
		if(this.settingInfoUnit==null)
		{
			GameObject tmpObj = Resources.Load("ngui/logic/setting") as GameObject; 
			tmpObj = Instantiate(tmpObj) as GameObject;
			this.settingInfoUnit = tmpObj.GetComponent<SettingInfoUnit>();
			All_Powerful_Func.setUILoadCommon(this.settingAllParentGo.transform,tmpObj);
		}
		
		this.initButton(this.settingInfoUnit.exitButton,ref this.nguiCloseButton,1,false);
		this.initButton(this.settingInfoUnit.gravityBtnArr[0],ref this.nguiGravityButton[0],2,false);
		this.initButton(this.settingInfoUnit.gravityBtnArr[1],ref this.nguiGravityButton[1],3,false);
	}
	
	public void unDisplay()
	{
		this.settingAllParentGo.SetActiveRecursively(false);
		UI_Started.instance.settingToStart();
	}
	
	public void unStartDisplay()
	{
		// Moves the panel to the UpestNGUI layer under UI_Started's top parent and leaves it
		// hidden until startShow or show.
		All_Powerful_Func.setLayer(this.settingAllParentGo,"UpestNGUI");
		NGUITools.SetActive(this.settingAllParentGo,false);
		this.settingAllParentGo.transform.parent=UI_Started.instance.upestUIParent;
	}
}
