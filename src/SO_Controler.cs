/*
 * Holds references to the game's controllers, UI panels, AI and player aircraft so other code can
 * reach them through one component. Nothing here assigns the fields; they come from serialized
 * scene or prefab data or from other code. Each FormerlySerializedAs attribute lets data saved
 * under a ct_, ngui or other listed name load into the field below it.
 */
using UnityEngine;
using UnityEngine.Serialization;


#region 控制全局变量类
public class SO_Controler : MonoBehaviour {

    /// <summary>
    /// Removing a FormerlySerializedAs attribute stops that field from loading data still stored
    /// under the listed name, which leaves the reference empty in such assets.
    /// </summary>
    [FormerlySerializedAs("ct_game")]
    public SO_Game so_game;        /*!<@游戏状态监视器 */
    [FormerlySerializedAs("ct_start")]
    public SO_Start so_start;      /*!<@主界面启动控制 */

    [FormerlySerializedAs("ct_camera")]
    public SO_Camera so_camera;    /*!<@摄像机 */
    [FormerlySerializedAs("ct_cameraShake")]
    public SO_CameraShake so_cameraShake;   /*!<@摄像机抖动控制器 */
    [FormerlySerializedAs("ct_plane")]
    public SO_Plane so_plane;      /*!<@玩家飞机控制器 */
    [FormerlySerializedAs("ct_oprate")]
    public SO_Operate so_oprate;   /*!<@玩家飞机操作器 */
    [FormerlySerializedAs("ct_weapon")]
    public SO_Weapon so_weapon;    /*!<@武器管理器 */
    [FormerlySerializedAs("ct_scene")]
    public SO_Scene so_scene;      /*!<@场景管理器 */
    [FormerlySerializedAs("ct_para")]
    public SO_Para so_para;        /*!<@参数控制器 */
    [FormerlySerializedAs("ct_score")]
    public SO_Score so_score;      /*!<@分数管理器 */
    [FormerlySerializedAs("ct_mission")]
    public SO_Task so_mission;     /*!<@任务监视器 */
    [FormerlySerializedAs("ct_result")]
    public SO_Result so_result;    /*!<@结果集 */
    [FormerlySerializedAs("ct_pickUp")]
    public SO_PickUp so_pickUp;    /*!<@拾取器 */
    [FormerlySerializedAs("ct_targetPlace")]
    public SO_AimPlace so_targetPlace;   /*!<导航器 */
    [FormerlySerializedAs("ct_aiDie")]
    public SO_AIDied so_aiDie;     /*!<AI死亡监视器 */
    [FormerlySerializedAs("ct_grounpDie")]
    public SO_GroupDie so_grounpDie;  /*!<小组死亡监视器 */
    [FormerlySerializedAs("ct_grounpStateDisplay")]
    public SO_GroupStateShow so_grounpStateDisplay;   /*!<小组状态指示器 */
    [FormerlySerializedAs("ct_ach")]
    public SO_Accomplishment so_ach;   /*!<成就监视器 */
    [FormerlySerializedAs("ct_daily")]
    public SO_DailyTask so_daily;   /*!<日常任务监视器 */
    [FormerlySerializedAs("ct_teach")]
    public SO_Teach so_teach;      /*!<@教学器 */
    [FormerlySerializedAs("ct_aim")]
    public SO_Aim so_aim;    /*!<@自动瞄准器 */
    [FormerlySerializedAs("ct_particle")]
    public SO_Particle so_particle;    /*!<@粒子特效集合 */

