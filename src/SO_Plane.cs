/*
 * Moves and animates the player's aircraft each frame. titlPlane turns stick tilt into yaw rate,
 * roll and pitch goals, while moveWarplane(DIRECTION) and stopPlane turn key input into a
 * direction, speeds and an inertia snapshot, all kept in shared fields. Update reads those fields
 * in a fixed order: roll, then yaw while the stick is tilted with an automatic roll sway, then
 * pitch, then movement by key plus fading inertia, then the speed estimate and the camera. init
 * parents planeSelf under planeUpStroy, so pitch on planeUpStroy and roll on planeSelf combine,
 * while planeParent carries position and yaw. Damage handling, the health prompt, the full-state
 * body swap, speed-line effects and the bringBack and reset paths share the same fields.
 */
using UnityEngine;
    

public class SO_Plane : MonoBehaviour {
	
	/// <summary>
	/// Stick turning side set by titlPlane: WAIT when the left-right value is within ±0.01,
	/// otherwise the side it points to; compared with planeOldRotate to detect a change of side.
	/// </summary>
	public enum ROTATE{
		WAIT,
		LEFT,
		RIGHT,
	}
	
	/// <summary>
	/// Key movement direction. WAIT means no key; UP and DOWN move along the pitch-adjusted aim
	/// vector and its reverse, LEFT and RIGHT along the parent's right axis, and the diagonals
	/// blend both at half speed each.
	/// </summary>
	public enum DIRECTION{
		WAIT,
		UP,
		DOWN,
		LEFT,
		RIGHT,
		UP_LEFT,
		UP_RIGHT,
		DOWN_LEFT,
		DOWN_RIGHT,
	}
	
	/// <summary>
	/// States of the automatic roll sway in Update while the stick turns the plane and no sideways
	/// key is held: wait, then startAutoRotate banks to ±20 degrees, then resumeAutoRotate returns
	/// to 0 and goes back to wait.
	/// </summary>
	public enum AUTO_ROTATE{
		wait,					//等待左右倾斜自动回正
		startAutoRotate,		//开始最大角度自动转身			
		resumeAutoRotate,		//自动回正
	}
	
	

