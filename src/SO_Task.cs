/*
 * Tracks a level's tasks and decides when the level is won or lost. init reads the level's rows
 * from TaskCvsReader, fills the parallel lists in allTask and the per-type task records, then
 * loads and shows the level's task objects. Progress arrives in taskAllData as a coin count,
 * reached place ids and per-id death tallies from addAIDie, and the polled checkTask() compares it
 * with each task's target. In concurrent mode every task still DOING is checked on each call;
 * otherwise only the task at nowMissionIndex is checked, and completeThisTask advances that index.
 * Results go through taskFail or taskSuccess, which the isOver flag lets reach commonEnd once
 * until reset clears state and runs init again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Serialization;

/// <summary>
/// Awake stores the component in the static instance, so the last one to awake is the one the
/// SO_Task.instance calls reach.
/// </summary>
public class SO_Task : MonoBehaviour {
	/// <summary>
	/// With default numbering DOING is 0, FAILD is 1 and SUCCESS is 2, which is the 0/1/2 meaning
	/// given for missionIsComplete.
	/// </summary>
	public enum TASK_COMPLETE {
		DOING,
		FAILD,
		SUCCESS,
	};//任务三种状态

	public enum TASK_TYPE {
		/// <summary>
		/// Numbering starts at 1, so the six types take the values 1 to 6 and default(TASK_TYPE),
		/// which is 0, names no member.
		/// </summary>
		COLLECT=1,
		TARGET_PLACE,
		DIE_TARGET,
		DIE_ALL_NUMBER,
		PROTECT,
		CONVOY_PROTECT_GROUNP,
	};

	[System.Serializable]
	public class AllTask{//所有任务通用的内容
		public bool isMissionConcurrent;//是否为并行任务
		/// <summary>
		/// Read and advanced only on the sequential path; reset puts it back to 0.
		/// </summary>
		public int nowMissionIndex;//如果为非并行任务 nowMissionIndex = nowMissionIndex +1  当前任务编号
		public TASK_COMPLETE isAllComplete;//是否全部完成
		/// <summary>
		/// init adds 3 to a non-zero level limit, and a PROTECT or CONVOY_PROTECT_GROUNP row
		/// replaces it with that task's own time plus 3.
		/// </summary>
		public float limitTime;//限定时间 如果有连续任务 取最后一个任务 如果无限定时间为0
		/// <summary>
		/// missionType, missionDes and missionIsComplete are indexed together by task position, and
		/// init appends one entry to each per row, so all three always have the same length.
		/// </summary>
		public List<TASK_TYPE> missionType=new List<TASK_TYPE>();//任务种类
		public List<string> missionDes=new List<string> ();//任务的文字描述 方便上层显示
		public List<TASK_COMPLETE> missionIsComplete=new List<TASK_COMPLETE>();//任务完成情况 0表示未完成 1表示失败 2表示成功
	}
	[FormerlySerializedAs("allMission")]
	public AllTask allTask=new AllTask();

	//收集任务
	[System.Serializable]
	public class CollectTask{//收集任务 上层通过 coinCount判断玩家是否吃到物品数量 没有吃到 就给予提示
		public Picker.TYPE id;// 0金币 1燃料箱 2信息泄露U盘 3芯片
		public int num;//数量
	}
	[FormerlySerializedAs("collectMission")]
	public CollectTask collectTask=new CollectTask();//收集任务 玩家收到物品数量记录写入coinCount

	//瞄准地点
	[System.Serializable]
	public class AimPlaceTask{//瞄准目标任务
		/// <summary>
		/// A task of this kind counts as done when the number of matches against
		/// reachTargetPlaceList equals placeId.Count.
		/// </summary>
		public List<int> placeId=new List<int>();//地点的标识编号
		public float time;//瞄准时间
	}
	[FormerlySerializedAs("targetPlaceMissionList")]
	public List<AimPlaceTask> targetPlaceTaskList=new List<AimPlaceTask> ();
	/// <summary>
	/// Cursor into targetPlaceTaskList: it is zeroed and stepped in the concurrent loop of
	/// checkTask, or recomputed from a task position by getThisTaskToAimPlaceTaskCount.
	/// </summary>
	private int targetPlaceMissionCount;//地点任务数量

	//杀死敌人的任务
	[System.Serializable]
	public class DieAllTask {
		public List<int> idList=new List<int> ();//种类
		public int number;//总共要杀死的数量
	}
	[FormerlySerializedAs("dieAllMission")]
	public DieAllTask dieAllTask = new DieAllTask ();//总共要杀死的种类 和数量

	[System.Serializable]
	public class DieAimTask {
		public int id;//种类
		public int number;//要杀死的数量
	}
	[FormerlySerializedAs("dieTargetMissionList")]
	public List<DieAimTask> dieAimTaskList=new List<DieAimTask>();//杀死目标任务

	//保护目标
	[System.Serializable]
	public class ProtectAimTask {
		public List<int> idList=new List<int> ();//种类
		public int number;//要存活的数量
		public float time;//保护时间
	}
	[FormerlySerializedAs("protectTargetMission")]
	public ProtectAimTask protectAimTask = new ProtectAimTask ();

	//保护护送队伍到达指定地点
	[System.Serializable]
	public class ConvoyGrounpTask {
		public int id;
		public int number;//保护护送小队 其中有number人以上完好无损
		public float time;//规定时间
	}
	[FormerlySerializedAs("convoyGrounpMission")]
	public ConvoyGrounpTask convoyGrounpTask=new ConvoyGrounpTask();

	//杀死人的任务
	[System.Serializable]
	public class DieCount {
		/// <summary>
		/// The two lists are read as pairs: dieCountList[i] is the tally for dieIDList[i], and
		/// addAIDie keeps each id at most once.
		/// </summary>
		public List<int> dieIDList=new List<int>();
		public List<int> dieCountList =new List<int>();
	}

	//任务存储信息 当前数据
	[System.Serializable]
	public class TaskAllData {
		/// <summary>
		/// Every collect branch of checkTask compares this one counter against CollectTask.num,
		/// whatever the item type.
		/// </summary>
		public int coinCount;//吃到金币的数量
		public List<int> reachTargetPlaceList = new List<int> ();//已经达到的目的地列表

		public DieCount enemyDie=new DieCount();//杀死敌人的任务 根据id统计杀死数量
		public DieCount friendlyDie=new DieCount();//被杀死的友军任务 根据id统计被杀死数量
	}
	[FormerlySerializedAs("convoyGrounpMission")]
	public TaskAllData taskAllData=new TaskAllData ();

	//统计一项任务类型的个数
	public void getThisTaskToCommonCount(ref int count,TASK_TYPE type,int index){
		count = 0;
		for (int i = 0; i <=index; i++) {//获得杀死指定目标的任务数量
			if (allTask.missionType [i] == type) {
				count++;
			}
		}
	}

	//统计目标任务队列中是第几个杀死指定目标任务
	public int getThisTaskToDieAimtTaskCount(int index){
		dieAimTaskCount = 0;
		getThisTaskToCommonCount (ref dieAimTaskCount, TASK_TYPE.DIE_TARGET, index);
		return dieAimTaskCount - 1;
	}

	//统计目标任务队列中是第几个瞄准地点任务
	public int getThisTaskToAimPlaceTaskCount(int index){
		targetPlaceMissionCount = 0;
		getThisTaskToCommonCount (ref targetPlaceMissionCount, TASK_TYPE.TARGET_PLACE, index);
		return targetPlaceMissionCount - 1;
	}

	//杀死敌人方单位的数量记录
	public void addAIDie(int index,bool isFriendly){
		DieCount dieCount=null;
		if (isFriendly) {
			dieCount = taskAllData.friendlyDie;
		} else {
			dieCount = taskAllData.enemyDie;
		}
		bool isHave = false;
		for (int i = 0; i < dieCount.dieIDList.Count; i++) {
			if (dieCount.dieIDList [i] == index) {
				dieCount.dieCountList[i]++;
				isHave = true;
				break;
			}
		}
		if (!isHave) {
			dieCount.dieIDList.Add (index);
			dieCount.dieCountList.Add (1);
		}

	}

	//单独任务的完成情况
	public int getSingleTaskProgress(AimPlaceTask mission){
		int count = 0;
		for (int i = 0; i < taskAllData.reachTargetPlaceList.Count; i++) {
			for (int j = 0; j < mission.placeId.Count; j++) {
				if (taskAllData.reachTargetPlaceList [i] == mission.placeId [j]) {
					count ++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Adds the enemy kill tallies of every id in idList. For example, idList [2,4] with enemy
	/// tallies 2→3 and 4→1 gives 4.
	/// </summary>
	public int getSingleTaskProgress(DieAllTask mission){
		int count = 0;
		for (int i = 0; i < taskAllData.enemyDie.dieIDList.Count; i++) {
			for (int j = 0; j < mission.idList.Count; j++) {
				if (taskAllData.enemyDie.dieIDList [i] == mission.idList [j]) {
					count += taskAllData.enemyDie.dieCountList [i];
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the enemy kill tally for the one id, or 0 if that id has not died yet.
	/// </summary>
	public int getSingleTaskProgress(DieAimTask mission){
		int count = 0;
		for (int i = 0; i < taskAllData.enemyDie.dieIDList.Count; i++) {
			if (taskAllData.enemyDie.dieIDList [i] == mission.id) {
				count += taskAllData.enemyDie.dieCountList [i];
			}
		}
		return count;
	}

	/// <summary>
	/// Adds the friendly death tallies of the protected ids, so a higher value is worse for the
	/// player.
	/// </summary>
	public int getSingleTaskProgress(ProtectAimTask mission){
		int count = 0;
		for (int i = 0; i < taskAllData.friendlyDie.dieIDList.Count; i++) {

			for (int j = 0; j < mission.idList.Count; j++) {
				if (taskAllData.friendlyDie.dieIDList [i] == mission.idList [j]) {
					count += taskAllData.friendlyDie.dieCountList [i];
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Adds deaths of the convoy id from both the enemy and the friendly tally.
	/// </summary>
	public int getSingleTaskProgress(ConvoyGrounpTask mission){
		int count = 0;
		for (int i = 0; i < taskAllData.enemyDie.dieIDList.Count; i++) {
			if (taskAllData.enemyDie.dieIDList [i] == mission.id) {
				count += taskAllData.enemyDie.dieCountList [i];
			}
		}
		for (int i = 0; i < taskAllData.friendlyDie.dieIDList.Count; i++) {
			if (taskAllData.friendlyDie.dieIDList [i] == mission.id) {
				count += taskAllData.friendlyDie.dieCountList [i];
			}
		}
		return count;
	}

	/// <summary>
	/// Each overload returns true once progress reaches number, so a number of 0 is met at once.
	/// </summary>
	public bool checkSingleTaskComplete(DieAllTask mission){//完成条件 杀死死亡列表中数量值的敌人
		if (getSingleTaskProgress (mission) >= mission.number) {
			return true;
		}
		return false;
	}
	public bool checkSingleTaskComplete(DieAimTask mission){//完成条件 杀死指定敌人
		if (getSingleTaskProgress (mission) >= mission.number) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// For this overload true means the protected deaths reached the limit, and checkTask turns
	/// that into FAILD.
	/// </summary>
	public bool checkSingleTaskComplete(ProtectAimTask mission){//完成条件 保护目标死亡数量达到规定值
		if (getSingleTaskProgress (mission) >=mission.number) {
			return true;
		}
		return false;
	}
	public bool checkSingleTaskComplete(ConvoyGrounpTask mission){//完成条件 护送目标死亡数量达到规定值
		if (getSingleTaskProgress (mission) >= mission.number) {
			return true;
		}
		return false;
	}

	//非并行任务完成时的转换
	public void completeThisTask(int index){
		if (allTask.missionIsComplete [index] != TASK_COMPLETE.SUCCESS) {
			taskFail ();
		} else {
			if (!allTask.isMissionConcurrent) {//如果任务不是并行
				// The test uses nowMissionIndex rather than the index argument; on the sequential
				// path checkTask passes nowMissionIndex.
				if (allTask.nowMissionIndex == allTask.missionType.Count-1) {//当前完成任务为队列中最后一个任务
					allTask.isAllComplete=TASK_COMPLETE.SUCCESS;//任务完成为成功
				} else {
					// The index is raised before the UI, the AI groups and postTaskObj are told,
					// so they all read the new current task.
					allTask.nowMissionIndex++;//任务推进到下一个
					UI_Task.instance.showNotConcurrentTask(allTask.nowMissionIndex,false);
					Hostile_AI.instance.setGrounpFlushed();
					Friendly_AI.instance.setGrounpFlushed();
					postTaskObj ();
					SO_Teach.instance.taskOneComplete();
				}
			} else {//如果任务是并行
				// Starts from SUCCESS and drops to DOING on the first unfinished entry. For
				// example, [SUCCESS, DOING] gives DOING and [SUCCESS, SUCCESS] gives SUCCESS.
				TASK_COMPLETE taskOver=TASK_COMPLETE.SUCCESS;
				for (int i = 0; i < allTask.missionIsComplete.Count; i++) {
					if(allTask.missionIsComplete[i]==TASK_COMPLETE.DOING){
						taskOver=TASK_COMPLETE.DOING;
						break;
					}
				}
				allTask.isAllComplete=taskOver;
			}
			//如果任务完成 游戏状态为完成
			if (allTask.isAllComplete == TASK_COMPLETE.SUCCESS) {
				taskSuccess();
			}
		}
	}

	//检查单项任务是不是完成了
	public bool checkTask(int index){
		// Throws if index is outside missionIsComplete.
		return allTask.missionIsComplete [index] == TASK_COMPLETE.SUCCESS;
	}

	//放到updata里面 检查任务完成情况方法
	public void checkTask(){
		if (GunshipGameData.gameCompleteTask == 0) {
				if (allTask.isMissionConcurrent) {//并行任务
					// Both cursors restart on every call so that the k-th TARGET_PLACE task maps
					// to targetPlaceTaskList[k] and the k-th DIE_TARGET task to dieAimTaskList[k].
					targetPlaceMissionCount = dieAimTaskCount = 0;
					for (int i = 0; i < allTask.missionType.Count; i++) {//并行情况 遍历全部任务
						// Item types outside the four branches below are never marked done here.
						if (allTask.missionType [i] == TASK_TYPE.COLLECT) {//收集任务
							CollectTask mission = collectTask;
							if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {//如果当前任务为进行中
								if (mission.id == Picker.TYPE.coin) {//金币
									if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
										allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//将任务设置为成功
										completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
									}
								} else if (mission.id == Picker.TYPE.oilBox) {//燃料箱
									if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
										allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//将任务设置为成功
										completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
									}
								}else if (mission.id == Picker.TYPE.message) {//信息键
									if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
										allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//将任务设置为成功
										completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
									}
								}else if ( mission.id == Picker.TYPE.smallChip) {//芯片
									if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
										allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//将任务设置为成功
										completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
									}
								}
							}
						} else if (allTask.missionType [i] == TASK_TYPE.TARGET_PLACE) {//瞄准目标的任务
							// The cursor steps before the DOING test, so finished tasks still keep
							// later tasks aligned with their list entries.
							AimPlaceTask mission = targetPlaceTaskList [targetPlaceMissionCount++];
							if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {//如果当前任务为进行中
								// Uses equality, not >=, against the number of target places.
								if (getSingleTaskProgress (mission) == mission.placeId.Count) {//查找瞄准地点到达列表中 进度条目 == 瞄准地点任务列表条目 证明完成
									allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//完成任务
									completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
								}
							}
						} else if (allTask.missionType [i] == TASK_TYPE.DIE_ALL_NUMBER) {//杀死所有指定 常规任务
							DieAllTask mission = dieAllTask;
							if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {//如果当前任务为进行中
								if (checkSingleTaskComplete (dieAllTask)) {//检查当前任务是否完成
									allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//完成任务
									completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
								}
							}
						} else if (allTask.missionType [i] == TASK_TYPE.DIE_TARGET) {//杀死指定id的敌人 常规任务
							DieAimTask mission = dieAimTaskList [dieAimTaskCount++];
							if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {//如果当前任务为进行中
								if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
									allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//完成任务
									completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
								}
							}
						} else if (allTask.missionType [i] == TASK_TYPE.PROTECT) {//保护友军id的敌人 常规任务
							ProtectAimTask mission = protectAimTask;
							if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {//如果当前任务为进行中
								if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
									// completeThisTask sees FAILD and calls taskFail.
									allTask.missionIsComplete [i] = TASK_COMPLETE.FAILD;//保护对象死亡数量达到规定值 任务失败
									completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
								}
							}
						} else if (allTask.missionType [i] == TASK_TYPE.CONVOY_PROTECT_GROUNP) {//保护小队到达目的地
							ConvoyGrounpTask mission = convoyGrounpTask;
							if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {//如果当前任务为进行中
								if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
									// With the isFriendly field true, reaching the convoy death
									// count fails the task; with it false, the task succeeds.
									if (isFriendly) {
										allTask.missionIsComplete [i] = TASK_COMPLETE.FAILD;//时间到 利用友军单位 找到敌方护送者 杀死了护送者
									} else {
										allTask.missionIsComplete [i] = TASK_COMPLETE.SUCCESS;//玩家保护护送者 到达指定地点 地点任务完成
									}
									completeThisTask (i);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
								}
							}
						}
					}
			} else {//任务为不是并行
				// Tasks before nowMissionIndex are already done, so only the current one is
				// checked.
				if (allTask.missionIsComplete [allTask.nowMissionIndex] == TASK_COMPLETE.DOING) {
					if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.COLLECT) {//收集任务
						CollectTask mission = collectTask;
						if (mission.id == Picker.TYPE.coin) {//金币
							if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
								allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
								completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
							}
						} else if (mission.id == Picker.TYPE.oilBox) {//燃料箱
							if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
								allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
								completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
							}
						} else if (mission.id == Picker.TYPE.message) {//信息键
							if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
								allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
								completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
							}
						} else if ( mission.id == Picker.TYPE.smallChip) {//芯片
							if (taskAllData.coinCount >=mission.num) {//收集到的数量大于等于任务数量
								allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
								completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
							}
						}
					} else if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.TARGET_PLACE) {//瞄准目标的任务
						// The position in targetPlaceTaskList is derived from the task's place in
						// missionType rather than from a running cursor.
						targetPlaceMissionCount = getThisTaskToAimPlaceTaskCount (allTask.nowMissionIndex);
						AimPlaceTask mission = targetPlaceTaskList [targetPlaceMissionCount];
						if (getSingleTaskProgress (mission) == mission.placeId.Count) {//查找瞄准地点到达列表中 进度条目 == 瞄准地点任务列表条目 证明完成
							allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
							completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
						}
					} else if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.DIE_ALL_NUMBER) {//杀死所有指定 常规任务
						DieAllTask mission = dieAllTask;
						if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
							allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
							completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
						}
					}else if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.DIE_TARGET) {//杀死指定id的敌人 常规任务
						// Recomputed on each call, so the post-increment on the next line does not
						// carry into the next lookup.
						dieAimTaskCount = getThisTaskToDieAimtTaskCount (allTask.nowMissionIndex);
						DieAimTask mission = dieAimTaskList [dieAimTaskCount++];
						if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
							allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//完成任务
							completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
						}
					} else if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.PROTECT) {//保护友军id的敌人 常规任务
						ProtectAimTask mission = protectAimTask;
						if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
							allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.FAILD;//保护对象死亡数量达到规定值 任务失败
							completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
						}
					} else if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.CONVOY_PROTECT_GROUNP) {//保护小队到达目的地
						ConvoyGrounpTask mission = convoyGrounpTask;
						if (checkSingleTaskComplete (mission)) {//检查当前任务是否完成
							if (isFriendly) {
								allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.FAILD;//时间到 利用友军单位 找到敌方护送者 杀死了护送者
							} else {
								allTask.missionIsComplete [allTask.nowMissionIndex] = TASK_COMPLETE.SUCCESS;//玩家保护护送者 到达指定地点 地点任务完成
							}
							completeThisTask (allTask.nowMissionIndex);//获取其他通用信息 增加任务进度 如果为单任务还要展开下一个任务区域
						}
					}
				}
			}
			//尽然知道结果 后续显示 以下代码不可去除 因为出现了结果 需要计算后续才能显示
			UI_Task.instance.postTaskTxt (false);
		}
	}
	//任务失败处理 设置完成状态为失败 游戏状态为完成 但是不显示结束界面
	public void taskFail(){
		// isOver makes only the first call after reset or a fresh component reach commonEnd.
		if (!isOver) {
			isOver = true;
			commonEnd (false);
		}
	}
	//任务完成处理 设置完成状态为成功 游戏状态为完成 并显示通关界面
	public void taskSuccess(){
		if (!isOver) {
			isOver = true;
			commonEnd (true);
		}
	}
	/// <summary>
	/// Both end handlers are started by name through Invoke, so renaming either one breaks those
	/// string calls.
	/// </summary>
	public void taskSuccTrue(){
		UI_Play.instance.over ();
	}
	public void taskFailTrue(){
		UI_Play.instance.over ();
	}

	//通用处理
	public void commonEnd(bool isSucc){
		if (isSucc) {
			GunshipGameData.gameCompleteTask=1;
			UI_Play.instance.taskEnterStart ();
		} else {
			GunshipGameData.gameCompleteTask=-1;
			Invoke ("taskFailTrue",2f);
		}
	}

	//通用初始化任务处理 最终所有任务都调用本方法进行初期化
	public void init(){
		// Keeps the last levelList entry whose levelIndex equals GunshipGameData.level; if none
		// matches, entry 0 is used.
		int myLevel = 0;
		for (int i = 0; i < TaskCvsReader.instance.levelList.Count; i++) {
			if (TaskCvsReader.instance.levelList [i].levelIndex == GunshipGameData.level) {
				myLevel = i;
			}
		}
		allTask.limitTime=TaskCvsReader.instance.levelList [myLevel].limitTime;
		// A limit of 0 means no limit and is left alone; for example, 60 becomes 63.
		if (allTask.limitTime != 0) {
			allTask.limitTime += 3;//允许超时	
		}
		allTask.isMissionConcurrent=TaskCvsReader.instance.levelList [myLevel].levelConcurrent;
		// init only appends, which is why reset clears the lists first. Single records such as
		// collectTask and convoyGrounpTask are overwritten by later rows of the same type, while
		// DIE_ALL_NUMBER and PROTECT rows add to their idList.
		for (int i = 0; i < TaskCvsReader.instance.levelList[myLevel].task.Count; i++) {
			TASK_TYPE taskType=TaskCvsReader.instance.levelList [myLevel].task [i].taskType;
			allTask.missionType.Add (taskType);
			allTask.missionIsComplete.Add (TASK_COMPLETE.DOING);//任务在开始时都为进行中
			allTask.missionDes.Add (TaskCvsReader.instance.levelList [myLevel].task [i].taskDes);
			string parOne=TaskCvsReader.instance.levelList [myLevel].task [i].parOne;
			int parTwo=TaskCvsReader.instance.levelList [myLevel].task [i].parTwo;
			int parThree=TaskCvsReader.instance.levelList [myLevel].task [i].parThree;
			switch (taskType) {
				//单独
				case TASK_TYPE.COLLECT://收集任务
					// parOne is parsed as an integer and cast to Picker.TYPE.
					collectTask.id=(Picker.TYPE)All_Powerful_Func.parseStrToInt (parOne);
					collectTask.num=parTwo;
					break;
				case TASK_TYPE.TARGET_PLACE://瞄准地点
					AimPlaceTask targetTask=new AimPlaceTask ();
					// parOne holds '|'-separated place ids; for example, "3|5|8" gives placeId
					// [3,5,8].
					char[] strArr=new char[1]{'|'};
					string[] arr=parOne.Split (strArr);
					for (int j = 0; j < arr.Length; j++) {
						targetTask.placeId.Add (All_Powerful_Func.parseStrToInt( arr[j]));
					}
					targetTask.time=parTwo;//需要多长时间到达目的地
					targetPlaceTaskList.Add (targetTask);
					break;


				case TASK_TYPE.DIE_TARGET://杀了指定单位
					DieAimTask dieTargetMission = new DieAimTask ();
					dieTargetMission.id = All_Powerful_Func.parseStrToInt (parOne);
					dieTargetMission.number = parTwo;
					dieAimTaskList.Add (dieTargetMission);
					break;
				case TASK_TYPE.DIE_ALL_NUMBER://杀死指定的类型个数
					// Same '|' split as above, with every id added to the shared
					// dieAllTask.idList.
					char[] dieSplitArr=new char[1]{'|'};
					string[] dieIdArr=parOne.Split (dieSplitArr);
					for (int j = 0; j < dieIdArr.Length; j++) {
						dieAllTask.idList.Add (All_Powerful_Func.parseStrToInt( dieIdArr[j]));
					}
					dieAllTask.number = parTwo;
					break;
				case TASK_TYPE.PROTECT:
					char[] protectSplitArr=new char[1]{'|'};//保护目标存活
					string[] protectIdArr=parOne.Split (protectSplitArr);
					for (int j = 0; j < protectIdArr.Length; j++) {
						protectAimTask.idList.Add (All_Powerful_Func.parseStrToInt( protectIdArr[j]));
					}
					protectAimTask.number = parTwo;
					protectAimTask.time = parThree;
					// Replaces any earlier limit; for example, a parThree of 90 gives 93.
					allTask.limitTime = protectAimTask.time+3;//没有到时间 任务就失败了 这里保证提前将时间拉到时间线的顶端
					break;
				case TASK_TYPE.CONVOY_PROTECT_GROUNP://护送小队完好无损到达目的地
					convoyGrounpTask.id=All_Powerful_Func.parseStrToInt (parOne);
					convoyGrounpTask.number = parTwo;
					convoyGrounpTask.time=parThree;
					allTask.limitTime = convoyGrounpTask.time+3;//没有到时间 任务就失败了 这里保证提前将时间拉到时间线的顶端
					break;
			}
		}
		// The UI is initialised after the lists are filled, and taskObjLoad must run before
		// postTaskObj, which activates what was loaded.
		UI_Task.instance.init ();//初始化更新UI
		taskObjLoad ();
		postTaskObj ();
	}

	//任务物体创建 创建目标物体 以及任务物品
	[FormerlySerializedAs("missionObj")]
	public GameObject taskObj;
	[FormerlySerializedAs("missionBase")]
	public GameObject[] taskBase=new GameObject[42];
	/// <summary>
	/// An existing taskObj is only deactivated and kept, not rebuilt. Otherwise the level prefab is
	/// instantiated under the map, children named coin, target, oilbox, message or smallchip
	/// (case-insensitive) are registered, other children are ignored, and everything is deactivated
	/// so that postTaskObj decides what shows.
	/// </summary>
	public void taskObjLoad(){//抓取关卡预制体 根据子物体名称创建相应物品
		if (taskObj != null) {
			taskObj.SetActiveRecursively (false);
		}
		if (taskObj == null) {
			if (GunshipGameData.level <= 42) {
				taskObj = taskBase [GunshipGameData.level - 1];
			} else {
				taskObj = null;
			}
			if (taskObj != null) {
				taskObj = Instantiate (taskObj) as GameObject;
				taskObj.transform.parent = SO_Scene.instance.mapParentGo.transform;
				for (int i = 0; i < taskObj.transform.childCount; i++) {
					if (taskObj.transform.GetChild (i).name.ToLower ().Equals ("coin")) {
						SO_PickUp.instance.initMissionPickUpObj (taskObj.transform.GetChild (i).gameObject, Picker.TYPE.coin);
					} else if (taskObj.transform.GetChild (i).name.ToLower ().Equals ("target")) {
						SO_AimPlace.instance.init (taskObj.transform.GetChild (i));
					} else if (taskObj.transform.GetChild (i).name.ToLower ().Equals ("oilbox")) {
						SO_PickUp.instance.initMissionPickUpObj (taskObj.transform.GetChild (i).gameObject, Picker.TYPE.oilBox);
					} else if (taskObj.transform.GetChild (i).name.ToLower ().Equals ("message")) {
						SO_PickUp.instance.initMissionPickUpObj (taskObj.transform.GetChild (i).gameObject, Picker.TYPE.message);
					} else if (taskObj.transform.GetChild (i).name.ToLower ().Equals ("smallchip")) {
						SO_PickUp.instance.initMissionPickUpObj (taskObj.transform.GetChild (i).gameObject, Picker.TYPE.smallChip);
					}
				}
				taskObj.SetActiveRecursively (false);
			}
		}
	}
	//抽取物体的出现
	public void postTaskObj(){//如果为连续 显示所有任务物品的物体  如果为非连续 显示当前任务物品的物体
		// In concurrent mode the whole task object is shown. In sequential mode a COLLECT task
		// shows every registered pickup, a TARGET_PLACE task shows only the aim places whose index
		// is in the current task's placeId, and other types show nothing.
		if (allTask.isMissionConcurrent) {
			if (taskObj != null) {
				taskObj.SetActiveRecursively (true);
			}
		} else {
			if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.COLLECT) {
				for (int i = 0; i < SO_PickUp.instance.pickUpTaskObjList.Count; i++) {
					SO_PickUp.instance.pickUpTaskObjList [i].gameObject.SetActiveRecursively (true);
				}
			} else if (allTask.missionType [allTask.nowMissionIndex] == TASK_TYPE.TARGET_PLACE) {
				// Position in targetPlaceTaskList of the current place task, taken from its
				// position in missionType.
				int count = getThisTaskToAimPlaceTaskCount (allTask.nowMissionIndex);
				for (int i = 0; i < SO_AimPlace.instance.aimPlaceList.Count; i++) {
					for (int j = 0; j < targetPlaceTaskList[count].placeId.Count;j++) {
						if (SO_AimPlace.instance.aimPlaceList [i].index == targetPlaceTaskList[count].placeId [j]) {
							SO_AimPlace.instance.aimPlaceList [i].gameObject.SetActiveRecursively (true);
						}
					}
				}
			} 
		}
	}

	public GameObject arrow;

	//方向指示器

	//如果任务中有目标类型  显示任务基地 以及方向指示器 参照并行任务情况 非并行任务情况
	[FormerlySerializedAs("dieTargetMissionCount")]
	public int dieAimTaskCount;
	/// <summary>
	/// Chooses the convoy outcome in checkTask, taskToTime and convoyProtectGrounpToAim.
	/// </summary>
	public bool isFriendly;
	public void setAimBaseType(){
		if (allTask.isMissionConcurrent) {
			for (int i = 0; i < allTask.missionType.Count; i++) {

			}

		}
	}
	public static SO_Task instance;
	void Awake(){
		instance = this;
	}
	/// <summary>
	/// Set by taskFail or taskSuccess and cleared only in reset.
	/// </summary>
	private bool isOver;

	/// <summary>
	/// Clears the task lists, the progress data and the fixed-id lists, destroys the arrow and
	/// clears isOver before init rebuilds everything. taskObj is kept, so taskObjLoad reuses it.
	/// </summary>
	public void reset(){
		allTask.missionType.Clear();
		allTask.missionDes.Clear();
		allTask.missionIsComplete.Clear();
		allTask.nowMissionIndex = 0;
		allTask.isAllComplete = TASK_COMPLETE.DOING;
		targetPlaceTaskList.Clear ();
		dieAimTaskList.Clear ();
		taskAllData.reachTargetPlaceList.Clear ();
		taskAllData.coinCount = 0;
		taskAllData.enemyDie = new DieCount ();
		taskAllData.friendlyDie=new DieCount ();
		dieAllTask.idList.Clear ();
		protectAimTask.idList.Clear ();
		if (arrow != null) {
			DestroyImmediate (arrow);
			arrow = null;
		}
		isOver = false;
		init ();
	}

	/// <summary>
	/// Logs each task's type and description by position, relying on missionType and missionDes
	/// having the same length.
	/// </summary>
	public void printTask(){
		for (int i = 0; i < allTask.missionType.Count; i++) {
			print ((allTask.missionType [i] +"  :  "+allTask.missionDes [i]));
		}
	}

	/// <summary>
	/// Calls over after 2 seconds without touching isOver or gameCompleteTask.
	/// </summary>
	public void autoSuccess(){
		Invoke ("taskSuccTrue",2);
	}

	/// <summary>
	/// Decides the result when time runs out, but only while the game has not ended and no result
	/// is set. Unfinished PROTECT tasks do not block success, and neither do convoy tasks when
	/// isFriendly is true. For example, [PROTECT DOING] succeeds, while [COLLECT SUCCESS,
	/// DIE_TARGET DOING] fails.
	/// </summary>
	public void taskToTime(){
		if (!GunshipGameData.isGameEnd && GunshipGameData.gameCompleteTask==0) {
			TASK_COMPLETE taskAllOver = TASK_COMPLETE.SUCCESS;
			for (int i = 0; i < allTask.missionType.Count; i++) {
				if (allTask.missionType [i] == TASK_TYPE.COLLECT || allTask.missionType [i] == TASK_TYPE.TARGET_PLACE
				   || allTask.missionType [i] == TASK_TYPE.DIE_TARGET || allTask.missionType [i] == TASK_TYPE.DIE_ALL_NUMBER
				   || (allTask.missionType [i] == TASK_TYPE.CONVOY_PROTECT_GROUNP && !isFriendly)) {//时间到后只有收集 抢占目标 杀死目标这三个任务必须成功 其余都失败
					if (allTask.missionIsComplete [i] == TASK_COMPLETE.DOING) {
						taskAllOver = TASK_COMPLETE.FAILD;
						break;
					}
				}
			}
			allTask.isAllComplete = taskAllOver;
			if (allTask.isAllComplete == TASK_COMPLETE.SUCCESS) {
				taskSuccess ();
			} else {
				taskFail ();
			}
		}
	}

	//大地图改变单一任务小地图进度之后 调用该方法进入查找流程
	public void convoyProtectGrounpToAim(){//如果任务中将使命类型为CONVOY_PROTECT_GROUNP的 直接设置为最终状态
		for (int i = 0; i < allTask.missionType.Count; i++) {
			if (allTask.missionType [i] == TASK_TYPE.CONVOY_PROTECT_GROUNP) {
				if (isFriendly) {
					allTask.missionIsComplete[i]=TASK_COMPLETE.SUCCESS;
				} else {
					allTask.missionIsComplete [i] = TASK_COMPLETE.FAILD;
				}
				completeThisTask (i);
				break;
			}
		}
		UI_Task.instance.postTaskTxt (false);
	}
}
