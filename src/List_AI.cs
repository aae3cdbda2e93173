/*
 * Keeps pools of enemy AI objects in five categories: ship, tank, plane, person and building. Each
 * category holds one list per sub-type, with a parallel list of free/used flags. MEMBER counts are
 * reset by initMember and filled by setMember from the names of a marker object's children.
 * createLevel then instantiates that many deactivated objects per sub-type, and postionInit moves
 * them onto the markers. checkCanFlushAI and flushAI hand free instances to a Group_AI and mark
 * them used. createLevel must run before postionInit, flushAI or reduceMember, which all index
 * into the pools it fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class List_AI : MonoBehaviour {

	/// <summary>
	/// Passed to the init of every created AI.
	/// </summary>
	public SO_Controler controler;

	/// <summary>
	/// Parent transform for every object createLevel instantiates.
	/// </summary>
	public Transform AIParent;
	/// <summary>
	/// One sub-type's instances; each entry's init receives its position j in this list and the
	/// sub-type index i.
	/// </summary>
	[Serializable]
	public class LIST_AI
	{
		public AI_ArrayList list = new AI_ArrayList();
	}
	/// <summary>
	/// Parallel to a LIST_AI: entry k turns true once flushTypeAI has handed instance k to a group.
	/// </summary>
	[Serializable]
	public class LIST_AI_IS_USE
	{
		public List<bool> list = new List<bool>();
	}

	/// <summary>
	/// Per-category counts, one entry per sub-type. initMember gives them widths of 3 person, 3
	/// plane, 4 ship, 6 tank and 10 building, matching the loop widths used in setMember and
	/// postionInit.
	/// </summary>
	[Serializable]
	public class MEMBER
	{
		public List<int> tankEveryListCount = new List<int>();
		public List<int> shipEveryListCount = new List<int>();
		public List<int> planeEveryListCount = new List<int>();
		public List<int> personEveryListCount = new List<int>();
		public List<int> buildingEveryListCount = new List<int>();
	}

	public void AIDestory(int type, int index)
	{
	}
	
	/// <summary>
	/// Returns true only if, for each sub-type index j in the group's counts, the pool still has at
	/// least that many false flags. The first shortfall returns false. Each j must exist in the
	/// matching is-use list.
	/// </summary>
	public bool checkCanFlushAI(Group_AI grounpAI) {
		for(int j=0; j<grounpAI.myGroup.grounpMember.personEveryListCount.Count; j++){
			if (checkTypeCanFlushAI(personIsUseList[j].list, grounpAI.myGroup.grounpMember.personEveryListCount[j]))
			{
				continue;
			}
			else
			{
				return false;
			}
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.planeEveryListCount.Count; j++){
			if (checkTypeCanFlushAI(planeIsUseList[j].list, grounpAI.myGroup.grounpMember.planeEveryListCount[j]))
			{
				continue;
			}
			else
			{
				return false;
			}
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.shipEveryListCount.Count; j++){
			if (checkTypeCanFlushAI(shipIsUseList[j].list, grounpAI.myGroup.grounpMember.shipEveryListCount[j]))
			{
				continue;
			}
			else
			{
				return false;
			}
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.tankEveryListCount.Count; j++){
			if (checkTypeCanFlushAI(tankIsUseList[j].list, grounpAI.myGroup.grounpMember.tankEveryListCount[j]))
			{
				continue;
			}
			else
			{
				return false;
			}
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.buildingEveryListCount.Count; j++){
			if (checkTypeCanFlushAI(buildingIsUseList[j].list, grounpAI.myGroup.grounpMember.buildingEveryListCount[j]))
			{
				continue;
			}
			else
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// isUseCount ends as the number of false entries. For example, flags [true,false,false] with
	/// allCount 3 give 2, which is less than 3, so the result is false. An allCount of 0 always
	/// passes.
	/// </summary>
	private bool checkTypeCanFlushAI(List<bool> typeIsUse, int allCount)
	{
		int isUseCount = 0;
		for (int i = 0; i < typeIsUse.Count; i++)
		{
			if (!typeIsUse[i])
			{
				isUseCount++;
			}
		}
		if (isUseCount < allCount)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Appends every pooled instance to grounpAIList in the order ship, plane, tank, person,
	/// building, sub-type by sub-type. The target is not cleared first.
	/// </summary>
	public void copyList(AI_ArrayList grounpAIList)
	{
		for (int i = 0; i < shipAIList.Count; i++)
		{
			grounpAIList.AddRange(shipAIList[i].list);
		}
		for (int i = 0; i < planeAIList.Count; i++)
		{
			grounpAIList.AddRange(planeAIList[i].list);
		}
		for (int i = 0; i < tankAIList.Count; i++)
		{
			grounpAIList.AddRange(tankAIList[i].list);
		}
		for (int i = 0; i < personAIList.Count; i++)
		{
			grounpAIList.AddRange(personAIList[i].list);
		}
		for (int i = 0; i < buildingAIList.Count; i++)
		{
			grounpAIList.AddRange(buildingAIList[i].list);
		}
	}
	
	/// <summary>
	/// For each category and sub-type i, instantiates the member's count of copies of the base
	/// prefab at index i. Each copy gets the category's AI component, is initialised, deactivated
	/// and paired with a false flag. The base lists need an entry for every counted sub-type.
	/// </summary>
	public void createLevel(MEMBER member, AI_ArrayList enemyBaseAIList)
	{
		for (int i=0; i<member.shipEveryListCount.Count; i++)
		{
			LIST_AI tempList = new LIST_AI();
			LIST_AI_IS_USE tempIsUseList = new LIST_AI_IS_USE();
			GameObject tempGo = shipBaseList[i];
			for (int j=0; j<member.shipEveryListCount[i]; j++)
			{
				GameObject grounpPrefab = Instantiate(tempGo) as GameObject;
				grounpPrefab.transform.parent = AIParent;
				tempList.list.Add(grounpPrefab.AddComponent<Ship_AI>());
				// Index j is valid here because tempList starts empty and gains exactly one entry
				// per pass.
				tempList.list[j].init(controler, j, i); 
				tempIsUseList.list.Add(false);
				grounpPrefab.SetActiveRecursively(false);
			}
			shipAIList.Add(tempList);
			shipIsUseList.Add(tempIsUseList);
		}
		for (int i=0; i<member.tankEveryListCount.Count; i++)
		{
			LIST_AI tempList = new LIST_AI();
			LIST_AI_IS_USE tempIsUseList = new LIST_AI_IS_USE();
			GameObject tempGo = tankBaseList[i];
			for (int j=0; j<member.tankEveryListCount[i]; j++)
			{
				GameObject grounpPrefab = Instantiate(tempGo) as GameObject;
				grounpPrefab.transform.parent = AIParent;
				tempList.list.Add(grounpPrefab.AddComponent<Tank_AI>());
				tempList.list[j].init(controler, j, i); 
				tempIsUseList.list.Add(false);
				grounpPrefab.SetActiveRecursively(false);
			}
			tankAIList.Add(tempList);
			tankIsUseList.Add(tempIsUseList);
		}
		for (int i=0; i<member.planeEveryListCount.Count; i++)
		{
			LIST_AI tempList = new LIST_AI();
			LIST_AI_IS_USE tempIsUseList = new LIST_AI_IS_USE();
			GameObject tempGo = planeBaseList[i];
			for (int j=0; j<member.planeEveryListCount[i]; j++)
			{
				GameObject grounpPrefab = Instantiate(tempGo) as GameObject;
				grounpPrefab.transform.parent = AIParent;
				tempList.list.Add(grounpPrefab.AddComponent<Warplane_AI>());
				// Planes alone get commonInit, and it runs before init.
				Warplane_AI temp = grounpPrefab.GetComponent<Warplane_AI>();
				temp.commonInit();
				tempList.list[j].init(controler, j, i); 
				tempIsUseList.list.Add(false);
				grounpPrefab.SetActiveRecursively(false);
			}
			planeAIList.Add(tempList);
			planeIsUseList.Add(tempIsUseList);
		}
		for (int i=0; i<member.personEveryListCount.Count; i++)
		{
			LIST_AI tempList = new LIST_AI();
			LIST_AI_IS_USE tempIsUseList = new LIST_AI_IS_USE();
			GameObject tempGo = personBaseList[i];
			for (int j=0; j<member.personEveryListCount[i]; j++)
			{
				GameObject grounpPrefab = Instantiate(tempGo) as GameObject;
				grounpPrefab.transform.parent = AIParent;
				tempList.list.Add(grounpPrefab.AddComponent<PersonOfEnemy_AI>());
				tempList.list[j].init(controler, j, i); 
				tempIsUseList.list.Add(false);
				grounpPrefab.SetActiveRecursively(false);
			}
			personAIList.Add(tempList);
			personIsUseList.Add(tempIsUseList);
		}
		for (int i=0; i<member.buildingEveryListCount.Count; i++)
		{
			LIST_AI tempList = new LIST_AI();
			LIST_AI_IS_USE tempIsUseList = new LIST_AI_IS_USE();
			GameObject tempGo = buildingBaseList[i];
			for (int j=0; j<member.buildingEveryListCount[i]; j++)
			{
				GameObject grounpPrefab = Instantiate(tempGo) as GameObject;
				grounpPrefab.transform.parent = AIParent;
				tempList.list.Add(grounpPrefab.AddComponent<Building_AI>());
				tempList.list[j].init(controler, j, i); 
				tempIsUseList.list.Add(false);
				grounpPrefab.SetActiveRecursively(false);
			}
			buildingAIList.Add(tempList);
			buildingIsUseList.Add(tempIsUseList);
		}
		// Every pooled instance is also copied into enemyBaseAIList. Each entry there is then
		// deactivated, including any the list held before this call.
		this.copyList(enemyBaseAIList);
		for(int i=0; i<enemyBaseAIList.Count; i++){
			enemyBaseAIList[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// For each sub-type j, takes the group's requested count of free instances and appends them to
	/// the matching sub-list of grounpAI.listAI. checkCanFlushAI tests the same counts beforehand;
	/// if the pool is short, fewer instances are handed over.
	/// </summary>
	public void flushAI(Group_AI grounpAI) {
		for(int j=0; j<grounpAI.myGroup.grounpMember.personEveryListCount.Count; j++){
			flushTypeAI(
				personIsUseList[j].list,
				personAIList[j].list,
				grounpAI.myGroup.grounpMember.personEveryListCount[j],
				grounpAI.listAI.personAIList[j].list);
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.planeEveryListCount.Count; j++){
			flushTypeAI(
				planeIsUseList[j].list,
				planeAIList[j].list,
				grounpAI.myGroup.grounpMember.planeEveryListCount[j],
				grounpAI.listAI.planeAIList[j].list);
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.shipEveryListCount.Count; j++){
			flushTypeAI(
				shipIsUseList[j].list,
				shipAIList[j].list,
				grounpAI.myGroup.grounpMember.shipEveryListCount[j],
				grounpAI.listAI.shipAIList[j].list);
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.tankEveryListCount.Count; j++){
			flushTypeAI(
				tankIsUseList[j].list,
				tankAIList[j].list,
				grounpAI.myGroup.grounpMember.tankEveryListCount[j],
				grounpAI.listAI.tankAIList[j].list);
		}
		for(int j=0; j<grounpAI.myGroup.grounpMember.buildingEveryListCount.Count; j++){
			flushTypeAI(
				buildingIsUseList[j].list,
				buildingAIList[j].list,
				grounpAI.myGroup.grounpMember.buildingEveryListCount[j],
				grounpAI.listAI.buildingAIList[j].list);
		}
	}
	
	/// <summary>
	/// Each of allCount passes scans from the start, takes the first false slot, marks it true and
	/// adds that instance. For example, flags [true,false,false] with allCount 2 hand out instances
	/// 1 and 2, leaving every flag true. A pass that finds no free slot adds nothing.
	/// </summary>
	private void flushTypeAI(List<bool> typeIsUse, 
	                         AI_ArrayList typeBaseAI, 
	                         int allCount,
	                         AI_ArrayList grounpBaseAIList)
	{
		for(int j=0; j<allCount; j++){
			for(int k=0; k<typeIsUse.Count; k++){
				if(typeIsUse[k] == false){
					grounpBaseAIList.Add(typeBaseAI[k]);
					typeIsUse[k] = true;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Plane pool, one LIST_AI per plane sub-type, filled by createLevel.
	/// </summary>
	public List<LIST_AI> planeAIList = new List<LIST_AI>();
	
	/// <summary>
	/// Total planes across all sub-types, which shrinks as reduceMember removes entries.
	/// </summary>
	public int getPlaneCount()
	{
		int temp = 0;
		for (int i=0; i<planeAIList.Count; i++)
		{
			temp += planeAIList[i].list.Count;
		}
		return temp;
	}
	
	/// <summary>
	/// Index of the first plane sub-type that still has an instance, or -1 when every one is empty
	/// or none exist.
	/// </summary>
	public int getReducePlaneType()
	{
		for (int i=0; i<planeAIList.Count; i++)
		{
			if (planeAIList[i].list.Count > 0)
			{
				return i;
			}
		}
		return -1;
	}
	
	public List<LIST_AI> shipAIList = new List<LIST_AI>();
	
	public int getShipCount()
	{
		int temp = 0;
		for (int i=0; i<shipAIList.Count; i++)
		{
			temp += shipAIList[i].list.Count;
		}
		return temp;
	}
	
	public List<LIST_AI> personAIList = new List<LIST_AI>();
	
	public List<LIST_AI> tankAIList = new List<LIST_AI>();
		
	public List<LIST_AI> buildingAIList = new List<LIST_AI>();
	
	/// <summary>
	/// Replaces the list's contents with count empty LIST_AI entries; a count of 0 just empties it.
	/// </summary>
	public void initAIList(List<LIST_AI> list, int count)
	{
		list.Clear();
		for (int i=0; i<count; i++)
		{
			LIST_AI temp = new LIST_AI();
			list.Add(temp);
		}
	}
	
	/// <summary>
	/// Resets every count to zero at fixed widths. setMember and postionInit index these lists with
	/// loops of the same widths, so the sizes must stay in step.
	/// </summary>
	public void initMember(MEMBER member)
	{
		member.personEveryListCount.Clear();
		member.planeEveryListCount.Clear();
		member.shipEveryListCount.Clear();
		member.tankEveryListCount.Clear();
		member.buildingEveryListCount.Clear();
		for (int i=0; i<3; i++)
		{
			member.personEveryListCount.Add(0);
		}
		for (int i=0; i<3; i++)
		{
			member.planeEveryListCount.Add(0);
		}
		for (int i=0; i<4; i++)
		{
			member.shipEveryListCount.Add(0);
		}
		for (int i=0; i<6; i++)
		{
			member.tankEveryListCount.Add(0);
		}
		for (int i=0; i<10; i++)
		{
			member.buildingEveryListCount.Add(0);
		}
	}
	
	/// <summary>
	/// Moves pool instances onto the children of loadGrounpMessage. A fresh zeroed MEMBER acts as a
	/// per-sub-type cursor: the nth matching child takes instance n of that sub-type. createLevel
	/// must therefore already have made at least as many instances as setMember counted.
	/// </summary>
	public void postionInit(GameObject loadGrounpMessage)
	{		
		MEMBER grounpMember = new MEMBER();
		this.initMember(grounpMember);
		bool boolIsTrack = false;
		int shipIndex = 0;
		// A child whose name contains "ship" turns on ship mode. The character at index 4 is
		// parsed as the ship index, so such names need at least five characters. If several
		// children match, the last one wins.
		for(int i=0; i<loadGrounpMessage.transform.childCount; i++) {
			if(loadGrounpMessage.transform.GetChild(i).name.Contains("ship")){
				boolIsTrack = true;
				shipIndex = All_Powerful_Func.parseStrToInt(loadGrounpMessage.transform.GetChild(i).name.Substring(4, 1));
			}
		}
		for(int i=0; i<loadGrounpMessage.transform.childCount; i++) {
			for(int j=0; j<3; j++) {
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.PERSON_ARRAY[j])){
					// In ship mode the marker's exact position is kept; otherwise Y comes from
					// All_Powerful_Func.setPositionY while X and Z are kept.
					if(boolIsTrack){	
						personAIList[j].list[grounpMember.personEveryListCount[j]].transform.position = loadGrounpMessage.transform.GetChild(i).position;
						personAIList[j].list[grounpMember.personEveryListCount[j]].transform.rotation = loadGrounpMessage.transform.GetChild(i).rotation;
						personAIList[j].list [grounpMember.personEveryListCount [j]].name = loadGrounpMessage.transform.GetChild (i).name;
					}else {
						float positionY = All_Powerful_Func.setPositionY(loadGrounpMessage.transform.GetChild(i).position);
						personAIList[j].list[grounpMember.personEveryListCount[j]].transform.position = new Vector3(loadGrounpMessage.transform.GetChild(i).position.x, positionY, loadGrounpMessage.transform.GetChild(i).position.z);
						personAIList[j].list[grounpMember.personEveryListCount[j]].transform.rotation = loadGrounpMessage.transform.GetChild(i).rotation;
						personAIList[j].list [grounpMember.personEveryListCount [j]].name = loadGrounpMessage.transform.GetChild (i).name;
					}
									grounpMember.personEveryListCount [j]++;
					break;
				}
			}
			// Each category is checked on its own, so one name matching entries in two categories
			// moves one instance from each. Within a category, only the first matching sub-type is
			// used.
			for (int j=0; j<4; j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.SHIP_ARRAY[j])){
					float positionY = All_Powerful_Func.setPositionY(loadGrounpMessage.transform.GetChild(i).position);
					shipAIList[j].list[grounpMember.shipEveryListCount[j]].transform.position = new Vector3(loadGrounpMessage.transform.GetChild(i).position.x, positionY, loadGrounpMessage.transform.GetChild(i).position.z);
					shipAIList[j].list[grounpMember.shipEveryListCount[j]].transform.rotation = loadGrounpMessage.transform.GetChild(i).rotation;
						shipAIList[j].list [grounpMember.shipEveryListCount [j]].name = loadGrounpMessage.transform.GetChild (i).name;
					grounpMember.shipEveryListCount[j]++;
					break;
				}
			}

			for (int j=0; j<6; j++)
			{
				if (loadGrounpMessage.transform.GetChild (i).name.Contains (GlobalDefineData.TANK_ARRAY [j])) {
					float positionY = All_Powerful_Func.setPositionY (loadGrounpMessage.transform.GetChild (i).position);
					tankAIList [j].list [grounpMember.tankEveryListCount [j]].transform.position = new Vector3 (loadGrounpMessage.transform.GetChild (i).position.x, positionY, loadGrounpMessage.transform.GetChild (i).position.z);
					// Tanks ignore the marker's rotation and take the identity rotation.
					tankAIList [j].list [grounpMember.tankEveryListCount [j]].transform.rotation = Quaternion.identity;
					tankAIList [j].list [grounpMember.tankEveryListCount [j]].name = loadGrounpMessage.transform.GetChild (i).name;
					grounpMember.tankEveryListCount [j]++;
					break;
				}
			}
			for (int j=0; j<3; j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.PLANE_ARRAY[j])){
					if(boolIsTrack) {
						float positionY = All_Powerful_Func.setPositionY(loadGrounpMessage.transform.GetChild(i).position);
						float plusheight = 0;
						// In ship mode, planes are raised above the computed Y by 28 for ship
						// index 3 and by 15 for index 2; any other index adds nothing.
						switch(shipIndex) {
						case 3:
							plusheight = 28.0f;
							break;
						case 2:
							plusheight = 15.0f;
							break;
						}
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].transform.position = new Vector3(loadGrounpMessage.transform.GetChild(i).position.x, positionY + plusheight, loadGrounpMessage.transform.GetChild(i).position.z);
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].transform.rotation = Quaternion.identity;
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].name = loadGrounpMessage.transform.GetChild(i).name;
						grounpMember.planeEveryListCount[j]++;
					}else if(GunshipGameData.level >= GlobalDefineData.BOSS_START_LEVEL){ 
						float positionY = All_Powerful_Func.setPositionY(loadGrounpMessage.transform.GetChild(i).position);
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].transform.position = new Vector3(loadGrounpMessage.transform.GetChild(i).position.x, positionY, loadGrounpMessage.transform.GetChild(i).position.z);
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].transform.rotation = Quaternion.identity;
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].name = loadGrounpMessage.transform.GetChild(i).name;
						grounpMember.planeEveryListCount[j]++;
					}else {
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].transform.position = loadGrounpMessage.transform.GetChild(i).position;
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].transform.rotation = loadGrounpMessage.transform.GetChild(i).rotation;
						planeAIList[j].list[grounpMember.planeEveryListCount[j]].name = loadGrounpMessage.transform.GetChild(i).name;
						grounpMember.planeEveryListCount[j]++;
					}
					break;
				}
			}
			for (int j=0; j<10; j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.BUILDING_ARRAY[j])){
					float positionY = All_Powerful_Func.setPositionY(loadGrounpMessage.transform.GetChild(i).position);
					buildingAIList[j].list[grounpMember.buildingEveryListCount[j]].transform.position = new Vector3(loadGrounpMessage.transform.GetChild(i).position.x, positionY, loadGrounpMessage.transform.GetChild(i).position.z);
					buildingAIList[j].list[grounpMember.buildingEveryListCount[j]].transform.rotation = loadGrounpMessage.transform.GetChild(i).rotation;
					buildingAIList[j].list[grounpMember.buildingEveryListCount[j]].name = loadGrounpMessage.transform.GetChild(i).name;
					grounpMember.buildingEveryListCount[j]++;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Base prefabs per sub-type; createLevel instantiates entry i for sub-type i.
	/// </summary>
	public List<GameObject> tankBaseList = new List<GameObject>();
	public List<GameObject> shipBaseList = new List<GameObject>();
	public List<GameObject> planeBaseList = new List<GameObject>();
	public List<GameObject> personBaseList = new List<GameObject>();
	public List<GameObject> buildingBaseList = new List<GameObject>();

	/// <summary>
	/// Free/used flags, one list per sub-type, kept parallel to the AI pools by createLevel and
	/// flushTypeAI.
	/// </summary>
	public List<LIST_AI_IS_USE> planeIsUseList = new List<LIST_AI_IS_USE>();
	public List<LIST_AI_IS_USE> shipIsUseList = new List<LIST_AI_IS_USE>();
	public List<LIST_AI_IS_USE> personIsUseList = new List<LIST_AI_IS_USE>();
	public List<LIST_AI_IS_USE> tankIsUseList = new List<LIST_AI_IS_USE>();
	public List<LIST_AI_IS_USE> buildingIsUseList = new List<LIST_AI_IS_USE>();
	
	/// <summary>
	/// Treats index as a flat position across ship, plane, tank, person and building, the same
	/// order copyList uses. It decrements that sub-type's count and removes the instance from its
	/// pool list. An index past the total removes nothing.
	/// </summary>
	public void reduceMember(int index, MEMBER grounpMember)
	{
		int temp = 0;
		int tempIndex = 0;
		for (int i=0; i<grounpMember.shipEveryListCount.Count; i++)
		{
			temp += grounpMember.shipEveryListCount[i];
			// Example: ship counts [2,1] and index 2 give temp 2, so the check fails and tempIndex
			// becomes 2. Next temp is 3, so ship sub-type 1 loses element 2-2=0.
			if (index < temp)
			{
				grounpMember.shipEveryListCount[i]--;
				shipAIList[i].list.RemoveAt(index - tempIndex);
				return;
			}
			tempIndex += grounpMember.shipEveryListCount[i];
		}
		
		
		for (int i=0; i<grounpMember.planeEveryListCount.Count; i++)
		{
			temp += grounpMember.planeEveryListCount[i];
			if (index < temp)
			{
				grounpMember.planeEveryListCount[i]--;
				planeAIList[i].list.RemoveAt(index - tempIndex);
				return;
			}
			tempIndex += grounpMember.planeEveryListCount[i];
		}
		
		for (int i=0; i<grounpMember.tankEveryListCount.Count; i++)
		{
			temp += grounpMember.tankEveryListCount[i];
			if (index < temp)
			{
				grounpMember.tankEveryListCount[i]--;
				tankAIList[i].list.RemoveAt(index - tempIndex);
				return;
			}
			tempIndex += grounpMember.tankEveryListCount[i];
		}
		
		for (int i=0; i<grounpMember.personEveryListCount.Count; i++)
		{
			temp += grounpMember.personEveryListCount[i];
			if (index < temp)
			{
				grounpMember.personEveryListCount[i]--;
				personAIList[i].list.RemoveAt(index - tempIndex);
				return;
			}
			tempIndex += grounpMember.personEveryListCount[i];
		}
		
		for (int i=0; i<grounpMember.buildingEveryListCount.Count; i++)
		{
			temp += grounpMember.buildingEveryListCount[i];
			if (index < temp)
			{
				grounpMember.buildingEveryListCount[i]--;
				buildingAIList[i].list.RemoveAt(index - tempIndex);
				return;
			}
			tempIndex += grounpMember.buildingEveryListCount[i];
		}
	}
	
	/// <summary>
	/// Empties the five AI pools; the base prefab lists and is-use lists keep their contents.
	/// </summary>
	public void reset()
	{
		for (int i=0; i<tankAIList.Count; i++)
		{
			tankAIList.Clear();
		}
		for (int i=0; i<shipAIList.Count; i++)
		{
			shipAIList.Clear();
		}
		for (int i=0; i<planeAIList.Count; i++)
		{
			planeAIList.Clear();
		}
		for (int i=0; i<personAIList.Count; i++)
		{
			personAIList.Clear();
		}
		for (int i=0; i<buildingAIList.Count; i++)
		{
			buildingAIList.Clear();
		}
	}
	
	/// <summary>
	/// Adds one count per child of loadGrounpMessage for the first matching name in each category.
	/// Counts build on whatever grounpMember already holds, so initMember is needed first to start
	/// from zero.
	/// </summary>
	public void setMember(MEMBER grounpMember, GameObject loadGrounpMessage)
	{


		for(int i=0;i<loadGrounpMessage.transform.childCount;i++)
		{
			
			for(int j=0;j<3;j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.PERSON_ARRAY[j]))
				{
					grounpMember.personEveryListCount[j]++;
					break;
				}
			}
			
			for(int j=0;j<3;j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.PLANE_ARRAY[j]))
				{
					grounpMember.planeEveryListCount[j]++;
					break;
				}
			}
			
			for(int j=0;j<4;j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.SHIP_ARRAY[j]))
				{
					grounpMember.shipEveryListCount[j]++;
					break;
				}
			}
			
			for(int j=0;j<6;j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.TANK_ARRAY[j]))
				{
					grounpMember.tankEveryListCount[j]++;
					break;
				}
			}
			
			for(int j=0;j<10;j++)
			{
				if(loadGrounpMessage.transform.GetChild(i).name.Contains(GlobalDefineData.BUILDING_ARRAY[j]))
				{
					grounpMember.buildingEveryListCount[j]++;
					break;
				}
			}
			//清除子物体
			while (loadGrounpMessage.transform.GetChild(i).childCount > 0)
			{
				DestroyImmediate(loadGrounpMessage.transform.GetChild(i).GetChild(0).gameObject);
			}
		}
	}
}
