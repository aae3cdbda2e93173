/*
 * Controls one group of AI units from delayed spawn through combat to removal. startGame lays out
 * member placeholders around a numbered map point. Update waits until a distance trigger or timer
 * lets checkCanBlush pull real units from the pool, and blush then wires up positions, radar,
 * paths and the core member. The group start/end methods switch per-frame flags (ready, attacked,
 * escaped), and Update acts on those flags each frame. Member deaths, warplane dispatch and group
 * destruction keep groupAIList, the parallel per-member lists and the global friendly or hostile
 * group lists renumbered and in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Serialization;

public class Group_AI : MonoBehaviour
{
	[FormerlySerializedAs("isStart")]
	public bool isStarted;

	[FormerlySerializedAs("isNormal")]
	public bool isNormaly;

	public SO_Controler controler;

	public List_AI listAI;

	[FormerlySerializedAs("grounpListIndex")]
	public int groupListIndex;

	/// <summary>
	/// Holds up to three linked groups, filled in order by setLinkGroup; linkIndex is the next free
	/// slot.
	/// </summary>
	[FormerlySerializedAs("linkGrounp")]
	public Group_AI[] linkGroup = new Group_AI[3];

	public int linkIndex;

	public GameObject[] mapList;

	[FormerlySerializedAs("myGrounp")]
	public Group_AI.GROUNP myGroup;

	[FormerlySerializedAs("myGrounpFight")]
	public Group_AI.GROUNP_FIGHT myGroupFight;

	[FormerlySerializedAs("grounpIsDie")]
	public bool groupIsDied;

	[FormerlySerializedAs("isFriendly")]
	public bool isFriend;

	[FormerlySerializedAs("grounpAllCount")]
	public int groupAllCount;

	public bool isHaveDefencePath;

	public bool isHaveAutoPath;

	public AutoPath_AI autoPahtAI;

	public RandomPath_AI randomPathAI;

	public FollowTargetPath_AI followTargetPathAI;

	public Base_AI coreAI;

	public int coreIndex;

	[FormerlySerializedAs("isFlush")]
	public bool isBlush;

	[FormerlySerializedAs("isFirst")]
	public bool isFirstTime = true;

	[FormerlySerializedAs("isStartFlush")]
	public bool isStartToBlush;

	[FormerlySerializedAs("isLookAround")]
	public bool isLookingAround;

	[FormerlySerializedAs("isGrounpAttack")]
	public bool isGrounpAttacked;

	[FormerlySerializedAs("isGrounpPrepare")]
	public bool isGrounpReady;

	[FormerlySerializedAs("isShipMove")]
	public bool isShipMoved;

	[FormerlySerializedAs("grounpAIList")]
	public AI_ArrayList groupAIList = new AI_ArrayList();

	[FormerlySerializedAs("loadGrounpMessage")]
	public GameObject loadGroupMessage;

	/// <summary>
	/// Horizontal offset of each member from the spawn centre, with y forced to 0. Entries line up
	/// by index with groupAIList and are removed with their member.
	/// </summary>
	public List<Vector3> autoPathDistanceCenterList = new List<Vector3>();

	public List<Quaternion> lookAroundRotateList = new List<Quaternion>();

	[FormerlySerializedAs("dispathPlaneTime")]
	public float dispathWarplaneTime;

	[FormerlySerializedAs("dispathPlaneIntervalTime")]
	public float dispathWarplaneIntervalTime = 0.9f;

	[FormerlySerializedAs("grounpAttackStartTime")]
	public float groupAttackStartTime;

	/// <summary>
	/// Rotation of each member when a stationary attack began; updateGroupAttack turns from these
	/// toward the target.
	/// </summary>
	public List<Quaternion> attackStartRotateList = new List<Quaternion>();

	public float startAttackTime;

	[FormerlySerializedAs("isProtectOrConvoy")]
	public bool isProtectOrEscort;

	[FormerlySerializedAs("isEscape")]
	public bool isEscaped;

	/// <summary>
	/// Cached answer of checkIsWarplaneGroup: 0 means not yet computed, 1 means yes and -1 means
	/// no.
	/// </summary>
	[FormerlySerializedAs("isPlaneGrounp")]
	public int isWarplaneGroup;

	/// <summary>
	/// Cached answer of checkIsShipGroup, using the same 0 / 1 / -1 scheme as isWarplaneGroup.
	/// </summary>
	[FormerlySerializedAs("isShipGrounp")]
	public int isShipGroup;

	public GameObject radarObj;

	public bool isTarget;

	public bool isBoss;

	private float checkCanFlushTime;

	/// <summary>
	/// Minimum gap in seconds between spawn attempts in Update, and the delay before a retry after
	/// checkCanBlush.
	/// </summary>
	private float checkCanFlushIntervalTime = 5f;

	private GameObject map;

	private int mapIndexCount;

	private float startTime;

	private float intervalAttackTime = 0.3f;

	/// <summary>
	/// Extra attack and prepare range, indexed by the digit at the end of a ship model name in
	/// memeberInit.
	/// </summary>
	private float[] shipAddDistance = new float[]
	{
		100f,
		150f,
		250f,
		400f
	};

	/// <summary>
	/// Parents every member after index 0 to member 0, so the other members move with it. Only ship
	/// groups are affected.
	/// </summary>
	public void addParentChildRelationWithShip()
	{
		if (checkIsShipGroup())
		{
			for (int i = 0; i < groupAIList.Count; i++)
			{
				if (i != 0)
				{
					groupAIList[i].transform.parent = groupAIList[0].transform;
				}
			}
		}
	}

	public void AIOutOfRadar()
	{
		if (radarObj != null)
		{
			radarObj.active = false;
		}
	}

	/// <summary>
	/// Shows the radar marker at pos, shifted by -1 on local z, with its rotation reset.
	/// </summary>
	public void AISetInRadar(Vector3 pos)
	{
		radarObj.active = true;
		radarObj.transform.localPosition = pos + new Vector3(0f, 0f, -1f);
		radarObj.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Spawns the group if the pool allows it. renovateAI comes first, then copyList fills
	/// groupAIList from listAI, because blush and the later steps read groupAIList. The retry
	/// timestamp is reset whether or not the spawn happened, so a refused attempt waits another
	/// full interval.
	/// </summary>
	public void checkCanBlush()
	{
		if (controler.pool.myAIPool.checkCanRenovateAI(this))
		{
			isBlush = true;
			controler.pool.myAIPool.renovateAI(this);
			listAI.copyList(groupAIList);
			blush();
			setGroupIsEscoryProtectGrounp();
			autoPahtAI.missionArrowInit();
			Hostile_AI.instance.checkLackGrounp();
		}
		checkCanFlushTime = Time.time;
	}

	/// <summary>
	/// Blocks shooting for the index range that follows the first shipCount indices, and only when
	/// ships exist. With 1 ship and 2 planes, indices 1 and 2 return false and index 0 returns
	/// true. With no ships every index may shoot.
	/// </summary>
	public bool checkCanShot(int index)
	{
		int planeCount = listAI.getPlaneCount();
		int shipCount = listAI.getShipCount();
		if (shipCount > 0 && index >= shipCount && index < shipCount + planeCount)
		{
			return false;
		}
		return true;
	}

	public bool checkGroupCanDispatchWarplane()
	{
		int planeCount = listAI.getPlaneCount();
		int shipCount = listAI.getShipCount();
		return shipCount > 0 && planeCount > 0;
	}

	/// <summary>
	/// Reads member 0 only, so a boss that is not at index 0 does not count.
	/// </summary>
	public bool checkIsBoss()
	{
		return groupAIList[0].AIData.isBoss && groupAIList[0].showType == Base_AI.SHOW_TYPE.tank;
	}

	/// <summary>
	/// The result is computed once and cached, so later changes in listAI counts are not seen. A
	/// group counts as warplane only when it has planes and no ships.
	/// </summary>
	public bool checkIsWarplaneGroup()
	{
		if (isWarplaneGroup == 0)
		{
			int planeCount = listAI.getPlaneCount();
			int shipCount = listAI.getShipCount();
			if (planeCount > 0 && shipCount == 0)
			{
				isWarplaneGroup = 1;
			}
			else
			{
				isWarplaneGroup = -1;
			}
		}
		return isWarplaneGroup == 1;
	}

	public bool checkIsShipCarry(int index)
	{
		return checkIsShipGroup() && index == 0;
	}

	public bool checkIsShipGroup()
	{
		if (isShipGroup == 0)
		{
			if (listAI.getShipCount() > 0)
			{
				isShipGroup = 1;
			}
			else
			{
				isShipGroup = -1;
			}
		}
		return isShipGroup == 1;
	}

	public bool checkShipIsMoving()
	{
		return checkIsShipGroup() && !myGroupFight.stateAI.isAllAsleep();
	}

	public void clearAll()
	{
		if (radarObj != null)
		{
			UnityEngine.Object.DestroyImmediate(radarObj);
		}
	}

	/// <summary>
	/// Adds this group to the global friendly or hostile list. Its position in that list becomes
	/// groupListIndex, which groupDestory later uses to remove it.
	/// </summary>
	public void createGroup()
	{
		if (isFriend)
		{
			Friendly_AI.instance.grounpAIList.Add(this);
			groupListIndex = Friendly_AI.instance.grounpAIList.Count - 1;
			base.gameObject.name = "friend_dispath" + groupListIndex;
		}
		else
		{
			Hostile_AI.instance.grounpAIList.Add(this);
			groupListIndex = Hostile_AI.instance.grounpAIList.Count - 1;
			base.gameObject.name = "enemy_dispath" + groupListIndex;
		}
	}

	/// <summary>
	/// Hands the member to the died-AI list before removing it. Every remaining member then gets
	/// its grounpIndex renumbered, so indices stay equal to list positions.
	/// </summary>
	public void destoryMember(int index)
	{
		controler.diedAI.addToList(groupAIList[index]);
		groupAIList.RemoveAt(index);
		for (int i = 0; i < groupAIList.Count; i++)
		{
			groupAIList[i].grounpIndex = i;
		}
	}

	/// <summary>
	/// Removes the same index from each per-member list that is not empty, so the lists stay
	/// aligned with groupAIList after destoryMember.
	/// </summary>
	public void destroyOtherMessage(int index)
	{
		if (autoPathDistanceCenterList.Count > 0)
		{
			autoPathDistanceCenterList.RemoveAt(index);
		}
		if (lookAroundRotateList.Count > 0)
		{
			lookAroundRotateList.RemoveAt(index);
		}
		if (attackStartRotateList.Count > 0)
		{
			attackStartRotateList.RemoveAt(index);
		}
		if (isHaveDefencePath)
		{
			randomPathAI.destoryRandom(index);
		}
	}

	/// <summary>
	/// When the core of a ship group dies, the whole group dies: members are unparented, each
	/// remaining member is killed, and the group is destroyed. In other groups, member 0 becomes
	/// the new core. listAI is reduced last, after any destruction.
	/// </summary>
	public void diedMember(int index)
	{
		if (groupAIList.Count > 0)
		{
			destoryMember(index);
			destroyOtherMessage(index);
			if (groupAIList.Count > 0)
			{
				if (index == coreIndex)
				{
					if (checkIsShipGroup())
					{
						removeParentChildRelationWithShip();
						for (int i = 0; i < groupAIList.Count; i++)
						{
							groupAIList[i].isDied = true;
							UnityEngine.Object.Destroy(groupAIList[i].signAim);
							groupAIList[i].setHealthGuiFalse();
							groupAIList[i].haveDied();
							groupAIList[i].task();
						}
						groupDestory();
					}
					else
					{
						coreIndex = 0;
						coreAI = groupAIList[coreIndex];
						groupAIList[coreIndex].isCore = true;
					}
				}
			}
			else
			{
				groupDestory();
			}
			listAI.reduceMember(index, myGroup.grounpMember);
		}
	}

	/// <summary>
	/// Splits planes off into new one-plane groups, capped at the planes available. Asking for 3
	/// with 2 planes dispatches 2. Each pass clones this GameObject and detaches the first plane of
	/// the chosen type from its parent. It gives the clone fresh group data that keeps the attack
	/// and prepare distances, then moves the plane into it.
	/// </summary>
	public void dispathWarplane(int dispathPlaneCount)
	{
		int planeCount = listAI.getPlaneCount();
		if (planeCount > 0)
		{
			if (planeCount < dispathPlaneCount)
			{
				dispathPlaneCount = planeCount;
			}
			for (int j = 0; j < dispathPlaneCount; j++)
			{
				int reducePlaneType = listAI.getReducePlaneType();
				myGroup.grounpMember.planeEveryListCount[reducePlaneType]--;
				Group_AI group = UnityEngine.Object.Instantiate(base.gameObject.GetComponent<Group_AI>()) as Group_AI;
				listAI.planeAIList[reducePlaneType].list[0].transform.parent = listAI.planeAIList[reducePlaneType].list[0].transform.parent.parent;
				group.myGroupFight = new Group_AI.GROUNP_FIGHT();
				group.myGroupFight.stateAI = new StateAI();
				group.myGroupFight.attackDistance = myGroupFight.attackDistance;
				group.myGroupFight.prepareDistance = myGroupFight.prepareDistance;
				group.myGroup = new Group_AI.GROUNP();
				group.myGroup.grounpMember = new List_AI.MEMBER();
				group.listAI.initMember(group.myGroup.grounpMember);
				group.myGroup.grounpMember.planeEveryListCount[reducePlaneType] = 1;
				// Dispatched planes fly at 120 below the boss start level and at 150 from that
				// level on.
				if (GunshipGameData.level < GlobalDefineData.BOSS_START_LEVEL)
				{
					group.myGroup.speed = 120f;
				}
				else
				{
					group.myGroup.speed = 150f;
				}
				group.myGroup.index = -1;
				group.isBlush = true;
				// Presets the cached group flags so the clone acts as a warplane group and never
				// as a ship group.
				group.isWarplaneGroup = 1;
				group.isShipGroup = -1;
				group.isHaveAutoPath = false;
				// reset and listInit clear and rebuild the clone's lists before the single plane
				// is added.
				group.reset();
				group.listInit();
				group.listAI.planeAIList[reducePlaneType].list.Add(listAI.planeAIList[reducePlaneType].list[0]);
				group.listAI.copyList(group.groupAIList);
				group.radarObj = null;
				group.groupAllCount = group.groupAIList.Count;
				for (int i = 0; i < group.groupAIList.Count; i++)
				{
					group.groupAIList[i].grounp_AI = group;
					group.groupAIList[i].grounpIndex = i;
					group.groupAIList[i].isDispath = true;
				}
				group.radarInit();
				group.coreIndex = 0;
				group.coreAI = group.groupAIList[group.coreIndex];
				group.groupAIList[coreIndex].isCore = true;
				group.myGroupFight.stateAI.init(group);
				group.followTargetPathAI.init();
				// Dispatched groups follow their target, so any auto or random path component on
				// the clone is switched off.
				AutoPath_AI autoPath_AI = group.gameObject.GetComponent<AutoPath_AI>();
				if (autoPath_AI != null)
				{
					autoPath_AI.isStartToMove = false;
				}
				RandomPath_AI randomPath_AI = group.gameObject.GetComponent<RandomPath_AI>();
				if (randomPath_AI != null)
				{
					randomPath_AI.isStartRandom = false;
				}
				group.createGroup();
				dispathWarplaneTime = Time.time;
				listAI.planeAIList[reducePlaneType].list.RemoveRange(0, 1);
			}
			// Removes the dispatched members starting at index 1, keeping member 0, then renumbers
			// the remaining members.
			groupAIList.RemoveRange(1, dispathPlaneCount);
			for (int k = 0; k < groupAIList.Count; k++)
			{
				groupAIList[k].grounpIndex = k;
			}
		}
	}

	public void endMove()
	{
		if (!isHaveDefencePath)
		{
			autoPahtAI.endMove();
		}
		else
		{
			randomPathAI.endRandomMove();
		}
	}

	/// <summary>
	/// Only for groups that are not ship, warplane or boss groups. In the wait state, a group
	/// already moving on a path does not escape, and escort or already-escaping groups are also
	/// skipped. Each movable, idle member gets a random 2–4 s dodge at 4–8 units/s.
	/// </summary>
	public void escape()
	{
		if (!checkIsShipGroup() && !checkIsWarplaneGroup() && !checkIsBoss())
		{
			if (coreAI.distanceState == Base_AI.DISTANCE_STATE.wait)
			{
				if (isHaveAutoPath && autoPahtAI.isStartToMove)
				{
					return;
				}
				if (isHaveDefencePath && randomPathAI.isStartRandom)
				{
					return;
				}
			}
			if (!isProtectOrEscort && !isEscaped)
			{
				isEscaped = true;
				for (int i = 0; i < groupAIList.Count; i++)
				{
					if (groupAIList[i].checkCanMoveAway() && !groupAIList[i].isMoving)
					{
						groupAIList[i].isMoving = true;
						groupAIList[i].moveStartTime = Time.time;
						groupAIList[i].movingTime = UnityEngine.Random.Range(2f, 4f);
						groupAIList[i].movingSpeed = UnityEngine.Random.Range(4f, 8f);
						groupAIList[i].moveStartPosition = groupAIList[i].gameObject.transform.position;
						float angle = 0f;
						// movingCount parity alternates the turn side, giving 0–180° on even
						// counts and -180–0° on odd ones.
						if (groupAIList[i].movingCount++ % 2 == 0)
						{
							angle = UnityEngine.Random.Range(0f, 180f);
						}
						else
						{
							angle = UnityEngine.Random.Range(-180f, 0f);
						}
						// Rotates oldMovingDirection in the XZ plane by angle. At 90°, (x,z)=(1,0)
						// becomes (0,1).
						float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
						float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
						Vector2 tmpDirection = new Vector2(groupAIList[i].oldMovingDirection.x * cosAngle - groupAIList[i].oldMovingDirection.z * sinAngle, groupAIList[i].oldMovingDirection.x * sinAngle + groupAIList[i].oldMovingDirection.z * cosAngle);
						groupAIList[i].newMovingDirection = new Vector3(tmpDirection.x, 0f, tmpDirection.y);
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing for an empty group. Offsets are recorded before members are parented to the
	/// ship, and the core is set before pathInit, radarInit and rotateCheck read it.
	/// </summary>
	public void blush()
	{
		if (groupAIList.Count != 0)
		{
			controler.so_grounpStateDisplay.addGrounp(this);
			groupAllCount = groupAIList.Count;
			postionInit();
			addParentChildRelationWithShip();
			for (int i = 0; i < groupAIList.Count; i++)
			{
				groupAIList[i].live(this, i, isFriend);
			}
			coreIndex = 0;
			coreAI = groupAIList[coreIndex];
			groupAIList[coreIndex].isCore = true;
			pathInit();
			radarInit();
			rotateCheck();
		}
	}

	/// <summary>
	/// Starts the spawn timer. Setting checkCanFlushTime to minus the interval makes the first
	/// interval check in Update pass at once.
	/// </summary>
	public void blushSetTime()
	{
		isStartToBlush = true;
		startTime = (checkCanFlushTime = Time.time);
		checkCanFlushTime = 0f - checkCanFlushIntervalTime;
	}

	/// <summary>
	/// Returns the squared distance, without a square root, so thresholds compared with it are
	/// squared values.
	/// </summary>
	public float getDistance(Vector3 a, Vector3 b)
	{
		return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z);
	}

	/// <summary>
	/// Removes the group from its global list and renumbers the others. When the last hostile group
	/// dies and no collect, target-place or convoy task exists, the mission is marked successful.
	/// The radar marker and GameObject are destroyed after the die callback.
	/// </summary>
	public void groupDestory()
	{
		if (isFriend)
		{
			Friendly_AI.instance.grounpAIList.RemoveAt(groupListIndex);
			for (int i = 0; i < Friendly_AI.instance.grounpAIList.Count; i++)
			{
				Friendly_AI.instance.grounpAIList[i].groupListIndex = i;
			}
		}
		else
		{
			Hostile_AI.instance.grounpAIList.RemoveAt(groupListIndex);
			for (int j = 0; j < Hostile_AI.instance.grounpAIList.Count; j++)
			{
				Hostile_AI.instance.grounpAIList[j].groupListIndex = j;
			}
			Hostile_AI.instance.checkLackGrounp();
			if (Hostile_AI.instance.grounpAIList.Count == 0)
			{
				bool isOnlyDestroyTask = true;
				for (int k = 0; k < SO_Task.instance.allTask.missionType.Count; k++)
				{
					if (SO_Task.instance.allTask.missionType[k] == SO_Task.TASK_TYPE.COLLECT || SO_Task.instance.allTask.missionType[k] == SO_Task.TASK_TYPE.TARGET_PLACE || SO_Task.instance.allTask.missionType[k] == SO_Task.TASK_TYPE.CONVOY_PROTECT_GROUNP)
					{
						isOnlyDestroyTask = false;
					}
				}
				if (isOnlyDestroyTask)
				{
					SO_Task.instance.taskSuccess();
					SO_Task.instance.autoSuccess();
				}
				UI_Play.instance.allDie();
			}
		}
		if (radarObj != null)
		{
			UnityEngine.Object.DestroyImmediate(radarObj);
		}
		controler.so_grounpDie.dieGrounp(this);
		groupIsDied = true;
		UnityEngine.Object.DestroyImmediate(base.gameObject);
		controler.so_grounpStateDisplay.deleteGrounp(this);
	}

	public void groupEndAttack()
	{
		if (checkIsWarplaneGroup())
		{
			groupMoveEndAttack();
		}
		else
		{
			groupNotMoveEndAttack();
		}
	}

	public void groupEndDefence()
	{
		if (checkIsWarplaneGroup())
		{
			groupMoveEndDefence();
		}
		else
		{
			groupNotMoveEndDefence();
		}
	}

	public void groupEndLookAround()
	{
	}

	public void groupMoveDefence()
	{
		followTargetPathAI.startToFollow(false);
	}

	public void groupMoveEndAttack()
	{
		followTargetPathAI.endFollowing();
	}

	public void groupMoveEndDefence()
	{
		followTargetPathAI.endFollowing();
	}

	public void groupMoveStartAttack()
	{
		followTargetPathAI.startToFollow(true);
	}

	/// <summary>
	/// Stops all members. Moving ship groups and bosses restart their wait-state movement so they
	/// keep moving while ready.
	/// </summary>
	public void groupNotMoveDefence()
	{
		isShipMoved = checkShipIsMoving();
		isGrounpReady = true;
		for (int i = 0; i < groupAIList.Count; i++)
		{
			groupAIList[i].stop();
		}
		if (isShipMoved)
		{
			shipMove();
		}
		else if (checkIsBoss())
		{
			shipMove();
		}
	}

	public void groupNotMoveEndAttack()
	{
		isGrounpAttacked = false;
	}

	public void groupNotMoveEndDefence()
	{
		isGrounpReady = false;
		if (isShipMoved)
		{
			myGroupFight.stateAI.waitStateAI.movement.endMovement();
		}
		else if (checkIsBoss())
		{
			myGroupFight.stateAI.waitStateAI.movement.endMovement();
		}
	}

	/// <summary>
	/// Records each member's current rotation before stopping it. The list feeds the 0.5 s turn in
	/// updateGroupAttack, and its order matches groupAIList.
	/// </summary>
	public void groupNotMoveStartAttack()
	{
		isGrounpAttacked = true;
		groupAttackStartTime = Time.time;
		attackStartRotateList.Clear();
		for (int i = 0; i < groupAIList.Count; i++)
		{
			attackStartRotateList.Add(groupAIList[i].nowRotateion());
			groupAIList[i].stop();
		}
		isShipMoved = checkShipIsMoving();
		if (isShipMoved)
		{
			shipMove();
		}
		else if (checkIsBoss())
		{
			shipMove();
		}
	}

	/// <summary>
	/// Under attack, each shooter gets a random delay of 0–0.3 s. Ship groups skip plane members,
	/// which fight through dispatch instead. A group holding both ships and planes dispatches one
	/// plane once 0.9 s (the default interval) has passed since the last dispatch.
	/// </summary>
	public void groupShotTargetAim(bool isUnderAttack)
	{
		bool isShip = checkIsShipGroup();
		if (isUnderAttack)
		{
			if (isShip)
			{
				for (int i = 0; i < groupAIList.Count; i++)
				{
					if (groupAIList[i].showType != Base_AI.SHOW_TYPE.plane)
					{
						groupAIList[i].updateAttack(UnityEngine.Random.Range(0f, 0.3f));
					}
				}
			}
			else
			{
				for (int j = 0; j < groupAIList.Count; j++)
				{
					groupAIList[j].updateAttack(UnityEngine.Random.Range(0f, 0.3f));
				}
			}
		}
		else if (isShip)
		{
			for (int k = 0; k < groupAIList.Count; k++)
			{
				if (groupAIList[k].showType != Base_AI.SHOW_TYPE.plane)
				{
					groupAIList[k].updateAttack();
				}
			}
		}
		else
		{
			for (int l = 0; l < groupAIList.Count; l++)
			{
				groupAIList[l].updateAttack();
			}
		}
		if (checkGroupCanDispatchWarplane() && Time.time - dispathWarplaneTime > dispathWarplaneIntervalTime)
		{
			dispathWarplane(1);
		}
	}

	public void groupStartAttack()
	{
		if (checkIsWarplaneGroup())
		{
			groupMoveStartAttack();
		}
		else
		{
			groupNotMoveStartAttack();
		}
	}

	public void groupStartDefence()
	{
		if (checkIsWarplaneGroup())
		{
			groupMoveDefence();
		}
		else
		{
			groupNotMoveDefence();
		}
	}

	public void groupStartLookAround()
	{
	}

	/// <summary>
	/// Reacts only when at least 0.3 s has passed since the previous call. startAttackTime is
	/// updated on every call, so hits at 0, 0.2 and 0.4 s get no reaction after the first. In the
	/// wait state the group escapes with chance waitAvoidRate percent; for example, 25 gives 0.25.
	/// </summary>
	public void groupUnderAttack()
	{
		if (Time.time - startAttackTime >= intervalAttackTime)
		{
			switch (coreAI.distanceState)
			{
			case Base_AI.DISTANCE_STATE.wait:
				if (All_Powerful_Func.checkRandomRight(myGroup.waitAvoidRate / 100f))
				{
					escape();
				}
				break;
			case Base_AI.DISTANCE_STATE.prepare:
				if (!isProtectOrEscort)
				{
					myGroupFight.stateAI.prepareStateAI.underAttack();
				}
				groupShotTargetAim(true);
				break;
			case Base_AI.DISTANCE_STATE.attack:
				groupShotTargetAim(true);
				break;
			}
		}
		startAttackTime = Time.time;
	}

	public bool isMoveOver()
	{
		if (!isHaveDefencePath)
		{
			return autoPahtAI.checkReachGoal();
		}
		return randomPathAI.checkRandomMoveOver();
	}

	/// <summary>
	/// Sets up each typed list in listAI with a fixed count: ship 4, tank 6, plane 3, person 3,
	/// building 10.
	/// </summary>
	public void listInit()
	{
		listAI.initAIList(listAI.shipAIList, 4);
		listAI.initAIList(listAI.tankAIList, 6);
		listAI.initAIList(listAI.planeAIList, 3);
		listAI.initAIList(listAI.personAIList, 3);
		listAI.initAIList(listAI.buildingAIList, 10);
	}

	/// <summary>
	/// Fills mapList from children named "index1" to "indexN", where N is the direct child count.
	/// Slot j takes "index(j+1)", so map indices are 1-based, and a name with no match leaves its
	/// slot null.
	/// </summary>
	public void mapInit()
	{
		map = controler.so_scene.pathGo;
		mapIndexCount = map.transform.childCount;
		mapList = new GameObject[mapIndexCount];
		Transform[] componentsInChildren = map.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			for (int j = 0; j < mapIndexCount; j++)
			{
				if (componentsInChildren[i].name.Equals("index" + (j + 1)))
				{
					mapList[j] = componentsInChildren[i].gameObject;
				}
			}
		}
	}

	/// <summary>
	/// Each detail string splits into type id, angle and distance. A placeholder object named
	/// "model|id" is created for each member under a new parent at the spawn point. A ship model's
	/// last character sets the range bonus, and the last ship read wins.
	/// </summary>
	public void memeberInit(Vector3 position)
	{
		int count = -1;
		int personCount = 0;
		loadGroupMessage = new GameObject("grounp");
		loadGroupMessage.transform.eulerAngles = new Vector3(0f, myGroup.directionAngle, 0f);
		loadGroupMessage.transform.position = position;
		loadGroupMessage.transform.parent = base.transform;
		for (int i = 0; i < myGroup.grounpMemberDetail.Count; i++)
		{
			string[] memberDetail = myGroup.grounpMemberDetail[i].Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
			string modelName = AI_StyleCvsReader.instance.getModelName(memberDetail[0]);
			if (modelName.Contains("ship"))
			{
				count = All_Powerful_Func.parseStrToInt(modelName.Substring(modelName.Length - 1, 1));
			}
			// When persons may be thinned out, every second person (the 2nd, 4th and so on) is
			// skipped.
			if (SO_MobileLayer.checkCanDeletePerson() && modelName.Contains("person"))
			{
				personCount++;
				if (personCount % 2 == 0)
				{
					continue;
				}
			}
			GameObject obj = new GameObject(modelName + "|" + memberDetail[0]);
			obj.transform.parent = loadGroupMessage.transform;
			float f = All_Powerful_Func.parseStrToFloat(memberDetail[1]) + myGroup.directionAngle;
			float distance = All_Powerful_Func.parseStrToFloat(memberDetail[2]);
			// Places each member at polar offset (distance memberDetail[2], angle memberDetail[1] plus group
			// direction) around the group centre. The zero terms keep the standard rotation form.
			obj.transform.localPosition = new Vector3(distance * Mathf.Cos(Mathf.Deg2Rad * f) - 0f * Mathf.Sin(Mathf.Deg2Rad * f), 0f, distance * Mathf.Sin(Mathf.Deg2Rad * f) + 0f * Mathf.Cos(Mathf.Deg2Rad * f));
			obj.transform.rotation = loadGroupMessage.transform.rotation;
		}
		List_AI.MEMBER mEMBER = new List_AI.MEMBER();
		listAI.initMember(mEMBER);
		listAI.setMember(mEMBER, loadGroupMessage);
		myGroup.grounpMember = mEMBER;
		// Ship digit 0 or 1 adds half the bonus to attack, capped at 750. Digit 1 adds 75. Higher
		// digits add the full bonus, capped at 850; digit 3 adds 400. Prepare distance always gets
		// the full bonus with no cap.
		if (count != -1)
		{
			if (count <= 1)
			{
				myGroupFight.attackDistance += shipAddDistance[count] / 2f;
				if (myGroupFight.attackDistance >= 750f)
				{
					myGroupFight.attackDistance = 750f;
				}
			}
			else
			{
				myGroupFight.attackDistance += shipAddDistance[count];
				if (myGroupFight.attackDistance >= 850f)
				{
					myGroupFight.attackDistance = 850f;
				}
			}
			myGroupFight.prepareDistance += shipAddDistance[count];
		}
	}

	public void pathInit()
	{
		myGroupFight.stateAI.init(this);
		isHaveAutoPath = autoPahtAI.init();
		randomPathAI.init();
		followTargetPathAI.init();
	}

	/// <summary>
	/// listAI positions the members first, so the offsets are measured from the real positions.
	/// </summary>
	public void postionInit()
	{
		listAI.postionInit(loadGroupMessage);
		for (int i = 0; i < groupAIList.Count; i++)
		{
			Vector3 offset = groupAIList[i].transform.position - loadGroupMessage.transform.position;
			offset = new Vector3(offset.x, 0f, offset.z);
			autoPathDistanceCenterList.Add(offset);
		}
	}

	/// <summary>
	/// Picks a radar marker style from the first member that passes checkIsAim. A boss marker is
	/// used only for hostile groups whose member 0 is not a plane. The marker starts hidden and is
	/// named after the GameObject.
	/// </summary>
	public void radarInit()
	{
		bool isHaveTarget = false;
		bool isHaveBoss = false;
		for (int i = 0; i < groupAIList.Count; i++)
		{
			if (!groupAIList[i].checkIsAim())
			{
				continue;
			}
			isHaveTarget = true;
			if (groupAIList[i].AIData.isBoss)
			{
				isHaveBoss = true;
			}
			break;
		}
		if (isHaveTarget)
		{
			if (isFriend)
			{
				radarObj = UI_Radiu.instance.getAIFriendlyTargetRadarTarget();
			}
			else if (isHaveBoss && groupAIList[0].showType != Base_AI.SHOW_TYPE.plane)
			{
				radarObj = UI_Radiu.instance.getBossTarget();
			}
			else
			{
				radarObj = UI_Radiu.instance.getAIEnemyTargetRadarTarget();
			}
		}
		else if (isFriend)
		{
			radarObj = UI_Radiu.instance.getFriendlyRadarTarget();
		}
		else
		{
			radarObj = UI_Radiu.instance.getEnemyRadarTarget();
		}
		isTarget = isHaveTarget;
		isBoss = isHaveBoss;
		radarObj.name = base.gameObject.name + "_radar";
		radarObj.active = false;
	}

	/// <summary>
	/// Reverses addParentChildRelationWithShip by moving members back under member 0's parent.
	/// </summary>
	public void removeParentChildRelationWithShip()
	{
		if (checkIsShipGroup())
		{
			for (int i = 0; i < groupAIList.Count; i++)
			{
				if (i != 0)
				{
					groupAIList[i].transform.parent = groupAIList[0].transform.parent;
				}
			}
		}
	}

	/// <summary>
	/// Clears the group's state flags and lists. The cached warplane and ship flags are left as
	/// they are.
	/// </summary>
	public void reset()
	{
		isLookingAround = false;
		isGrounpAttacked = false;
		isGrounpReady = false;
		isShipMoved = false;
		listAI.reset();
		groupAIList.Clear();
		autoPathDistanceCenterList.Clear();
	}

	/// <summary>
	/// Turns the lead ship or plane toward the second path point plus its own offset. This needs at
	/// least two path points and a recorded offset.
	/// </summary>
	public void rotateCheck()
	{
		if (isHaveAutoPath && (groupAIList[0].showType == Base_AI.SHOW_TYPE.ship || groupAIList[0].showType == Base_AI.SHOW_TYPE.plane))
		{
			Vector3 forward = autoPahtAI.pathList[1].transform.position + autoPathDistanceCenterList[0] - groupAIList[0].transform.position;
			groupAIList[0].transform.rotation = Quaternion.LookRotation(forward);
		}
	}

	/// <summary>
	/// Starts the timer if the group has no mission gate, missions run concurrently, or the current
	/// mission has reached flushMission.
	/// </summary>
	public void setBlushStart()
	{
		if (myGroup.flushMission <= 0)
		{
			blushSetTime();
		}
		else if (SO_Task.instance.allTask.isMissionConcurrent)
		{
			blushSetTime();
		}
		else if (myGroup.flushMission <= SO_Task.instance.allTask.nowMissionIndex)
		{
			blushSetTime();
		}
	}

	/// <summary>
	/// Marks the group as escort when a convoy-protect task exists and any member's type id matches
	/// the convoy task id. It also records the group's side in the task.
	/// </summary>
	public void setGroupIsEscoryProtectGrounp()
	{
		for (int i = 0; i < SO_Task.instance.allTask.missionType.Count; i++)
		{
			if (SO_Task.instance.allTask.missionType[i] != SO_Task.TASK_TYPE.CONVOY_PROTECT_GROUNP)
			{
				continue;
			}
			for (int j = 0; j < groupAIList.Count; j++)
			{
				if (groupAIList[j].aiTypeIndex == SO_Task.instance.convoyGrounpTask.id)
				{
					isProtectOrEscort = true;
					SO_Task.instance.isFriendly = isFriend;
				}
			}
		}
	}

	public void setLinkGroup(Group_AI ai)
	{
		if (linkIndex < linkGroup.Length)
		{
			linkGroup[linkIndex] = ai;
			linkIndex++;
		}
	}

	/// <summary>
	/// Replaces the wait-state movement with a new MoveMovement each time, so the old movement is
	/// dropped.
	/// </summary>
	public void shipMove()
	{
		myGroupFight.stateAI.waitStateAI.movement = new MoveMovement();
		myGroupFight.stateAI.waitStateAI.movement.myState = myGroupFight.stateAI.waitStateAI;
		myGroupFight.stateAI.waitStateAI.movement.startMovement();
	}

	/// <summary>
	/// Moves the attack and dispatch timestamps back by their intervals, so the first reaction and
	/// the first dispatch can happen at once. A group with produceTime 0 starts its spawn timer
	/// here; other groups rely on callers of setBlushStart.
	/// </summary>
	public void startGame(bool isFriendly)
	{
		isFriend = isFriendly;
		startAttackTime = Time.time - intervalAttackTime;
		dispathWarplaneTime = Time.time - dispathWarplaneIntervalTime;
		if (myGroup.produceTime == 0f)
		{
			if (myGroup.flushMission <= 0 || SO_Task.instance.allTask.isMissionConcurrent)
			{
				setBlushStart();
			}
		}
		if (isFriendly)
		{
			base.gameObject.name = "friend_grounp" + groupListIndex;
		}
		else
		{
			base.gameObject.name = "enemy_grounp" + groupListIndex;
		}
		mapInit();
		listInit();
		memeberInit(mapList[myGroup.mapIndex - 1].transform.position);
	}

	public void startMove()
	{
		if (!isHaveDefencePath)
		{
			autoPahtAI.startMove();
		}
		else
		{
			randomPathAI.startRandomMove();
		}
	}

	private void Update()
	{
		if (!groupIsDied && !GunshipGameData.isGamePause && !GunshipGameData.isGameEnd)
		{
			// Spawning: distance-triggered groups try when the player is within the squared
			// threshold. Hostile groups with produceTime over 20 spawn early when hostiles lack
			// groups. All groups try once produceTime has passed since the timer started. All
			// tries are limited to one per interval.
			if (!isBlush && isStartToBlush)
			{
				if (myGroup.isFlushFromDistance && Time.time - checkCanFlushTime > checkCanFlushIntervalTime && getDistance(loadGroupMessage.transform.position, controler.so_plane.planeSelf.transform.position) <= 362880f)
				{
					checkCanBlush();
				}
				if (Time.time - checkCanFlushTime > checkCanFlushIntervalTime)
				{
					if (myGroup.produceTime > 20f && !isFriend)
					{
						if (Hostile_AI.instance.isLackGrounp)
						{
							checkCanBlush();
						}
						else if (Time.time - startTime > myGroup.produceTime)
						{
							checkCanBlush();
						}
					}
					else if (Time.time - startTime > myGroup.produceTime)
					{
						checkCanBlush();
					}
				}
			}
			// After spawning and game start, the group becomes normal 3 s after the first frame
			// that sees both conditions.
			if (isBlush && !isNormaly && GunshipGameData.isGameStart)
			{
				if (!isStarted)
				{
					isStarted = true;
					checkCanFlushTime = Time.time;
				}
				else if (Time.time - checkCanFlushTime >= 3f)
				{
					isNormaly = true;
				}
			}
			for (int i = 0; i < groupAIList.Count; i++)
			{
				groupAIList[i].updateMessage();
			}
			if (isLookingAround)
			{
				updateGroupLookAround();
			}
			if (isGrounpReady)
			{
				updateGroupPrepare();
			}
			if (isGrounpAttacked)
			{
				updateGroupAttack();
			}
			if (isEscaped)
			{
				updateGroupEscape();
			}
		}
	}

	/// <summary>
	/// For 0.5 s after an attack starts, each member that can shoot and is visible, idle, not a
	/// person and has a target turns from its stored rotation toward the target on the horizontal
	/// plane. At 0.25 s it is halfway. Bosses and the ship carrier instead restart their movement
	/// when it ends. Firing runs every frame.
	/// </summary>
	public void updateGroupAttack()
	{
		for (int i = 0; i < groupAIList.Count; i++)
		{
			if (!checkIsBoss() && !checkIsShipCarry(i))
			{
				if (checkCanShot(i) && groupAIList[i].shotAimObj != null && !groupAIList[i].isMoving && !SO_MobileLayer.checkAIAttackNotRotate() && groupAIList[i].checkIsVisiable() && groupAIList[i].showType != Base_AI.SHOW_TYPE.person && Time.time - groupAttackStartTime < 0.5f)
				{
					groupAIList[i].rotate(attackStartRotateList[i], Quaternion.LookRotation(new Vector3(groupAIList[i].shotAimObj.transform.position.x, groupAIList[i].transform.position.y, groupAIList[i].shotAimObj.transform.position.z) - groupAIList[i].transform.position), (Time.time - groupAttackStartTime) / 0.5f);
				}
			}
			else if (isShipMoved)
			{
				if (myGroupFight.stateAI.waitStateAI.movement.checkIsEnd())
				{
					shipMove();
				}
			}
			else if (checkIsBoss() && myGroupFight.stateAI.waitStateAI.movement.checkIsEnd())
			{
				shipMove();
			}
		}
		groupShotTargetAim(false);
	}

	/// <summary>
	/// Moves each dodging member in a straight line from its start point and snaps it to terrain
	/// height. If the height is unreachable, the position is left unchanged but the member still
	/// turns level toward its direction. Escape ends once no member is moving.
	/// </summary>
	public void updateGroupEscape()
	{
		for (int i = 0; i < groupAIList.Count; i++)
		{
			Base_AI baseAI = groupAIList[i];
			if (!baseAI.checkCanMoveAway() || !baseAI.isMoving)
			{
				continue;
			}
			if (Time.time - baseAI.moveStartTime <= baseAI.movingTime)
			{
				Vector3 nowPosition = baseAI.moveStartPosition + (Time.time - baseAI.moveStartTime) * baseAI.movingSpeed * baseAI.newMovingDirection;
				float heightPosition = controler.so_scene.heightManager.getHeightPosition(nowPosition);
				float x = 0f;
				if (heightPosition != SO_HeightManager.notInReach)
				{
					Vector3 moveDirection = new Vector3(nowPosition.x, heightPosition, nowPosition.z) - baseAI.transform.position;
					Quaternion quaternion = Quaternion.identity;
					if (moveDirection != Vector3.zero)
					{
						quaternion = Quaternion.Lerp(baseAI.transform.rotation, Quaternion.LookRotation(moveDirection), 50f * Time.deltaTime);
					}
					// The tilt follows the slope, and pitch and roll are negated when
					// isRightDirection is false.
					if (baseAI.isRightDirection())
					{
						baseAI.transform.eulerAngles = new Vector3(quaternion.eulerAngles.x, baseAI.transform.eulerAngles.y, quaternion.eulerAngles.z);
					}
					else
					{
						baseAI.transform.eulerAngles = new Vector3(0f - quaternion.eulerAngles.x, baseAI.transform.eulerAngles.y, 0f - quaternion.eulerAngles.z);
					}
					baseAI.transform.position = new Vector3(nowPosition.x, heightPosition, nowPosition.z);
				}
				baseAI.escapeRotate(Quaternion.LookRotation(new Vector3(baseAI.newMovingDirection.x, x, baseAI.newMovingDirection.z)), 4f);
			}
			else
			{
				baseAI.isMoving = false;
			}
		}
		bool isAnyMoving = false;
		for (int j = 0; j < groupAIList.Count; j++)
		{
			if (groupAIList[j].isMoving)
			{
				isAnyMoving = true;
			}
		}
		isEscaped = isAnyMoving;
	}

	public void updateGroupLookAround()
	{
	}

	/// <summary>
	/// Same target-facing rule as the attack update, but turning each frame with no time window and
	/// no visibility check.
	/// </summary>
	public void updateGroupPrepare()
	{
		for (int i = 0; i < groupAIList.Count; i++)
		{
			if (!checkIsBoss() && !checkIsShipCarry(i) && groupAIList[i].shotAimObj != null)
			{
				if (checkCanShot(i) && !groupAIList[i].isMoving)
				{
					groupAIList[i].rotate(Quaternion.LookRotation(new Vector3(groupAIList[i].shotAimObj.transform.position.x, groupAIList[i].transform.position.y, groupAIList[i].shotAimObj.transform.position.z) - groupAIList[i].transform.position));
				}
			}
			else if (isShipMoved)
			{
				if (myGroupFight.stateAI.waitStateAI.movement.checkIsEnd())
				{
					shipMove();
				}
			}
			else if (checkIsBoss() && myGroupFight.stateAI.waitStateAI.movement.checkIsEnd())
			{
				shipMove();
			}
		}
	}

	/// <summary>
	/// Serialized spawn settings of a group: member layout strings, map point, timing and mission
	/// gate, speed and avoid rates.
	/// </summary>
	[Serializable]
	public class GROUNP
	{
		public int index;

		public List<string> grounpMemberDetail = new List<string>();

		public List_AI.MEMBER grounpMember;

		public float produceTime;

		public int mapIndex;

		public float speed;

		public float directionAngle;

		public int grounpIndex;

		public bool isFlushFromDistance;

		public int flushMission;

		public float waitAvoidRate;

		public float attackAvoidRate;
	}

	/// <summary>
	/// Range settings and the state machine used in combat; memeberInit raises the ranges for ship
	/// groups.
	/// </summary>
	[Serializable]
	public class GROUNP_FIGHT
	{
		public float prepareDistance;

		public float attackDistance;

		public StateAI stateAI;
	}
}
