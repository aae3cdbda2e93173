/*
 * Moves a group's units between random defence spots read from the group's map. init collects the
 * spot positions, startRandomMove picks one free spot per unit (or a single spot for carried ship
 * or warplane groups), and Update first turns units toward their spots and then walks them there
 * frame by frame. listRandomPos and groupRandomMoveOver are parallel lists indexed like
 * groupAI.groupAIList, so entry i belongs to unit i. groupPosCanStandList marks which spots are
 * still free in the current round. checkRandomMoveOver lets callers wait until all units have
 * arrived and a further second has passed, and endRandomMove halts the cycle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RandomPath_AI : MonoBehaviour
{
	[UnityEngine.Serialization.FormerlySerializedAs("grounpAI")]
	public Group_AI groupAI;

	[UnityEngine.Serialization.FormerlySerializedAs("grounpPosList")]
	public List<Vector3> groupPosList = new List<Vector3>();

	[UnityEngine.Serialization.FormerlySerializedAs("grounpPosCanStandList")]
	public List<bool> groupPosCanStandList = new List<bool>();

	/// <summary>
	/// Update only drives rotation and movement while this is true.
	/// </summary>
	public bool isStartRandom;

	/// <summary>
	/// Set for ship and warplane groups, which get a single target and keep their current height
	/// instead of following the ground.
	/// </summary>
	public bool isCarry;

	[UnityEngine.Serialization.FormerlySerializedAs("grounpRandomMoveOver")]
	public List<bool> groupRandomMoveOver = new List<bool>();

	public List<Vector3> listRandomPos = new List<Vector3>();

	/// <summary>
	/// Set the first time all targets are reached, with checkIsAllRightTime recording when; only
	/// startRandomMove clears it.
	/// </summary>
	private bool checkGrounpIsAllRight;

	private float checkIsAllRightTime;

	/// <summary>
	/// False during the turning phase; updateRotate sets it true once every unit reports its
	/// rotation done.
	/// </summary>
	private bool isRotateOk;

	public float speed;

	private float moveTime;

	private float timeDelta;

	private Vector3 tmp;

	/// <summary>
	/// Returns true only on a call made more than one second after the first call that found every
	/// arrival flag set; that first call just starts the timer. Example: all units arrive at 5.0 s,
	/// then calls at 5.5 s and 6.2 s return false and true. An empty flag list counts as all
	/// arrived.
	/// </summary>
	public bool checkRandomMoveOver()
	{
		bool isAllOver = true;
		int i = 0;
		while (i < groupRandomMoveOver.Count)
		{
			if (!groupRandomMoveOver[i])
			{
				isAllOver = false;
				return false;
			}
			i++;
		}
		if (isAllOver)
		{
			if (checkGrounpIsAllRight)
			{
				if (Time.time - checkIsAllRightTime > 1f)
				{
					return true;
				}
			}
			else
			{
				checkGrounpIsAllRight = true;
				checkIsAllRightTime = Time.time;
			}
		}
		return false;
	}

	public void destoryRandom(int index)
	{
		// Removes the same index from both parallel lists so they stay aligned; nothing happens
		// when listRandomPos is empty.
		if (listRandomPos.Count > 0)
		{
			groupRandomMoveOver.RemoveAt(index);
			listRandomPos.RemoveAt(index);
		}
	}

	public void endRandomMove()
	{
		// Clearing the flag stops Update from moving units; each unit then gets stop().
		isStartRandom = false;
		int i = 0;
		while (i < groupAI.groupAIList.Count)
		{
			groupAI.groupAIList[i].stop();
			i++;
		}
	}

	public void init()
	{
		// mapIndex is one-based, so map 1 reads mapList[0].
		Transform transform = groupAI.mapList[groupAI.myGroup.mapIndex - 1].transform;
		int childIndex = 0;
		while (childIndex < transform.childCount)
		{
			if (transform.GetChild(childIndex).name.Contains("defence"))
			{
				groupAI.isHaveDefencePath = true;
				groupPosList.Add(transform.GetChild(childIndex).position);
			}
			childIndex++;
		}
		// Ground units get each spot's height snapped through setPositionY; warplane spots keep
		// their authored height.
		if (!groupAI.checkIsWarplaneGroup())
		{
			int j = 0;
			while (j < groupPosList.Count)
			{
				float value = All_Powerful_Func.setPositionY(groupPosList[j]);
				groupPosList[j] = new Vector3(groupPosList[j].x, value, groupPosList[j].z);
				j++;
			}
		}
		for (int i = 0; i < groupPosList.Count; i++)
		{
			groupPosCanStandList.Add(true);
		}
		if (groupAI.checkIsShipGroup() || groupAI.checkIsWarplaneGroup())
		{
			isCarry = true;
		}
		// Units are placed on the first spots only when there are enough spots for all of them;
		// otherwise they stay where they are.
		if (groupAI.groupAIList.Count <= groupPosList.Count)
		{
			for (int i = 0; i < groupAI.groupAIList.Count; i+=1)
			{
				groupAI.groupAIList[i].transform.position = groupPosList[i];
			}
		}
		speed = groupAI.myGroup.speed;
	}

	/// <summary>
	/// Advances a unit one frame toward target and returns true once it has arrived. The test
	/// compares the horizontal squared distance with the squared step speed*deltaTime: with speed
	/// 10 and deltaTime 0.02 the step is 0.2, so a unit 0.15 away (0.0225 &lt; 0.04) snaps to the
	/// target instead of overshooting.
	/// </summary>
	public bool moveToTarget(Base_AI baseAI, Vector3 target)
	{
		tmp = target - baseAI.transform.position;
		timeDelta = Time.deltaTime;
		if (tmp.x * tmp.x + tmp.z * tmp.z >= speed * speed * timeDelta * timeDelta)
		{
			
			
			if (isCarry)
			{
				Vector3 position = baseAI.transform.position + tmp.normalized * speed * timeDelta;
				position = new Vector3(position.x, baseAI.transform.position.y, position.z);
				baseAI.transform.position = position;
			}
			else
			{
				Vector3 nextPosition = baseAI.transform.position + tmp.normalized * speed * timeDelta;
				// Other units follow the ground height; when the lookup is out of reach or the
				// unit is not visible, they move along the raw direction, y included.
				float groundHeight = SO_Scene.instance.heightManager.getHeightPosition(nextPosition);
				if (groundHeight == SO_HeightManager.notInReach || !baseAI.checkIsVisiable())
				{
					baseAI.transform.position = nextPosition;
				}
				else
				{
					// Pitch and roll ease toward the slope between the current and next ground
					// positions; a unit not facing the right direction gets negated angles and
					// zero yaw.
					Vector3 slopeDir = new Vector3(nextPosition.x, groundHeight, nextPosition.z) - baseAI.transform.position;
					Quaternion tiltRotation = Quaternion.identity;
					if (slopeDir != Vector3.zero)
					{
						tiltRotation = Quaternion.Lerp(baseAI.transform.rotation, Quaternion.LookRotation(slopeDir), 50f * timeDelta);
					}
					if (baseAI.isRightDirection())
					{
						baseAI.transform.eulerAngles = new Vector3(tiltRotation.eulerAngles.x, baseAI.transform.eulerAngles.y, tiltRotation.eulerAngles.z);
					}
					else
					{
						baseAI.transform.eulerAngles = new Vector3(-tiltRotation.eulerAngles.x, 0f, -tiltRotation.eulerAngles.z);
					}
					baseAI.transform.position = new Vector3(nextPosition.x, groundHeight, nextPosition.z);
				}
			}
			baseAI.move();
			return false;
		}
		Vector3 arrivePosition = target;
		if (isCarry)
		{
			baseAI.transform.position = new Vector3(arrivePosition.x, baseAI.transform.position.y, arrivePosition.z);
		}
		else
		{
			float arriveHeight = SO_Scene.instance.heightManager.getHeightPosition(arrivePosition);
			if (arriveHeight != SO_HeightManager.notInReach && baseAI.checkIsVisiable())
			{
				
			}
			Vector3 forward = arrivePosition - baseAI.transform.position;
			Quaternion arriveRotation = Quaternion.identity;
			if (forward != Vector3.zero)
			{
				arriveRotation = Quaternion.Lerp(baseAI.transform.rotation, Quaternion.LookRotation(forward), 50f * timeDelta);
			}
			if (baseAI.isRightDirection())
			{
				baseAI.transform.eulerAngles = new Vector3(arriveRotation.eulerAngles.x, baseAI.transform.eulerAngles.y, arriveRotation.eulerAngles.z);
			}
			else
			{
				baseAI.transform.eulerAngles = new Vector3(-arriveRotation.eulerAngles.x, 0f, -arriveRotation.eulerAngles.z);
			}
			// Non-carried units land exactly on target, y included, so the spot heights from init
			// decide their final height.
			baseAI.transform.position = arrivePosition;
		}
		baseAI.stop();
		return true;
	}

	/// <summary>
	/// Draws random spot indices until it hits a free one, then marks it taken and returns its
	/// position, so no two targets in one round share a spot. startRandomMove frees all spots first
	/// and asks for no more spots than exist.
	/// </summary>
	public Vector3 seekCanStandPosition()
	{
		int count = groupPosList.Count;
		Vector3 standPosition = Vector3.zero;
		bool isFound = false;
		int randomIndex = 0;
		while (!isFound)
		{
			randomIndex = UnityEngine.Random.Range(0, count);
			if (groupPosCanStandList[randomIndex])
			{
				isFound = true;
				groupPosCanStandList[randomIndex] = false;
				standPosition = groupPosList[randomIndex];
			}
		}
		return standPosition;
	}

	/// <summary>
	/// Frees every spot and then picks new ones: one for a carried group, one per unit otherwise, as far as spots allow.
	/// Units rotate toward their spots before any movement starts.
	/// </summary>
	public void startRandomMove()
	{
		// Clearing these restarts the one-second wait in checkRandomMoveOver and sends Update back
		// to the turning phase.
		checkGrounpIsAllRight = false;
		isRotateOk = false;
		listRandomPos.Clear();
		groupRandomMoveOver.Clear();
		int i= 0;
		while (i < groupPosCanStandList.Count)
		{
			groupPosCanStandList[i] = true;
			i++;
		}
		if (isCarry)
		{
			listRandomPos.Add(seekCanStandPosition());
			groupRandomMoveOver.Add(false);
		}
		else
		{
			int j = 0;
			while (j < groupAI.groupAIList.Count && j < groupPosList.Count)
			{
				listRandomPos.Add(seekCanStandPosition());
				groupRandomMoveOver.Add(false);
				j+=1;
			}
		}
		isStartRandom = true;
	}

	/// <summary>
	/// Nothing runs after the game ends; the rotation phase repeats until isRotateOk, then the
	/// movement phase takes over.
	/// </summary>
	private void Update()
	{
		if (!GunshipGameData.isGameEnd && isStartRandom)
		{
			if (isRotateOk)
			{
				updateMove();
			}
			else
			{
				updateRotate();
			}
		}
	}

	public void updateMove()
	{
		// Target i is paired with unit i, so for carried groups only the first unit gets a target
		// and moves.
		for (int i = 0; i < groupRandomMoveOver.Count; i++)
		{
			groupRandomMoveOver[i] = moveToTarget(groupAI.groupAIList[i], listRandomPos[i]);
		}
	}

	public void updateRotate()
	{
		// Recomputed every frame: it starts true and any unit still turning clears it, so movement
		// begins only on the frame in which all units report done. A unit already on its spot
		// turns to the identity rotation.
		isRotateOk = true;
		for (int i = 0; i < listRandomPos.Count; i++)
		{
			Vector3 flatDir = listRandomPos[i] - groupAI.groupAIList[i].transform.position;
			flatDir = new Vector3(flatDir.x, 0f, flatDir.z);
			bool isRotateDone = true;
			if (flatDir == Vector3.zero)
			{
				isRotateDone = groupAI.groupAIList[i].rotate(Quaternion.Euler(Vector3.zero));
			}
			else
			{
				isRotateDone = groupAI.groupAIList[i].rotate(Quaternion.LookRotation(flatDir));
			}
			if (!isRotateDone)
			{
				isRotateOk = isRotateDone;
			}
		}
	}
}
