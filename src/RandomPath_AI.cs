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

	public bool isStartRandom;

	public bool isCarry;

	[UnityEngine.Serialization.FormerlySerializedAs("grounpRandomMoveOver")]
	public List<bool> groupRandomMoveOver = new List<bool>();

	public List<Vector3> listRandomPos = new List<Vector3>();

	private bool checkGrounpIsAllRight;

	private float checkIsAllRightTime;

	private bool isRotateOk;

	public float speed;

	private float moveTime;

	private float timeDelta;

	private Vector3 tmp;

	/// <summary>
	/// Returns true only after every unit has reached its spot and a further second has passed; the
	/// first all-arrived call starts that one-second timer.
	/// </summary>
	public bool checkRandomMoveOver()
	{
		bool flag = true;
		int i = 0;
		while (i < groupRandomMoveOver.Count)
		{
			if (!groupRandomMoveOver[i])
			{
				flag = false;
				return false;
			}
			i++;
		}
		if (flag)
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

	/// <summary>
	/// Removes the spot and arrival flag at the same index so the two lists stay aligned; the index
	/// must be valid whenever any spots remain.
	/// </summary>
	public void destoryRandom(int index)
	{
		if (listRandomPos.Count > 0)
		{
			groupRandomMoveOver.RemoveAt(index);
			listRandomPos.RemoveAt(index);
		}
	}

	public void endRandomMove()
	{
		isStartRandom = false;
		int i = 0;
		while (i < groupAI.groupAIList.Count)
		{
			groupAI.groupAIList[i].stop();
			i++;
		}
	}

	/// <summary>
	/// Collects every child whose name contains "defence" under the group's map entry; mapIndex is
	/// 1-based, hence the minus one.
	/// </summary>
	public void init()
	{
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
		// Non-warplane groups get each spot's height snapped through setPositionY; warplanes keep
		// the authored height.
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
		// Ships and warplanes move at a fixed height and take one shared spot, not one spot per
		// unit.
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
	/// Moves one frame toward the target on the XZ plane and returns true once it arrives. Example:
	/// speed 10 at 0.02 s per frame gives a step of 0.2, so a horizontal gap under 0.2 snaps to the
	/// target.
	/// </summary>
	public bool moveToTarget(Base_AI baseAI, Vector3 target)
	{
		tmp = target - baseAI.transform.position;
		timeDelta = Time.deltaTime;
		if (tmp.x * tmp.x + tmp.z * tmp.z >= speed * speed * timeDelta * timeDelta)
		{
			
			
			if (isCarry)
			{
				// Carried units keep their current height and only slide horizontally.
				Vector3 position = baseAI.transform.position + tmp.normalized * speed * timeDelta;
				position = new Vector3(position.x, baseAI.transform.position.y, position.z);
				baseAI.transform.position = position;
			}
			else
			{
				Vector3 vector = baseAI.transform.position + tmp.normalized * speed * timeDelta;
				float num = SO_Scene.instance.heightManager.getHeightPosition(vector);
				// With no terrain height or an unseen unit, the flat step is used as is, skipping
				// the slope tilt.
				if (num == SO_HeightManager.notInReach || !baseAI.checkIsVisiable())
				{
					baseAI.transform.position = vector;
				}
				else
				{
					Vector3 a = new Vector3(vector.x, num, vector.z) - baseAI.transform.position;
					Quaternion quaternion = Quaternion.identity;
					if (a != Vector3.zero)
					{
						// Tilts toward the slope with a blend factor of 50*deltaTime, which is 1
						// at 0.02 s per frame, so it reaches the full slope within about a frame.
						quaternion = Quaternion.Lerp(baseAI.transform.rotation, Quaternion.LookRotation(a), 50f * timeDelta);
					}
					if (baseAI.isRightDirection())
					{
						baseAI.transform.eulerAngles = new Vector3(quaternion.eulerAngles.x, baseAI.transform.eulerAngles.y, quaternion.eulerAngles.z);
					}
					else
					{
						// Units that are not facing the right way get the tilt negated and yaw
						// reset to 0.
						baseAI.transform.eulerAngles = new Vector3(-quaternion.eulerAngles.x, 0f, -quaternion.eulerAngles.z);
					}
					baseAI.transform.position = new Vector3(vector.x, num, vector.z);
				}
			}
			baseAI.move();
			return false;
		}
		Vector3 position2 = target;
		if (isCarry)
		{
			baseAI.transform.position = new Vector3(position2.x, baseAI.transform.position.y, position2.z);
		}
		else
		{
			float num2 = SO_Scene.instance.heightManager.getHeightPosition(position2);
			if (num2 != SO_HeightManager.notInReach && baseAI.checkIsVisiable())
			{
				
			}
			Vector3 forward = position2 - baseAI.transform.position;
			Quaternion quaternion2 = Quaternion.identity;
			if (forward != Vector3.zero)
			{
				quaternion2 = Quaternion.Lerp(baseAI.transform.rotation, Quaternion.LookRotation(forward), 50f * timeDelta);
			}
			if (baseAI.isRightDirection())
			{
				baseAI.transform.eulerAngles = new Vector3(quaternion2.eulerAngles.x, baseAI.transform.eulerAngles.y, quaternion2.eulerAngles.z);
			}
			else
			{
				baseAI.transform.eulerAngles = new Vector3(-quaternion2.eulerAngles.x, 0f, -quaternion2.eulerAngles.z);
			}
			baseAI.transform.position = position2;
		}
		baseAI.stop();
		return true;
	}

	/// <summary>
	/// Picks a random free spot and marks it taken. This loops forever when no spot is free, so
	/// callers must not request more spots than exist.
	/// </summary>
	public Vector3 seekCanStandPosition()
	{
		int count = groupPosList.Count;
		Vector3 vector = Vector3.zero;
		bool flag = false;
		int num = 0;
		while (!flag)
		{
			num = UnityEngine.Random.Range(0, count);
			if (groupPosCanStandList[num])
			{
				flag = true;
				groupPosCanStandList[num] = false;
				vector = groupPosList[num];
			}
		}
		return vector;
	}

	/// <summary>
	/// Frees every spot and then picks new ones: one for a carried group, one per unit otherwise, as far as spots allow.
	/// Units rotate toward their spots before any movement starts.
	/// </summary>
	public void startRandomMove()
	{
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

	/// <summary>
	/// Spot i belongs to unit i; a carried group has one spot, so only its first unit moves.
	/// </summary>
	public void updateMove()
	{
		for (int i = 0; i < groupRandomMoveOver.Count; i++)
		{
			groupRandomMoveOver[i] = moveToTarget(groupAI.groupAIList[i], listRandomPos[i]);
		}
	}

	/// <summary>
	/// Stays in the rotate phase until every unit reports its turn as finished; one unfinished turn
	/// keeps isRotateOk false for the next frame.
	/// </summary>
	public void updateRotate()
	{
		isRotateOk = true;
		for (int i = 0; i < listRandomPos.Count; i++)
		{
			Vector3 a = listRandomPos[i] - groupAI.groupAIList[i].transform.position;
			a = new Vector3(a.x, 0f, a.z);
			bool flag = true;
			// A unit already on its spot turns to the identity heading, because LookRotation needs
			// a non-zero vector.
			if (a == Vector3.zero)
			{
				flag = groupAI.groupAIList[i].rotate(Quaternion.Euler(Vector3.zero));
			}
			else
			{
				flag = groupAI.groupAIList[i].rotate(Quaternion.LookRotation(a));
			}
			if (!flag)
			{
				isRotateOk = flag;
			}
		}
	}
}