    [FormerlySerializedAs("nguiPlaneMove")]
    public UI_WarplaneMove uiPlaneMove;    /*!<@飞机移动转向所对应的界面上的小圆圈 */
    [FormerlySerializedAs("nguiWeaponShoot")]
    public UI_WeaponShoot uiWeaponShoot;     /*!<@武器发射控制和导弹红色圆圈 */
    [FormerlySerializedAs("nguiBulletShoot")]
    public UI_BulletShoot uiBulletShoot;     /*!<@枪射击按钮 */
    [FormerlySerializedAs("nguiRadiu")]
    public UI_Radiu uiRadiu;         /*!<@射击所对应的半径 */
    [FormerlySerializedAs("nguiHealth")]
    public UI_Health uiHealth;       /*!<@生命值界面显示对象 */
    [FormerlySerializedAs("nguiMission")]
    public UI_Task uiMission;        /*!<@任务界面显示对象 */
    [FormerlySerializedAs("nguiStart")]
    public UI_Start uiStart;         /*!<@菜单界面显示对象 */
    [FormerlySerializedAs("nguiPlay")]
    public UI_Play uiPlay;         /*!<@任务选择界面显示对象 */
    [FormerlySerializedAs("nguiEnd")]
    public UI_End uiEnd;           /*!<@任务结算界面显示对象 */
    [FormerlySerializedAs("nguiPause")]
    public UI_Pause uiPause;        /*!<@暂停界面显示对象 */
    [FormerlySerializedAs("nguiCamera")]
    public Camera uiCamera;        /*!<@界面使用的摄像机 */
    [FormerlySerializedAs("enemyAI")]
    public Hostile_AI hostileAI;       /*!<@敌机AI */
    [FormerlySerializedAs("friendAI")]
    public Friendly_AI friendlyAI;     /*!<@友机AI */
    [FormerlySerializedAs("dieAI")]
    public Died_AI diedAI;        /*!<@死亡友机AI */
    [FormerlySerializedAs("plane")]
    public WarplaneMine warplane;     /*!<@玩家飞机控制器 */

    /// <summary>
    /// These three fields carry no FormerlySerializedAs, so they load only from data saved under
    /// their current names.
    /// </summary>
    public SO_Pool pool;                /*!<@特效池 */
    public GravityList gravityList;     /*!<@重力特效器 */
    public TimeSlowed timeSlow;         /*!<@时间飞机 */
    [FormerlySerializedAs("achievementUI")]
    public AccomplishmentUI accomplishmentUI;  /*!<@成就完成界面的提示UI */
    [FormerlySerializedAs("dailyMissionUI")]
    public DailyTaskUI dailyTaskUI;    /*!<@日常任务完成界面的提示UI */
    /// <summary>
    /// slotUI, mainUI, startUI, upgradeUI, itemUI, cameraUI and notAllowClickUI likewise load only
    /// under their current names.
    /// </summary>
    public UI_Slot slotUI;              /*!<@老虎机 */
    [FormerlySerializedAs("monthSignUI")]
    public UI_MonthSign dailySignUI;   /*!<@每日签到界面 */
    [FormerlySerializedAs("awardUI")]
    public UI_Prize prizeUI;          /*!<@奖励界面 */
    public UI_Main mainUI;        /*!<@主界面 */
    public UI_Started startUI;     /*!<@启动界面 */
    [FormerlySerializedAs("storeUI")]
    public UI_Shop shopUI;         /*!<@商店界面 */
    [FormerlySerializedAs("missionUI")]
    public UI_Task2 taskUI;        /*!<@任务界面 */
    public UI_Upgrade upgradeUI;     /*!<@升级界面 */
    public UI_OneItem itemUI;       /*!<@单个物件界面 */
    /// <summary>
    /// SO_CameraUI also publishes itself through its own static instance; this field is a separate
    /// reference and nothing here keeps the two in step.
    /// </summary>
    public SO_CameraUI cameraUI;     /*!<@摄像机管理器 */
    public UI_NotAllowToClick notAllowClickUI;   /*!<@禁止点击界面 */
    [FormerlySerializedAs("notifyUI")]
    public UI_Notify postUI;    /*!<@提示界面 */
    [FormerlySerializedAs("planeFly")]
    public WarplaneFly warplaneFly;  /*!<@我方飞机飞行管理器 */
}
#endregion