	[UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_camera")] 
	public SO_Camera so_camera;
	
	[UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_cameraShake")] 
	public SO_CameraShake so_cameraShake;
	
	[UnityEngine.Serialization.FormerlySerializedAsAttribute("plane")] 
	public WarplaneMine warplane;

	[UnityEngine.Serialization.FormerlySerializedAsAttribute("nguiPlay")] 
	public UI_Play uiPlay;
	
	[UnityEngine.Serialization.FormerlySerializedAsAttribute("nguiHealth")] 
	public UI_Health uiHealth;
	
	[UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_scene")] 
	public SO_Scene so_scene;
	
	
	[UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_aim")] 
	public SO_Aim so_aim;
	
	[UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_teach")] 
	public SO_Teach ct_teach;
	
	
	
	//飞机中存储的飞机自身动画和战机的相关物体
	public GameObject planeUpStroy;				//战机的上下颠簸动画
	public GameObject planeParent;				//战机父容器，所有的战机相关的都是这个的儿子
	public GameObject planeSelf;				//战机自身,根据倾斜角转动
	
	public GameObject planeMiddle;
	public GameObject planeMiddleUp;
	public GameObject planeMiddleLow;
	
	
	
	public Transform planeForwardMove;			//飞机前进时的动作偏移值
	public Transform planeBackMove;				//飞机后退时的动作偏移值
	public Transform planeLeftMove;				//飞机向左时的动作偏移值
	public Transform planeRightMove;			//飞机向右时的动作偏移值
	
	public Transform planeLeft;					//战机左侧的倾斜端
	public Transform planeRight;				//战机右侧的倾斜端
	public Transform planeUp;					//战机上方的倾斜端
	public Transform planeDown;					//战机下方的倾斜端
	public Transform planeInit;					//战机的初始默认坐标
	
	
	
	/// <summary>
	/// Eased toward 1 when moving forward, -1 when moving back and 0 otherwise; planeUpStoryMove
	/// reads it to offset planeUpStroy.
	/// </summary>
	public float forwardBackPercent;									//已经改变的前后状态的百分比
	/// <summary>
	/// Eased toward -titlLeftRight / 0.4, so a full right stick of 0.4 drives it toward -1 and a
	/// full left stick toward +1; planeUpStoryMove maps positive values to planeLeftMove and
	/// negative ones to planeRightMove.
	/// </summary>
	public float leftRightPercent;										//已经改变的左右倾斜的百分比
	public float titlLeftRightData;										//当前左右倾斜摇杆的数值 
	/// <summary>
	/// Yaw rate in degrees per second that Update applies to planeParent while isTitlLeft or
	/// isTitlRight is set; titlPlane makes it negative for a left stick.
	/// </summary>
	public float planeParentRotateSpeed;								//飞机父对象的旋转速度
	public float planeParentRotateSpeedMax = 90f;						//飞机父对象的最大旋转速度
	/// <summary>
	/// With Min and Max these form a two-segment map from stick value to yaw rate in titlPlane:
	/// 0.01 to 0.1 maps onto Min to Middle, and 0.1 to 0.4 onto Middle to Max.
	/// </summary>
	private float planeParentRotateSpeedMiddle = 10f;					//飞机父对象的中转速度
	private float planeParentRotateSpeedMin = 2f;						//飞机父对象的最小旋转速度
	
	public float planeSelfRotateAngleGoal_UpDown;						//自转的上-下倾斜的目标角度
	private float planeSelfRotateMaxAngle_UpDown = 25f;					//自转的最大上-下倾斜的目标角度
	private float planeSelfRotateSpeed_LeftRight = 40f;					//自转的速度
	private float planeSelfRotateSpeed_UpDown = 40f;					//自转的上-下速度
	/// <summary>
	/// Current roll and pitch are tracked in degrees instead of being read back from the
	/// transforms, so the adjust and resume methods can rotate by exact differences; bringBack and
	/// reset zero them together with the rotations to keep the two in step.
	/// </summary>
	private float planeSelfNowRotateAngle_LeftRight;					//自身当前的旋转度数
	private float planeSelfNowRotateAngle_UpDown;						//自身当前的上-下旋转度数
	private float planeSelfRotateAngleGoal_LeftRight;					//自转的左-右倾斜的目标角度
	
	private float planeStartMoveTime;									//每次开始运动的时间
	/// <summary>
	/// Extra pitch in degrees set by moveWarplane(DIRECTION) during forward flight and added to the
	/// pitch goal in titlPlane for the UP directions.
	/// </summary>
	private float planeUpDownAddAngle;									//俯仰运动时的位置偏移
	private float autoRotateWaitTime = 0.4f;							//自动回正时间
	private float leftRightTitlStartTime;								//倾斜时的开始时间
	
	public bool isStartTitl;											//是否开始针对左右倾斜参数的判断
	public bool isTitlLeft;												//向左倾斜参数
	public bool isTitlRight;											//向右倾斜参数
	public bool isTitlUp;												//向上倾斜参数
	public bool isTitlDown;												//向下倾斜参数
	
	public AUTO_ROTATE leftRightAutoRotate;								//左右自动转身状态
	public AUTO_ROTATE upDownAutoRotate;								//上下自动转身状态
	
	public Vector3 planeMoveGoalDir;									//飞机的前进方向
	
	public ROTATE planeRotate;											//飞机的朝向
	public ROTATE planeOldRotate;										//飞机上一次转动时的朝向
	
	public DIRECTION planeDirection;									//飞机当前方向
	public DIRECTION oldPlaneDirection;									//飞机上一次方向时的方向
	
	public float speed;													//飞机当前方向的移动速度
	public float speedTwo;												//飞机当前方向的第二移动速度
	public float inertiaSpeed;											//飞机惯性速度
	public float inertiaSpeedTwo;										//飞机惯性速度第二
	public float oldSpeed;												//飞机上一次当前方向的移动速度
	public float oldSpeedTwo;											//飞机上一次当前方向的第二移动速度
	
	public bool isUpDown;												//是否进行上下倾斜
	
	/// <summary>
	/// Start of the inertia fade; planeMoveFollowInertia measures elapsed time from here.
	/// </summary>
	private float oldPlaneStartMoveTime;								//飞机上一次方向的开始移动时间
	
	public AnimationCurve planeAccCurve;								//飞机加速度曲线
	
	
	public bool isOutOfBounds;											//标示飞机是否移动到了地图边缘
	
	public static SO_Plane instance;									//单例 避免多个飞机
	
	/// <summary>
	/// Roll turns planeSelf about this axis and pitch turns planeUpStroy about PLANE_UP_DOWN_AXIS;
	/// Transform.Rotate treats both as local axes by default.
	/// </summary>
	private Vector3 PLANE_LEFT_RIGHT_AXIS = Vector3.back;	//roll
	private Vector3 PLANE_UP_DOWN_AXIS = Vector3.right;	//pitch
	
	/// <summary>
	/// Starts at the stick's middle value so getSelfUpDownVel and moveWarplane(DIRECTION) see a
	/// neutral stick before the first titlPlane call.
	/// </summary>
	private float titlUpDownData = SO_Operate.TITL_UP_DOWN_MIDDLE;		//操作时上下摇杆的值
	
	private float upDownTitlStartTime;									//开始进行俯仰倾斜的时间
	
	
	public GameObject speedLineParent;									//加速线的父物体，要随着飞机一起移动旋转
	public float speedLineAlpha;										//加速线的透明度
	public WaveMove speedLineMove;										//加速线的移动轨迹
	public Material speedLineMaterial;									//加速线的材料球
	
	/// <summary>
	/// Lerp speed per second: with t = 2 × deltaTime, at 60 frames per second each call closes
	/// about 3.3% of the remaining gap.
	/// </summary>
	private float percentMoveSpeed = 2f;								//倾斜的百分数的速度
	
	
	public GameObject planeBodyClone;									//拷贝的物体，当处于模式时使用
	
	public GUIText t;													//显示文本
	
	void Awake()
	{
		// Awake on any later copy replaces this reference.
		instance = this;
	}
	
	
	public void checkHealthTeach()							//检查血量教学
	{
		// Example: allHealth 100 and nowHealth 15 gives 0.15, which starts the prompt unless the
		// resume-health step is already recorded; nowHealth 0 is excluded, so a fatal hit does not
		// start it.
		if(warplane.nowHealth > 0f && warplane.nowHealth / warplane.allHealth <= 0.2f && !DocFileData.checkHaveResumeHealth())
		{
			ct_teach.teachResumeHealthStart();
			UI_OneItem.instance.playState = UI_Play.STATE.resumeHealthTeach;
		}
	}
	
	//初始化飞机,包括设置动画等
	public void init()		//init only first time
	{
		// Builds the chosen plane model and hangs it under planeUpStroy at the same position, so
		// pitch on planeUpStroy and roll on planeSelf combine.
		planeSelf = warplane.createPlane(GunshipGameData.planeIndex);
		planeSelf.transform.parent = planeUpStroy.transform;
		planeSelf.transform.position = planeUpStroy.transform.position;
		// Hidden copy of the body, shown only between getFullStateStart and getFullStateEnd.
		planeBodyClone = Instantiate(warplane.warplaneBobySelf) as GameObject;
		planeBodyClone.active = false;
		planeParent.transform.rotation = so_scene.startGo.transform.rotation;
		planeParent.transform.position = so_scene.startGo.transform.position;
		upDownTitlStartTime = Time.time;
		All_Powerful_Func.setLayer(planeParent, "Plane");
	}
	
	//飞机自动反应状态
	public bool checkTitlRelyRotate()
	{
		return true;
	}
	
	
	//飞机左右倾斜
	//输入倾斜参数，计算倾斜时的样子
	public void titlPlane(float titlUpDown,float titlLeftRight)
	{
		// Debug readout: each value is cut to its first six characters and shown on t along with
		// the current yaw rate.
		string _str1 = titlUpDown.ToString();
		if(_str1.Length >= 6)
			_str1 = _str1.Substring(0,6);
		
		string _str2 = titlLeftRight.ToString();
		if(_str2.Length >= 6)
			_str2 = _str2.Substring(0,6);
		t.text = " upDown : " + _str1 + "  leftRight : " + _str2 + "  angle : " + planeParentRotateSpeed;
		
		
		titlLeftRightData = titlLeftRight;
		

		// Dead zone: left-right values within ±0.01 count as centred and go to noLeftRightTitl.
		float _tempMinFloat = 0.01f;
		if(Mathf.Abs(titlLeftRight) > _tempMinFloat)			//当摇杆移动超出误差范围
		{	
			if(titlLeftRight > 0)					//向右
			{
				planeRotate = ROTATE.RIGHT;
				isTitlRight = true;
				isTitlLeft = false;
				if(titlLeftRight <= 0.1f)
				{
					// Example with the default rates: 0.055 gives 0.045 × 8 / 0.09 + 2 = 6 degrees
					// per second, and 0.1 reaches the middle rate of 10.
					planeParentRotateSpeed = (titlLeftRight - _tempMinFloat) * (planeParentRotateSpeedMiddle - planeParentRotateSpeedMin) / (0.1f - _tempMinFloat) + planeParentRotateSpeedMin;
				}
				else	//最快转向值
				{
					// Example: 0.25 gives (0.15 / 0.3) × 80 + 10 = 50, and 0.4 gives 90 with the
					// default planeParentRotateSpeedMax.
					planeParentRotateSpeed = ((titlLeftRight - 0.1f) / 0.3f) * (planeParentRotateSpeedMax - planeParentRotateSpeedMiddle) + planeParentRotateSpeedMiddle;
				}
				leftRightPercent = Mathf.Lerp(leftRightPercent,-titlLeftRight / 0.4f,percentMoveSpeed * Time.deltaTime);
			}else if(titlLeftRight < 0)
			{
				planeRotate = ROTATE.LEFT;
				isTitlLeft = true;
				isTitlRight = false;
				if(titlLeftRight >= -0.1f)
				{
					// Mirror of the right-hand formula with negated results: -0.055 gives -6 and
					// -0.1 gives -10.
					planeParentRotateSpeed = (titlLeftRight + _tempMinFloat) * (planeParentRotateSpeedMiddle - planeParentRotateSpeedMin) / (0.1f - _tempMinFloat) - planeParentRotateSpeedMin;
				}
				else	//最快转向值
				{
					// -0.4 gives -90 with the default maximum, so the sign of the rate matches the
					// stick side.
					planeParentRotateSpeed = (titlLeftRight + 0.1f) / 0.3f * (planeParentRotateSpeedMax - planeParentRotateSpeedMiddle) - planeParentRotateSpeedMiddle;
				}
				leftRightPercent = Mathf.Lerp(leftRightPercent,titlLeftRight / -0.4f,percentMoveSpeed * Time.deltaTime);
			}
			
			
			//准备自动向侧倾斜
			if(planeRotate != planeOldRotate)
			{
				leftRightTitlStartTime = Time.time;
				leftRightAutoRotate = AUTO_ROTATE.wait;
				planeOldRotate = planeRotate;
			}
		}else											//摇杆值在误差范围内
		{
			noLeftRightTitl();
		}

		titlUpDownData = titlUpDown;
		
		//飞机上-下倾斜值计算
		float _tempMaxUp = SO_Operate.TITL_UP_DOWN_MIDDLE - SO_Operate.TITL_UP_DOWN_BOUNDS;				//上倾斜极限
		float _tempMaxDown = SO_Operate.TITL_UP_DOWN_MIDDLE + SO_Operate.TITL_UP_DOWN_BOUNDS;			//下倾斜极限
		
		if(titlUpDown < _tempMaxUp)			//向上 数值小开始下坠 
		{
			isUpDown = true;
			// Positive goal that reaches 20 degrees (0.8 × the 25 degree maximum) when titlUpDown
			// equals TITL_UP_DOWN_MIN.
			planeSelfRotateAngleGoal_UpDown = (titlUpDown - _tempMaxDown) / (SO_Operate.TITL_UP_DOWN_MIN - _tempMaxDown) * (planeSelfRotateMaxAngle_UpDown * 0.8f);
			
			// Forward flight adds the extra pitch from moveWarplane(DIRECTION); backward flight
			// forces a positive goal of at least 10 degrees, halved on the back diagonals, so a
			// computed 4 on DOWN_LEFT becomes 10 and then 5.
			if(planeDirection == DIRECTION.UP || planeDirection == DIRECTION.UP_LEFT || planeDirection == DIRECTION.UP_RIGHT)
				planeSelfRotateAngleGoal_UpDown += planeUpDownAddAngle;
			else if(planeDirection == DIRECTION.DOWN || 
				planeDirection == DIRECTION.DOWN_LEFT || 
				planeDirection == DIRECTION.DOWN_RIGHT)
			{
				planeSelfRotateAngleGoal_UpDown = Mathf.Abs(planeSelfRotateAngleGoal_UpDown);
				if(planeSelfRotateAngleGoal_UpDown <= 10f)
				{
					planeSelfRotateAngleGoal_UpDown = 10f;
				}
				
				if(planeDirection != DIRECTION.DOWN)
				{
					planeSelfRotateAngleGoal_UpDown /= 2f;
				}
			}
		}else if(titlUpDown > _tempMaxDown)		//向下 飞机抬升
		{
			isUpDown = true;
			// Negative goal that reaches -16.5 degrees (0.66 × 25) when titlUpDown equals
			// TITL_UP_DOWN_MAX.
			planeSelfRotateAngleGoal_UpDown = ((titlUpDown - _tempMaxUp) / -(SO_Operate.TITL_UP_DOWN_MAX - _tempMaxUp)) * planeSelfRotateMaxAngle_UpDown * 0.66f;
			
			if(planeDirection == DIRECTION.UP || 
				planeDirection == DIRECTION.UP_LEFT || 
				planeDirection == DIRECTION.UP_RIGHT)
			{
				planeSelfRotateAngleGoal_UpDown += planeUpDownAddAngle;
			}
			if(planeDirection == DIRECTION.DOWN || 
				planeDirection == DIRECTION.DOWN_LEFT || 
				planeDirection == DIRECTION.DOWN_RIGHT)
			{
				
				
				// The absolute value turns this negative goal positive, so backing up pitches the
				// same way whichever way the stick points.
				planeSelfRotateAngleGoal_UpDown = Mathf.Abs(planeSelfRotateAngleGoal_UpDown);
				if(planeSelfRotateAngleGoal_UpDown <= 10f)
				{
					planeSelfRotateAngleGoal_UpDown = 10f;
				}
				
				if(planeDirection != DIRECTION.DOWN)
				{
					planeSelfRotateAngleGoal_UpDown /= 2f;
				}
			}
		}else if(planeDirection == DIRECTION.DOWN || 
				planeDirection == DIRECTION.DOWN_LEFT || 
				planeDirection == DIRECTION.DOWN_RIGHT)
		{
			isUpDown = true;
			planeSelfRotateAngleGoal_UpDown = 10f;
			
			if(planeDirection != DIRECTION.DOWN)
			{
				planeSelfRotateAngleGoal_UpDown /= 2f;
			}
		}
		else
		{
			// With isUpDown false, Update calls resumeUpDownTitl and the pitch returns to level.
			isUpDown = false;
		}
		
	}
	
	
	
	//飞机状态无上下左右倾斜
	public void noLeftRightTitl()
	{
		// Setting the sway state to wait also lets Update's resumeLeftRightTitl level the roll
		// when no sideways key is held.
		leftRightAutoRotate = AUTO_ROTATE.wait;
		planeRotate = ROTATE.WAIT;
		isStartTitl = false;
		isTitlLeft = false;
		isTitlRight = false;
	}
	
	
	//自由状态
	public void getFullStateStart()
	{
		// Moves the hidden body copy under the camera's plane slot for the current plane index
		// with a zero local pose, and hides the real body and swing objects so only the copy is
		// visible.
		planeBodyClone.active = true;
		planeBodyClone.transform.parent = ((WarplaneCameraRelation)so_camera.myCamera.GetComponent(typeof(WarplaneCameraRelation))).plane[GunshipGameData.planeIndex].transform;
		planeBodyClone.transform.localPosition = Vector3.zero;
		planeBodyClone.transform.localRotation = Quaternion.identity;
		warplane.warplaneBobySelf.active = false;
		warplane.warplaneSwingSelf.active = false;
	}
	
	//自由状态
	public void getFullStateEnd()
	{	
		// Reverses getFullStateStart; the copy keeps its parent and is only hidden, and the next
		// start re-parents it.
		planeBodyClone.active = false;
		warplane.warplaneBobySelf.active = true;
		warplane.warplaneSwingSelf.active = true;
	}
	
	
	
	
	
	
	//战机返回初始姿态
	public void bringBack(){
		// Unlike reset, this keeps planeParent's position and heading and only clears pitch, roll,
		// turning and movement state.
		planeParent.SetActiveRecursively(true);
		planeUpStroy.transform.localRotation = Quaternion.identity;
		planeSelf.transform.position = planeUpStroy.transform.position;
		planeSelf.transform.localRotation = Quaternion.identity;
		planeRotate = ROTATE.WAIT;
		oldPlaneDirection = DIRECTION.WAIT;
		planeDirection = DIRECTION.WAIT;
		isStartTitl = isTitlUp = isTitlDown = isTitlLeft = isTitlRight = isUpDown = false;
		// Zeroing the tracked angles along with the identity rotations above keeps the adjust and
		// resume methods consistent with the transforms.
		forwardBackPercent = leftRightPercent = planeSelfRotateAngleGoal_UpDown = planeSelfNowRotateAngle_UpDown = planeParentRotateSpeed = planeSelfRotateAngleGoal_LeftRight = planeSelfNowRotateAngle_LeftRight = titlLeftRightData = 0f;
		titlUpDownData = SO_Operate.TITL_UP_DOWN_MIDDLE;
		upDownTitlStartTime = Time.time;
	}
	
	//重置飞机
	public void reset(){
		// Full restart: besides everything bringBack clears, it returns planeParent to the start
		// object and resets warplane.
		planeParent.SetActiveRecursively(true);
		WarplaneMine.instance.findMessage();
		planeParent.transform.localRotation = so_scene.startGo.transform.rotation;
		planeParent.transform.position = so_scene.startGo.transform.position;
		planeUpStroy.transform.localRotation = Quaternion.identity;
		planeSelf.transform.position = planeUpStroy.transform.position;
		planeSelf.transform.localRotation = Quaternion.identity;
		warplane.reset();
		planeRotate = ROTATE.WAIT;
		oldPlaneDirection = DIRECTION.WAIT;
		planeDirection = DIRECTION.WAIT;
		isStartTitl = isTitlUp = isTitlDown = isTitlLeft = isTitlRight = isUpDown = false;
		forwardBackPercent = leftRightPercent = planeSelfRotateAngleGoal_UpDown = planeSelfNowRotateAngle_UpDown = planeParentRotateSpeed = planeSelfRotateAngleGoal_LeftRight = planeSelfNowRotateAngle_LeftRight = titlLeftRightData = 0f;
		titlUpDownData = SO_Operate.TITL_UP_DOWN_MIDDLE;
		upDownTitlStartTime = Time.time;
	}
	
	
	//战机受到伤害
	public void reduceHealth(Armament.TYPE type,float damge,Vector3 weaponVel){
		if(!GunshipGameData.isGameEnd){
			// Damage is ignored until the post-revival protection time has passed; a plane with
			// bringBackCount of 0 or less takes it every time.
			if(warplane.bringBackCount <= 0 || Time.time - warplane.bringBackTime >= warplane.bringBackNoMatchTime){		//复活后的无敌时间已过
				// In teaching mode the incoming damage is replaced: at 40% health or more it
				// becomes a whole number from 5 to 9, since the int overload of Random.Range
				// excludes the upper bound, and below 40% it becomes 0.
				if(GunshipGameData.isTeach){
					if(warplane.nowHealth / warplane.allHealth >= 0.4f)
						damge = Random.Range(5,10);
					else
						damge = 0f;
				}
				warplane.nowHealth -= damge;
				uiHealth.setWarplaneHealth();
				checkHealthTeach();
				// Health is clamped to 0 before warplane.die. Otherwise the hit type picks the
				// feedback: any type other than the enum's default value gets the missile shake
				// and the health-drop effect, and the default value gets the bullet shake.
				if(warplane.nowHealth <= 0f){
					so_cameraShake.diedShake();
					SO_CameraShotFarAndNear.instance.die();
					warplane.nowHealth = 0f;
					warplane.die();
				}else if(type != default(Armament.TYPE)){
					so_cameraShake.missileShotShakeLeft();
					uiPlay.dropHealth();
				}else{
					so_cameraShake.bulletShotShake();
				}
			}
		}
	}
	
	
	
	//停止飞机移动
	public void stopPlane(){
		// Saves direction and speeds only on the first stop, so repeated calls while already
		// stopped do not restart the inertia fade.
		if(planeDirection != DIRECTION.WAIT){
			oldPlaneDirection = planeDirection;
			oldSpeed = speed;
			oldSpeedTwo = speedTwo;
			oldPlaneStartMoveTime = Time.time;						//飞机惯性开始时间
		}
		// Only speed is cleared; speedTwo keeps its value.
		speed = 0f;
		planeDirection = DIRECTION.WAIT;
		forwardBackPercent = Mathf.Lerp(forwardBackPercent,0f,percentMoveSpeed * Time.deltaTime);
		reduceSpeedLineAlpha();
		SO_Audio.instance.setPlaneSwingPitch(false);
	}
	
	//按下前后左右键
	//结合角度移动飞机
	public void moveWarplane(DIRECTION dir){
		
		SO_Audio.instance.setPlaneSwingPitch(true);
		// Timers and the inertia snapshot change only when the direction changes, so holding a key
		// keeps the acceleration curve running from planeStartMoveTime.
		if(dir != planeDirection){								//时间周期控制
			if(planeDirection != DIRECTION.WAIT ){				//不是等待状态时的运动
				oldPlaneDirection = planeDirection;
				oldSpeed = speed;
				oldSpeedTwo = speedTwo;
				oldPlaneStartMoveTime = Time.time;
			}
			planeStartMoveTime = Time.time;
			if(dir == DIRECTION.UP || 
				dir == DIRECTION.DOWN || 
				dir == DIRECTION.UP_LEFT || 
				dir == DIRECTION.UP_RIGHT || 
				dir == DIRECTION.DOWN_LEFT || 
				dir == DIRECTION.DOWN_RIGHT){
				// Zeroing the pitch rate makes adjustUpDownTitl ease it back toward 40 over the
				// next two seconds, so a new forward or backward key does not snap the pitch.
				planeSelfRotateSpeed_UpDown = 0f;
			}
		}
		
		if(dir == DIRECTION.LEFT || 
			dir == DIRECTION.UP_LEFT || 
			dir == DIRECTION.DOWN_LEFT){			//左倾斜 飞机向右转
			// Left keys set a roll goal of +30 degrees and right keys -30, both at 40 degrees per
			// second; Update carries this out through adjustLeftRightTitl for the sideways
			// directions.
			planeSelfRotateAngleGoal_LeftRight = 30f;
			planeSelfRotateSpeed_LeftRight = 40f;
		}else if(dir == DIRECTION.RIGHT || 
			dir == DIRECTION.DOWN_RIGHT || 
			dir == DIRECTION.UP_RIGHT){		//右倾斜 飞机向左转
			planeSelfRotateAngleGoal_LeftRight = -30f;
			planeSelfRotateSpeed_LeftRight = 40f;
		}
		
		
		if(dir == DIRECTION.UP || 
			dir == DIRECTION.UP_RIGHT || 
			dir == DIRECTION.UP_LEFT){
			forwardBackPercent = Mathf.Lerp(forwardBackPercent,1f,percentMoveSpeed * Time.deltaTime);
			setSpeedLine();
			if(isUpDown && titlUpDownData > SO_Operate.TITL_UP_DOWN_MIDDLE)
			{
				// Extra forward pitch runs from -5 degrees just above the stick middle to -20 at
				// TITL_UP_DOWN_MAX; below the middle the second formula gives values above 5. When
				// isUpDown is false the previous value stays.
				planeUpDownAddAngle = ((titlUpDownData - SO_Operate.TITL_UP_DOWN_MIDDLE) / (SO_Operate.TITL_UP_DOWN_MAX - SO_Operate.TITL_UP_DOWN_MIDDLE)) * -15f + -5f;
			}else if(isUpDown && titlUpDownData < SO_Operate.TITL_UP_DOWN_MIDDLE)
			{
				planeUpDownAddAngle = ((titlUpDownData - SO_Operate.TITL_UP_DOWN_MIDDLE) / (SO_Operate.TITL_UP_DOWN_MAX - SO_Operate.TITL_UP_DOWN_MIDDLE)) * -10f  + 5f;
			}
			if(dir == DIRECTION.UP_RIGHT|| 
				dir == DIRECTION.UP_LEFT)
			{
				// Diagonals get half the extra pitch, in line with their halved forward share.
				planeUpDownAddAngle /= 2f;
			}
		}else if(dir == DIRECTION.DOWN || 
			dir == DIRECTION.DOWN_LEFT || 
			dir == DIRECTION.DOWN_RIGHT){
			forwardBackPercent = Mathf.Lerp(forwardBackPercent,-1f,percentMoveSpeed * Time.deltaTime);
			planeUpDownAddAngle = 0f;
			reduceSpeedLineAlpha();
		}else{
			forwardBackPercent = Mathf.Lerp(forwardBackPercent,0f,percentMoveSpeed * Time.deltaTime);
			planeUpDownAddAngle = 0f;
			reduceSpeedLineAlpha();
		}
		// Assigned last, so the checks above compare against the previous direction.
		planeDirection = dir;
	}
	
	//按当前方向和惯性移动飞机,并检查是否出界
	public void moveWarplane(){
		// The forward vector must be refreshed before getSelfUpDownVel reads it.
		getPlaneForward();
		// Position before this frame's movement; checkWarplaneOutOfBounds receives this value.
		Vector3 _tempPos = planeParent.transform.position;
		// Key motion and inertia each get their own pitch-adjusted vector because the current and
		// previous directions can tilt it differently; afterwards planeMoveGoalDir holds the
		// previous-direction vector.
		planeMoveGoalDir = getSelfUpDownVel(warplane.planeForward,planeDirection);
		planeMoveFollowKey();
		planeMoveGoalDir = getSelfUpDownVel(warplane.planeForward,oldPlaneDirection);
		planeMoveFollowInertia();
		isOutOfBounds = so_scene.checkWarplaneOutOfBounds(_tempPos);
		// Runs after the movement so the visual offset uses the percentages updated this frame.
		planeUpStoryMove();
	}
	
	//按键方向的移动
	public void planeMoveFollowKey(){
		// Sideways speed never drops below half of rightLeftSpeed, so a sideways key moves the
		// plane at once.
		float _tempMinPercent = 0.5f;							//左右移动的最小速度比例
		float _tempTime = Time.time - planeStartMoveTime;
		switch(planeDirection){
		case DIRECTION.UP:
			// Two phases: for the first 1/accTime seconds the curve runs from 0 to forwardSpeed,
			// then 0.12 times as fast from forwardSpeed toward forwardSpeed × changeScale. With
			// accTime 2, the first phase lasts 0.5 s and the curve input reaches 1 about 4.2 s
			// after the key. Mathf.Lerp clamps its fraction, so speed stays within each phase's
			// range.
			if(_tempTime > 1f / warplane.accTime)
				speed = Mathf.Lerp(warplane.forwardSpeed,warplane.forwardSpeed * warplane.changeScale,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.12f));
			else
				speed = Mathf.Lerp(0f,warplane.forwardSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime));
			speedTwo = 0f;
			planeParent.transform.position += planeMoveGoalDir.normalized * speed * Time.deltaTime;
			break;
		case DIRECTION.DOWN:
			// Backing up has only one phase and moves against the pitch-adjusted forward vector.
			speed = Mathf.Lerp(0f,warplane.backSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime));
			planeParent.transform.position -= planeMoveGoalDir.normalized * speed * Time.deltaTime;
			speedTwo = 0f;
			break;
		case DIRECTION.LEFT:
		case DIRECTION.RIGHT:
			// Sideways uses the same two phases with a longer first phase of 1/(0.7 × accTime)
			// seconds and a second ramp at 0.16 of the rate.
			if(_tempTime > 1f / (warplane.accTime * 0.7f))
				speed = Mathf.Lerp(warplane.rightLeftSpeed,warplane.rightLeftSpeed * warplane.changeScale,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.16f));
			else
				speed = Mathf.Lerp(0f,warplane.rightLeftSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.7f));
			if(speed <= warplane.rightLeftSpeed * _tempMinPercent)
				speed = warplane.rightLeftSpeed * _tempMinPercent;
			speedTwo = 0f;
			if(planeDirection == DIRECTION.LEFT)
				planeParent.transform.position -= planeParent.transform.right * speed * Time.deltaTime;
			else
				planeParent.transform.position += planeParent.transform.right * speed * Time.deltaTime;
			break;
		case DIRECTION.UP_LEFT:
		case DIRECTION.UP_RIGHT:
		{
			if(_tempTime > 1f / (warplane.accTime * 0.7f))
				speed = Mathf.Lerp(warplane.rightLeftSpeed,warplane.rightLeftSpeed * warplane.changeScale,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.16f));
			else
				speed = Mathf.Lerp(0f,warplane.rightLeftSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.7f));
			if(_tempTime <= 1f / warplane.accTime)
				speedTwo = Mathf.Lerp(0f,warplane.forwardSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime));
			else
				speedTwo = Mathf.Lerp(warplane.forwardSpeed,warplane.forwardSpeed * warplane.changeScale,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.12f));
			if(speed <= warplane.rightLeftSpeed * _tempMinPercent)
				speed = warplane.rightLeftSpeed * _tempMinPercent;
			// Both speeds are halved and then added: speeds 10 and 20 become 5 and 10, and the
			// plane moves 15 × (forward + side) / 2 per second, about 10.6 units when the two are
			// perpendicular.
			speed /= 2f;
			speedTwo /= 2f;
			Vector3 _tempSide = planeDirection == DIRECTION.UP_LEFT ? -planeParent.transform.right : planeParent.transform.right;
			planeParent.transform.position += (planeMoveGoalDir.normalized + _tempSide) / 2f * (speed + speedTwo) * Time.deltaTime;
			break;
		}
		case DIRECTION.DOWN_LEFT:
		case DIRECTION.DOWN_RIGHT:
		{
			if(_tempTime > 1f / (warplane.accTime * 0.7f))
				speed = Mathf.Lerp(warplane.rightLeftSpeed,warplane.rightLeftSpeed * warplane.changeScale,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.16f));
			else
				speed = Mathf.Lerp(0f,warplane.rightLeftSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime * 0.7f));
			// The backward part of the back diagonals has only the single ramp.
			speedTwo = Mathf.Lerp(0f,warplane.backSpeed,planeAccCurve.Evaluate(_tempTime * warplane.accTime));
			if(speed <= warplane.rightLeftSpeed * _tempMinPercent)
				speed = warplane.rightLeftSpeed * _tempMinPercent;
			speed /= 2f;
			speedTwo /= 2f;
			Vector3 _tempSide = planeDirection == DIRECTION.DOWN_LEFT ? -planeParent.transform.right : planeParent.transform.right;
			planeParent.transform.position += (-planeMoveGoalDir.normalized + _tempSide) / 2f * (speed + speedTwo) * Time.deltaTime;
			break;
		}
		}
	}
	
	//松开按键后的惯性移动
	public void planeMoveFollowInertia(){
		// Inertia fades linearly and the fraction reaches 1 after 0.5 s: oldSpeed 20 is 10 after
		// 0.25 s and 0 from 0.5 s on.
		float _tempSlowSpeed = 2f;								//惯性衰减速度
		float _tempPercent = (Time.time - oldPlaneStartMoveTime) * _tempSlowSpeed;
		switch(oldPlaneDirection){
		case DIRECTION.UP:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			planeParent.transform.position += planeMoveGoalDir.normalized * inertiaSpeed * Time.deltaTime;
			break;
		case DIRECTION.DOWN:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			planeParent.transform.position -= planeMoveGoalDir.normalized * inertiaSpeed * Time.deltaTime;
			break;
		case DIRECTION.LEFT:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			planeParent.transform.position -= planeParent.transform.right * inertiaSpeed * Time.deltaTime;
			break;
		case DIRECTION.RIGHT:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			planeParent.transform.position += planeParent.transform.right * inertiaSpeed * Time.deltaTime;
			break;
		// Diagonals use the saved speeds without halving again, because they were already halved
		// when planeMoveFollowKey set them.
		case DIRECTION.UP_LEFT:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			inertiaSpeedTwo = Mathf.Lerp(oldSpeedTwo,0f,_tempPercent);
			planeParent.transform.position += (planeMoveGoalDir.normalized - planeParent.transform.right) / 2f * (inertiaSpeed + inertiaSpeedTwo) * Time.deltaTime;
			break;
		case DIRECTION.UP_RIGHT:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			inertiaSpeedTwo = Mathf.Lerp(oldSpeedTwo,0f,_tempPercent);
			planeParent.transform.position += (planeMoveGoalDir.normalized + planeParent.transform.right) / 2f * (inertiaSpeed + inertiaSpeedTwo) * Time.deltaTime;
			break;
		case DIRECTION.DOWN_LEFT:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			inertiaSpeedTwo = Mathf.Lerp(oldSpeedTwo,0f,_tempPercent);
			planeParent.transform.position += (-planeMoveGoalDir.normalized - planeParent.transform.right) / 2f * (inertiaSpeed + inertiaSpeedTwo) * Time.deltaTime;
			break;
		case DIRECTION.DOWN_RIGHT:
			inertiaSpeed = Mathf.Lerp(oldSpeed,0f,_tempPercent);
			inertiaSpeedTwo = Mathf.Lerp(oldSpeedTwo,0f,_tempPercent);
			planeParent.transform.position += (-planeMoveGoalDir.normalized + planeParent.transform.right) / 2f * (inertiaSpeed + inertiaSpeedTwo) * Time.deltaTime;
			break;
		}
	}
	
	//移动速度
	public void getPlaneNowSpeed(){
		// warplane.currentSpeed is rewritten here only while out of bounds; otherwise this method
		// leaves it unchanged.
		if(isOutOfBounds){
			warplane.currentSpeed = Vector3.zero;
			if(isTitlLeft || isTitlRight){
				// Sideways term from turning: a yaw rate of 90 gives 90 / (2π) × 1.5 ≈ 21.5 along
				// -right, and a negative rate flips it.
				warplane.currentSpeed = -planeParent.transform.right * (planeParentRotateSpeed / (2 * Mathf.PI) * 1.5f);
			}
			
			// Same direction cases as planeMoveFollowKey, but the diagonals here use the plain sum
			// of the two vectors, with no averaging.
			planeMoveGoalDir = getSelfUpDownVel(warplane.planeForward,planeDirection);
			switch(planeDirection){
			case DIRECTION.UP:
				warplane.currentSpeed += planeMoveGoalDir.normalized * speed;
				break;
			case DIRECTION.DOWN:
				warplane.currentSpeed -= planeMoveGoalDir.normalized * speed;
				break;
			case DIRECTION.LEFT:
				warplane.currentSpeed -= planeParent.transform.right * speed;
				break;
			case DIRECTION.RIGHT:
				warplane.currentSpeed += planeParent.transform.right * speed;
				break;
			case DIRECTION.UP_LEFT:
				warplane.currentSpeed += (planeMoveGoalDir.normalized - planeParent.transform.right) * (speed + speedTwo);
				break;
			case DIRECTION.UP_RIGHT:
				warplane.currentSpeed += (planeMoveGoalDir.normalized + planeParent.transform.right) * (speed + speedTwo);
				break;
			case DIRECTION.DOWN_LEFT:
				warplane.currentSpeed += (-planeMoveGoalDir.normalized - planeParent.transform.right) * (speed + speedTwo);
				break;
			case DIRECTION.DOWN_RIGHT:
				warplane.currentSpeed += (-planeMoveGoalDir.normalized + planeParent.transform.right) * (speed + speedTwo);
				break;
			}
			planeMoveGoalDir = getSelfUpDownVel(warplane.planeForward,oldPlaneDirection);
			switch(oldPlaneDirection){
			case DIRECTION.UP:
				warplane.currentSpeed += planeMoveGoalDir.normalized * inertiaSpeed;
				break;
			case DIRECTION.DOWN:
				warplane.currentSpeed -= planeMoveGoalDir.normalized * inertiaSpeed;
				break;
			case DIRECTION.LEFT:
				warplane.currentSpeed -= planeParent.transform.right * inertiaSpeed;
				break;
			case DIRECTION.RIGHT:
				warplane.currentSpeed += planeParent.transform.right * inertiaSpeed;
				break;
			case DIRECTION.UP_LEFT:
				warplane.currentSpeed += (planeMoveGoalDir.normalized - planeParent.transform.right) * (inertiaSpeed + inertiaSpeedTwo);
				break;
			case DIRECTION.UP_RIGHT:
				warplane.currentSpeed += (planeMoveGoalDir.normalized + planeParent.transform.right) * (inertiaSpeed + inertiaSpeedTwo);
				break;
			case DIRECTION.DOWN_LEFT:
				warplane.currentSpeed += (-planeMoveGoalDir.normalized - planeParent.transform.right) * (inertiaSpeed + inertiaSpeedTwo);
				break;
			case DIRECTION.DOWN_RIGHT:
				warplane.currentSpeed += (-planeMoveGoalDir.normalized + planeParent.transform.right) * (inertiaSpeed + inertiaSpeedTwo);
				break;
			}
			// The summed key, inertia and turning terms are halved.
			warplane.currentSpeed = warplane.currentSpeed * 0.5f;
		}
	}
	
	//飞机向前方运动
	public void getPlaneForward(){
		// The aim object's position is read as viewport coordinates with depth 10, which gives a
		// world point 10 units in front of the camera; forward runs from the camera's position to
		// that point, so it follows the aim on screen.
		Vector3 planeScenePos = so_camera.myCamera.ViewportToWorldPoint(so_aim.aimParentGo.transform.position + new Vector3(0,0,10));
		Vector3 planeSelfPos = so_camera.transform.position;
		warplane.planeForward = planeScenePos - planeSelfPos;
	}
	
	//按飞行方向调整飞机上下角度速度
	public Vector3 getSelfUpDownVel(Vector3 vel,DIRECTION dir){
		// Dead zone of 0.06 around the stick middle for forward flight; inside it the vertical
		// part is flattened to 0.
		float _tempMin = 0.06f;
		if(dir == DIRECTION.UP || 
			dir == DIRECTION.UP_LEFT || 
			dir == DIRECTION.UP_RIGHT){
			// Only y is replaced, scaled by the horizontal length L of vel: y = -0.6 L at
			// TITL_UP_DOWN_MAX and 1.25 L at TITL_UP_DOWN_MIN, with a linear ramp from the edge of
			// the dead zone.
			if(titlUpDownData >= SO_Operate.TITL_UP_DOWN_MIDDLE){
				if(titlUpDownData - SO_Operate.TITL_UP_DOWN_MIDDLE <= _tempMin){
					vel = new Vector3(vel.x,0f,vel.z);
				}else{
					vel = new Vector3(vel.x,-Mathf.Sqrt(vel.x * vel.x + vel.z * vel.z) * (titlUpDownData - SO_Operate.TITL_UP_DOWN_MIDDLE - _tempMin) / (SO_Operate.TITL_UP_DOWN_MAX - SO_Operate.TITL_UP_DOWN_MIDDLE - _tempMin) * 0.6f,vel.z);
				}
			}else{
				if(SO_Operate.TITL_UP_DOWN_MIDDLE - titlUpDownData <= _tempMin){
					vel = new Vector3(vel.x,0f,vel.z);
				}else{
					vel = new Vector3(vel.x,Mathf.Sqrt(vel.x * vel.x + vel.z * vel.z) * (titlUpDownData + _tempMin - SO_Operate.TITL_UP_DOWN_MIDDLE) / (SO_Operate.TITL_UP_DOWN_MIN + _tempMin - SO_Operate.TITL_UP_DOWN_MIDDLE) * 1.25f,vel.z);
				}
			}
			
			
			
			// Diagonals keep half the vertical part, in line with their halved forward share.
			if(dir != DIRECTION.UP){
				vel = new Vector3(vel.x,vel.y / 2f,vel.z);
			}
			return vel;
		}else if(dir == DIRECTION.DOWN || 
			dir == DIRECTION.DOWN_LEFT || 
			dir == DIRECTION.DOWN_RIGHT){
			// Backing up has no dead zone; the vertical part is 0.15 or 0.3 of L times the
			// normalised stick offset. Callers subtract this vector, so its vertical effect is
			// reversed.
			if(titlUpDownData <= SO_Operate.TITL_UP_DOWN_MIDDLE){
				vel = new Vector3(vel.x,-Mathf.Sqrt(vel.x * vel.x + vel.z * vel.z) * (titlUpDownData - SO_Operate.TITL_UP_DOWN_MIDDLE) / (SO_Operate.TITL_UP_DOWN_MAX - SO_Operate.TITL_UP_DOWN_MIDDLE) * 0.15f,vel.z);
			}else{
				vel = new Vector3(vel.x,-Mathf.Sqrt(vel.x * vel.x + vel.z * vel.z) * (titlUpDownData - SO_Operate.TITL_UP_DOWN_MIDDLE) / (SO_Operate.TITL_UP_DOWN_MAX - SO_Operate.TITL_UP_DOWN_MIDDLE) * 0.3f,vel.z);
			}
			
			if(dir != DIRECTION.DOWN){
				vel = new Vector3(vel.x,vel.y / 2f,vel.z);
			}
		}
		// WAIT, LEFT and RIGHT return vel unchanged.
		return vel;
	}
	
	
	
	//飞机艏对齐
	public void adjustLeftRightTitl(){
		// Steps the roll toward its goal at the current rate and snaps the last partial step, so
		// the tracked angle ends exactly equal to the goal, which Update's sway relies on.
		// Example: goal 30 at rate 40 with 0.02 s frames moves 0.8 degrees per frame and arrives
		// after about 0.75 s.
		float _tempRotateGoal = planeSelfRotateAngleGoal_LeftRight - planeSelfNowRotateAngle_LeftRight;
		if(Mathf.Abs(_tempRotateGoal) > planeSelfRotateSpeed_LeftRight * Time.deltaTime){
			if(_tempRotateGoal > 0){
				// A positive tracked angle means a negative rotation about PLANE_LEFT_RIGHT_AXIS;
				// resumeLeftRightTitl keeps the same sign convention.
				planeSelf.transform.Rotate(PLANE_LEFT_RIGHT_AXIS,-planeSelfRotateSpeed_LeftRight * Time.deltaTime);
				planeSelfNowRotateAngle_LeftRight += planeSelfRotateSpeed_LeftRight * Time.deltaTime;
			}else{
				planeSelf.transform.Rotate(PLANE_LEFT_RIGHT_AXIS,planeSelfRotateSpeed_LeftRight * Time.deltaTime);
				planeSelfNowRotateAngle_LeftRight -= planeSelfRotateSpeed_LeftRight * Time.deltaTime;
			}
		}else if(_tempRotateGoal != 0){
			planeSelf.transform.Rotate(PLANE_LEFT_RIGHT_AXIS,-_tempRotateGoal);
			planeSelfNowRotateAngle_LeftRight = planeSelfRotateAngleGoal_LeftRight;
		}
	}
	
	public void adjustUpDownTitl(){
		// The rate eases back toward 40 with a fraction of (now - planeStartMoveTime) × 0.5, which
		// reaches 1 two seconds after the last direction change.
		planeSelfRotateSpeed_UpDown = Mathf.Lerp(planeSelfRotateSpeed_UpDown,40f,(Time.time - planeStartMoveTime) * 0.5f);
		// Same stepping and snapping as adjustLeftRightTitl, applied to pitch on planeUpStroy.
		float _tempRotateGoal = planeSelfRotateAngleGoal_UpDown - planeSelfNowRotateAngle_UpDown;
		if(Mathf.Abs(_tempRotateGoal) > planeSelfRotateSpeed_UpDown * Time.deltaTime){
			if(_tempRotateGoal > 0){
				planeUpStroy.transform.Rotate(PLANE_UP_DOWN_AXIS,-planeSelfRotateSpeed_UpDown * Time.deltaTime);
				planeSelfNowRotateAngle_UpDown += planeSelfRotateSpeed_UpDown * Time.deltaTime;
			}else{
				planeUpStroy.transform.Rotate(PLANE_UP_DOWN_AXIS,planeSelfRotateSpeed_UpDown * Time.deltaTime);
				planeSelfNowRotateAngle_UpDown -= planeSelfRotateSpeed_UpDown * Time.deltaTime;
			}
		}else if(_tempRotateGoal != 0){
			planeUpStroy.transform.Rotate(PLANE_UP_DOWN_AXIS,-_tempRotateGoal);
			planeSelfNowRotateAngle_UpDown = planeSelfRotateAngleGoal_UpDown;
		}
	}
	
	//反艏对齐
	public void resumeLeftRightTitl(){
		// Undoes the tracked roll in steps at the current roll rate, which may still be the slow 5
		// degrees per second left by the sway in Update, then rotates by the exact remainder and
		// zeroes the tracked angle.
		if(planeSelfNowRotateAngle_LeftRight != 0){
			if(Mathf.Abs(planeSelfNowRotateAngle_LeftRight) >= planeSelfRotateSpeed_LeftRight * Time.deltaTime){
				if(planeSelfNowRotateAngle_LeftRight > 0){
					planeSelf.transform.Rotate(PLANE_LEFT_RIGHT_AXIS,planeSelfRotateSpeed_LeftRight * Time.deltaTime);
					planeSelfNowRotateAngle_LeftRight -= planeSelfRotateSpeed_LeftRight * Time.deltaTime;
				}else{
					planeSelf.transform.Rotate(PLANE_LEFT_RIGHT_AXIS,-planeSelfRotateSpeed_LeftRight * Time.deltaTime);
					planeSelfNowRotateAngle_LeftRight += planeSelfRotateSpeed_LeftRight * Time.deltaTime;
				}
			}else{
				planeSelf.transform.Rotate(PLANE_LEFT_RIGHT_AXIS,planeSelfNowRotateAngle_LeftRight);
				planeSelfNowRotateAngle_LeftRight = 0;
			}
		}
	}
	
	//翼对齐
	public void resumeUpDownTitl()
	{
		// Pitch counterpart of resumeLeftRightTitl, at the rate adjustUpDownTitl last set.
		if(planeSelfNowRotateAngle_UpDown != 0)
		{
			if(Mathf.Abs(planeSelfNowRotateAngle_UpDown) >= planeSelfRotateSpeed_UpDown * Time.deltaTime)
			{
				if(planeSelfNowRotateAngle_UpDown > 0f)
				{
					planeUpStroy.transform.Rotate(PLANE_UP_DOWN_AXIS,planeSelfRotateSpeed_UpDown * Time.deltaTime);
					planeSelfNowRotateAngle_UpDown -= planeSelfRotateSpeed_UpDown * Time.deltaTime;
				}else
				{
					planeUpStroy.transform.Rotate(PLANE_UP_DOWN_AXIS,-planeSelfRotateSpeed_UpDown * Time.deltaTime);
					planeSelfNowRotateAngle_UpDown += planeSelfRotateSpeed_UpDown * Time.deltaTime;
				}
			}else
			{
				planeUpStroy.transform.Rotate(PLANE_UP_DOWN_AXIS,planeSelfNowRotateAngle_UpDown);
				planeSelfNowRotateAngle_UpDown = 0;
			}
		}
	}
	
	//前后动作时飞机的前后位置偏移
	public void planeUpStoryMove()
	{
		Vector3 _tempVel = Vector3.zero;
		
		// In full state the offset is zero.
		if(!GunshipGameData.isFullState)
		{
			// Each offset scales a marker's local position by the size of the percentage:
			// forwardBackPercent -0.5 gives 0.5 × planeBackMove.localPosition, and left-right
			// works the same way.
			if(forwardBackPercent >= 0f)
				_tempVel += planeForwardMove.localPosition * forwardBackPercent;
			else
				_tempVel += -planeBackMove.localPosition * forwardBackPercent;
			
			if(leftRightPercent >= 0f)
				_tempVel += planeLeftMove.localPosition * leftRightPercent;
			else
				_tempVel += -planeRightMove.localPosition * leftRightPercent;
		}
		planeUpStroy.transform.localPosition = _tempVel;
	}
	

	//紧急避险
	public void avoid()
	{
	}
	
	
	
	//设置加速线
	public void setSpeedLine()
	{
		// Runs only when SO_MobileLayer reports speed lines are available.
		if(SO_MobileLayer.checkHaveSpeedLine())
		{
			speedLineParent.transform.position = planeSelf.transform.position;
			speedLineParent.transform.rotation = planeUpStroy.transform.rotation;
			// Speed as a multiple of half forwardSpeed; lines appear from 1.2. Alpha is 0 at 1.2
			// and 1 at changeScale, so with changeScale 2 a value of 1.6 gives alpha 0.5 and a
			// tint alpha of 0.15.
			float _tempPercent = warplane.currentSpeed.magnitude * 2f / warplane.forwardSpeed;
			if(_tempPercent < 1.2f)
			{
				speedLineParent.SetActiveRecursively(false);
				speedLineAlpha = 0f;
			}else
			{
				speedLineParent.SetActiveRecursively(true);
				speedLineAlpha = 1f - ((warplane.changeScale - _tempPercent) / (warplane.changeScale - 1.2f));
				speedLineMaterial.SetColor("_TintColor",new Color(1f,1f,1f,speedLineAlpha * 0.3f));
				speedLineMove.speed = _tempPercent * 0.8f;  
			}
		}
	}
	
	//缩小加速线
	public void reduceSpeedLineAlpha()
	{
		if(SO_MobileLayer.checkHaveSpeedLine())
		{
			// Fades by a factor of 4 × deltaTime per call and hides the lines once alpha drops
			// below 0.1; position, rotation, scroll speed and tint are still refreshed on every
			// call.
			speedLineAlpha = Mathf.Lerp(speedLineAlpha,0f,4 * Time.deltaTime);
			if(speedLineAlpha < 0.1f)
			{
				speedLineAlpha = 0f;
				speedLineParent.SetActiveRecursively(false);
			}
			speedLineParent.transform.position = planeSelf.transform.position;
			speedLineParent.transform.rotation = planeUpStroy.transform.rotation;
			float _tempPercent = warplane.currentSpeed.magnitude * 2f / warplane.forwardSpeed;
			speedLineMove.speed = _tempPercent * 0.8f;  
			speedLineMaterial.SetColor("_TintColor",new Color(1f,1f,1f,speedLineAlpha * 0.3f));
		}
	}
	

	//重要函数
	//放在脚本update中，实现实时刷新
	//设置模型的倾斜偏移
	//移动飞机
	void Update () {
		// Nothing moves or turns once the game has ended.
		if(!GunshipGameData.isGameEnd){
			// With no sideways key the roll levels out, but only while the sway is in wait, so
			// leveling does not fight the automatic sway.
			if(planeDirection != DIRECTION.LEFT && 
				planeDirection != DIRECTION.RIGHT && 
				planeDirection != DIRECTION.DOWN_RIGHT && 
				planeDirection != DIRECTION.DOWN_LEFT && 
				planeDirection != DIRECTION.UP_LEFT && 
				planeDirection != DIRECTION.UP_RIGHT){
				if(leftRightAutoRotate == AUTO_ROTATE.wait){					//等待状态时回正
					resumeLeftRightTitl();
				}
			}else{		//艏对齐状态
				// Sideways keys drive the roll to the ±30 goal set by moveWarplane(DIRECTION).
				adjustLeftRightTitl();
			}
			if(isTitlLeft || isTitlRight){
				// Yaws the whole plane at the stick rate; Transform.Rotate treats the axis as
				// local by default.
				planeParent.transform.Rotate(planeParent.transform.up,-planeParentRotateSpeed * Time.deltaTime);
				if(!GunshipGameData.isTeach){
					// Automatic sway, skipped in teaching mode: once the same side has been held
					// for 0.4 s with no sideways key, the roll rate drops to 5 and the plane banks
					// to -20 for left or +20 for right, returns to 0, then waits again.
					if(Time.time - leftRightTitlStartTime > autoRotateWaitTime){					//开始自动转身
						if(planeDirection != DIRECTION.LEFT && 
							planeDirection != DIRECTION.RIGHT && 
							planeDirection != DIRECTION.DOWN_RIGHT && 
							planeDirection != DIRECTION.DOWN_LEFT && 
							planeDirection != DIRECTION.UP_LEFT && 
							planeDirection != DIRECTION.UP_RIGHT){
							planeSelfRotateSpeed_LeftRight = 5f;			//慢慢转身
							if(leftRightAutoRotate == AUTO_ROTATE.wait){
								if(isTitlLeft){
									planeSelfRotateAngleGoal_LeftRight = -20f;
								}else{
									planeSelfRotateAngleGoal_LeftRight = 20f;
								}
								leftRightAutoRotate = AUTO_ROTATE.startAutoRotate;
							}else if(leftRightAutoRotate == AUTO_ROTATE.startAutoRotate){
								// Exact float equality works because adjustLeftRightTitl assigns
								// the goal to the tracked angle on its final step.
								if(planeSelfRotateAngleGoal_LeftRight == planeSelfNowRotateAngle_LeftRight){		//最大角度转身
									planeSelfRotateAngleGoal_LeftRight = 0f;
									leftRightAutoRotate = AUTO_ROTATE.resumeAutoRotate;
								}
							}else{
								if(planeSelfRotateAngleGoal_LeftRight == planeSelfNowRotateAngle_LeftRight){		//转身回正
									leftRightAutoRotate = AUTO_ROTATE.wait;
									// Backdating the timer sets a random pause before the next
									// sway: with r between -0.2 and 0.2, the check passes once r
									// seconds have passed, so at once when r is negative and after
									// up to 0.2 s otherwise.
									leftRightTitlStartTime = Time.time - autoRotateWaitTime + Random.Range(-autoRotateWaitTime / 2,autoRotateWaitTime / 2);			//自动回正等待时的随机因子
								}
							}
							adjustLeftRightTitl();
						}else{
							// A sideways key cancels the sway and restarts its timer.
							leftRightTitlStartTime = Time.time;
							leftRightAutoRotate = AUTO_ROTATE.wait;
						}
					}else if(planeDirection != DIRECTION.WAIT){
						leftRightTitlStartTime = Time.time;
						leftRightAutoRotate = AUTO_ROTATE.wait;
					}
				}
			}
			
			
			if(isUpDown){
				adjustUpDownTitl();
			}else{
				resumeUpDownTitl();
			}
			
			// Movement runs after the rotations so it uses this frame's heading; the speed
			// estimate and then the camera follow the moved plane.
			moveWarplane();
			getPlaneNowSpeed();
			so_camera.setCamera();
		}
	}
}
