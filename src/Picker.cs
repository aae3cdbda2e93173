using UnityEngine;

/// <summary>
/// A pickup in the world. An item Picker holds its model, whose trigger collider is what the plane
/// touches; a group Picker (isBase false) is the parent of a mission's items and only stands for
/// them on the radar. Items of a group, oil boxes and messages count toward the COLLECT task.
/// </summary>
public class Picker : MonoBehaviour
{
	/// <summary>
	/// The first four are the ids of the COLLECT task table.
	/// </summary>
	public enum TYPE { coin = 0, oilBox, message, smallChip, resumeHealth, resumeWeapon }

	public const float MOVE_UP_TIME = 1f;

	public TYPE pickUpType;

	/// <summary>
	/// Coins for a coin, percent of full health for a health pack.
	/// </summary>
	public int par1;

	public bool isBase = true;

	public Vector3 radarPos;

	public GameObject radarObj;

	private Vector3 moveUpStart;

	private float moveUpDistance;

	private float moveUpStartTime;

	private bool isMoveUp;

	/// <summary>
	/// A drop rises upDistance from where it was left, over MOVE_UP_TIME seconds.
	/// </summary>
	public void startMoveUp(float upDistance)
	{
		moveUpStart = transform.position;
		moveUpDistance = upDistance;
		moveUpStartTime = Time.time;
		isMoveUp = true;
	}

	public void initType(GameObject baseModel, TYPE type)
	{
		pickUpType = type;
		GameObject model = Instantiate(baseModel) as GameObject;
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
	}

	public void initRadar()
	{
		radarObj = UI_Radiu.instance.getPickupTarget(pickUpType);
		radarObj.active = false;
	}

	/// <summary>
	/// Also sets radarPos: the item itself, or for a group the first item not yet picked.
	/// </summary>
	public bool checkIsInRadar()
	{
		if (isBase)
		{
			radarPos = transform.position;
			return gameObject.active;
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.active)
			{
				radarPos = transform.GetChild(i).position;
				return true;
			}
		}
		return false;
	}

	public void setRadar(Vector3 radarLocalPos)
	{
		radarObj.active = true;
		// The -1 z offset keeps the marker in front of the radar background.
		radarObj.transform.localPosition = radarLocalPos + new Vector3(0f, 0f, -1f);
		radarObj.transform.rotation = Quaternion.identity;
	}

	public void outOfRadar()
	{
		if (radarObj != null)
		{
			radarObj.active = false;
		}
	}

	/// <summary>
	/// Hidden first: the plane's trigger reports every frame while it overlaps.
	/// </summary>
	public void pickUp()
	{
		outOfRadar();
		gameObject.SetActiveRecursively(false);
		bool isTask = pickUpType == TYPE.oilBox || pickUpType == TYPE.message || pickUpType == TYPE.smallChip
			|| (transform.parent != null && transform.parent.GetComponent<Picker>() != null);
		if (pickUpType == TYPE.coin)
		{
			SO_Result.instance.pickUpItemCoinNum++;
			SO_Result.instance.pickUpItemCoinPrize += par1;
			SO_Particle.instance.addCoin();
		}
		else if (pickUpType == TYPE.resumeHealth)
		{
			WarplaneMine warplane = SO_Plane.instance.warplane;
			warplane.nowHealth = Mathf.Min(warplane.allHealth, warplane.nowHealth + warplane.allHealth * par1 / 100f);
			SO_Plane.instance.uiHealth.setWarplaneHealth();
			SO_Particle.instance.addHealth();
		}
		else if (pickUpType == TYPE.resumeWeapon)
		{
			// One more magazine for every limited weapon.
			for (int i = 0; i < SO_Weapon.instance.soWeaponList.Count; i++)
			{
				SO_Weapon.instance.soWeaponList[i].reAffordWeapon();
			}
		}
		if (isTask)
		{
			SO_Task.instance.taskAllData.coinCount++;
			SO_Task.instance.checkTask();
			UI_Task.instance.postTaskTxt(false);
		}
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_ITEM_GET);
	}

	private void Update()
	{
		if (isMoveUp)
		{
			float percent = (Time.time - moveUpStartTime) / MOVE_UP_TIME;
			if (percent >= 1f)
			{
				percent = 1f;
				isMoveUp = false;
			}
			transform.position = moveUpStart + Vector3.up * (moveUpDistance * percent);
		}
	}
}
