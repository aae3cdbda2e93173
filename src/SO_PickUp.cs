/*
 * Creates and tracks pickup items. initDrop spawns a drop at an object's position that rises by a
 * height set per map, with its type taken from the item table. Health, weapon, oil and message
 * drops go into dropList; oil and message drops, like the groups from initMissionPickUpObj, also
 * go into pickUpTaskObjList with a radar. pickUp and checkCanPickUp act on the Picker of the
 * touched object's parent. reset destroys the listed drops and empties both lists.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;

/*
 *掉落处理类，负责添加掉落包
 */
public class SO_PickUp : MonoBehaviour {
	public GameObject coinBase;
	public GameObject healthBase;
	public GameObject resumeWeaponBase;
	public GameObject chipBase;
	public GameObject messageBase;
	public GameObject oilBase;
	
	public static SO_PickUp instance;

	[FormerlySerializedAs("pickUpMissionObjList")]
	public List<Picker> pickUpTaskObjList = new List<Picker>();

	//储存掉落物品的list
	public List<GameObject> dropList= new List<GameObject>();

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Only the parent is checked, so an object without a parent raises a null reference.
	/// </summary>
	public bool checkCanPickUp(GameObject obj){
		if(obj.transform.parent.gameObject.GetComponent<Picker>() == null){
			return false;
		}
		return true;
	}

	public void initDrop(GameObject obj,int dropIndex){
		OneItemCvsReader.ItemProperty itemProp = OneItemCvsReader.instance.getItemProperty(dropIndex);
		// Index 7 is always treated as a message drop, whatever type the table gives it.
		if(dropIndex == 7)
		{
			itemProp.myItemType = OneItemCvsReader.ItemType.MESSAGE;
		}
		GameObject drop = new GameObject("drop_"+dropIndex);
		// Stays 0 for a mapIndex outside 1 to 6, so the drop does not rise.
		float upDistance = 0f;

		if(GunshipGameData.mapIndex == 1){
			upDistance = 80;
		}
		else if(GunshipGameData.mapIndex == 2){
			upDistance = 110;
		}
		else if(GunshipGameData.mapIndex == 3){
			upDistance = 130;
		}
		else if(GunshipGameData.mapIndex == 4){
			upDistance = 125;
		}
		else if(GunshipGameData.mapIndex == 5){
			upDistance = 135;
		}
		else if(GunshipGameData.mapIndex == 6){
			upDistance = 85;
		}

		drop.transform.position = new Vector3(obj.transform.position.x,obj.transform.position.y,obj.transform.position.z);
		Picker temp = drop.AddComponent<Picker>();
		temp.startMoveUp(upDistance);
		
		// Coin drops are not added to dropList, so reset does not destroy them.
		if(itemProp.myItemType == OneItemCvsReader.ItemType.COIN){
			temp.par1 = itemProp.paraOne;
			temp.initType(coinBase,Picker.TYPE.coin);
		}
		else if(itemProp.myItemType == OneItemCvsReader.ItemType.RESUME_HEALTH){
			temp.par1 = itemProp.paraOne;
			temp.initType(healthBase,Picker.TYPE.resumeHealth);
			dropList.Add(temp.gameObject);
		}
		else if(itemProp.myItemType == OneItemCvsReader.ItemType.RESUME_WEAPON){
			temp.initType(resumeWeaponBase,Picker.TYPE.resumeWeapon);
			dropList.Add(temp.gameObject);
		}
		else if(itemProp.myItemType == OneItemCvsReader.ItemType.OIL_BOX)
		{
			temp.initType(oilBase,Picker.TYPE.oilBox);
			temp.initRadar();
			pickUpTaskObjList.Add(temp);
			dropList.Add(temp.gameObject);
		}
		else if(itemProp.myItemType == OneItemCvsReader.ItemType.MESSAGE)
		{
			temp.initType(messageBase,Picker.TYPE.message);
			temp.initRadar();
			pickUpTaskObjList.Add(temp);
			dropList.Add(temp.gameObject);
		}

	}

	/*
     *初始化拾取类型的所有挂接的物体
     */
	public void initMissionPickUpObj(GameObject parent,Picker.TYPE type){
		// Each child gets its own Picker using the prefab for the type; any type other than coin,
		// oilBox, message or smallChip passes a null prefab.
		for(int i = 0;i < parent.transform.childCount;i ++){
			Picker temp = parent.transform.GetChild(i).gameObject.AddComponent<Picker>();		
			GameObject type1 = null;


			if(type == Picker.TYPE.coin){
				type1 = coinBase;
			}
			else if(type == Picker.TYPE.oilBox)
			{
				type1 = oilBase;
			}
			else if(type == Picker.TYPE.message)
			{
				type1 = messageBase;
			}
			else if(type == Picker.TYPE.smallChip)
			{
				type1 = chipBase;
			}
			temp.initType(type1,type);
		}

		// The parent also gets a Picker with isBase false; only this parent is registered in the
		// task list with a radar, not its children.
		Picker temp1 = parent.AddComponent<Picker>();
		temp1.isBase = false;
		pickUpTaskObjList.Add(temp1);
		temp1.pickUpType = type;
		temp1.initRadar();
	}

	public void pickUp(GameObject obj){
		obj.transform.parent.gameObject.GetComponent<Picker>().pickUp();
		
	}

	public void reset()
	{
		// Destroys each tracked drop at once before both lists are cleared.
		for(int i = 0;i < dropList.Count;i ++){
			DestroyImmediate(dropList[i].gameObject);
		}
		pickUpTaskObjList.Clear();
		dropList.Clear();
	}

}
