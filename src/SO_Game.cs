/*
 * Runs the game lifecycle: Start calls init, which picks teaching mode (level 1 before level one
 * has been passed), loads data tables and game components through initMessage, then inits the UI
 * panels. playStartInit begins a round, reset returns everything to the start state, and
 * resetPlane restores the plane choice saved by preHandlePlane. State is shared through the static
 * GunshipGameData and DocFileData and the components held by controler.
 */
using UnityEngine;

public class SO_Game : MonoBehaviour {
	public SO_Controler controler;
     /// <summary>
     /// Snapshot of the chosen plane index and its weapon-load string, taken by preHandlePlane so
     /// resetPlane can put them back.
     /// </summary>
     public string oldStr;
     public int oldWarplaneIndex;
	 public bool isBuyWarplaneWeaponLevel;
	public void init() {											//初始化模块
		GunshipGameData.gameCompleteTask = 0;
		GunshipGameData.isGameStart = false;
		if(GunshipGameData.level == 1 && ! DocFileData.checkHavePassLevelOne()) {
			GunshipGameData.isTeach = true;
		}else {
			GunshipGameData.isTeach = false;
		}
		// Data readers and game components are initialized before the UI panel init calls that
		// follow.
		initMessage();
		controler.uiWeaponShoot.init();
		controler.uiPlaneMove.init();

		controler.uiPlay.init();
		controler.uiPause.init();
		controler.uiEnd.init();
		controler.uiStart.init();
		PlatformCenter.levelDiff(0, GunshipGameData.level);
	}
	public void initMessage() {										//初始化消息
		DocFileData.init();
		// Runs right after DocFileData.init, so it captures the plane selection that call loaded.
		preHandlePlane();												//飞机进行提前处理
		GlobalDefineData.init();
		AI_Style.init();
		GunshipGameData.init();
		BossOfEnemyCvsReader.instance.init();
		AI_StyleCvsReader.instance.init();
		GroupCvsReader.instance.init();
		ArmamentTypeCvsReader.instance.init();
		TaskCvsReader.instance.init();
		AI_ContainerCreatorCvsReader.instance.init();
		ArmamentPropertyCvsReader.instance.init();
		WarplaneLoadCvsReader.instance.init();
		AccomplishmentCvsReader.instance.init();
		DailyTaskCvsReader.instance.init();
		OneItemCvsReader.instance.init();
		controler.pool.init();
		controler.uiHealth.init();
		controler.so_scene.init();			//场景初始化
		controler.so_mission.init();//任务初始化
		controler.so_start.init();	//开始界面的
		controler.so_plane.init();		//战机初始化
		controler.so_oprate.init();	//控制初始化
		controler.so_camera.init();	//摄像机初始化
		controler.hostileAI.init();	//敌方初始化
		controler.friendlyAI.init();//友方初始化
		controler.so_para.init(); //玩家属性的初始化，如子弹数量等
	}

	public void playStartInit() {							//游戏初始化
		GunshipGameData.isGameStart = true;
		GunshipGameData.isFullState = false;
		controler.friendlyAI.setGrounpFlushed();
		controler.hostileAI.setGrounpFlushed();
		controler.so_weapon.init();
		controler.uiMission.init();
		controler.uiMission.animationTxt();

		controler.uiRadiu.init();
		SO_CameraShotFarAndNear.instance.init();
		controler.uiMission.startTiming();
		controler.itemUI.playState = UI_Play.STATE.play;
		// so_oprate is initialized again here, as it also is in initMessage and reset.
		controler.so_oprate.init();
		if(GunshipGameData.isTeach) {
			SO_Teach.instance.setTargetMissileFalse();
		}
	}

	public void preHandlePlane() {
		oldWarplaneIndex = DocFileData.choosePlaneIndex;
		oldStr = DocFileData.planeLoadWeaponStr[oldWarplaneIndex];
		isBuyWarplaneWeaponLevel = false;
	}

	public void reset() {											//重置
		GunshipGameData.progress = 0;
		GunshipGameData.isGameStart = false;
		GunshipGameData.gameCompleteTask = 0;
		if(GunshipGameData.level == 1 && ! DocFileData.checkHavePassLevelOne()) {
			GunshipGameData.isTeach = true;
		}else {
			GunshipGameData.isTeach = false;
		}
		// The start panel is given true here, unlike the plain init call in init.
		controler.uiStart.init(true);
		controler.diedAI.reset();
		controler.so_plane.reset();
		controler.so_oprate.init();
		controler.pool.reset();
		controler.hostileAI.reset();
		controler.friendlyAI.reset();
		controler.so_mission.reset();
		controler.so_camera.reset();
		controler.so_pickUp.reset();
		controler.uiWeaponShoot.reset();
		controler.so_weapon.reset();
		controler.so_result.reset();
		controler.so_scene.reset();
		controler.uiRadiu.reset();
		controler.uiHealth.reset();
		controler.uiPlaneMove.reset();
		controler.uiPlay.init();
		controler.uiPause.init();
		controler.uiEnd.init();
		// Same level call that init ends with, so a reset level starts from the same difficulty
		// setup.
		PlatformCenter.levelDiff(0, GunshipGameData.level);
	}
	public void resetPlane(bool isSucc) {
		// Only acts on the one level matching GIVE_PLANE_TRACKING_MISSILE; every other level
		// leaves the selection as it is.
		if(GunshipGameData.level == GlobalDefineData.GIVE_PLANE_TRACKING_MISSILE) {
			DocFileData.choosePlaneIndex = oldWarplaneIndex;
			DocFileData.planeLoadWeaponStr[DocFileData.choosePlaneIndex] = oldStr;
			// Sets the combine flag only on success, when warplane 2 is not bought and weapon
			// property 404 has level -1.
			if(isSucc && DocFileData.checkThisWarplaneBuy(2) == false 
			&& ArmamentPropertyCvsReader.instance.getWeaponProperty(404).level == -1) {
				GunshipGameData.isBuyPlaneWeaponCombine = true;
			}
		}
	}	
	private void Start () {
		init();
	}
}
