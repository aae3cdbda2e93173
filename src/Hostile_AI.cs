/*
 * Manages enemy groups. setGrounpData stores configuration in two parallel lists, one entry per
 * group, and init fills the pool counts, builds the level and spawns one Group_AI per stored
 * entry. reset destroys the spawned groups and respawns them from the same stored data. Every
 * fifth frame Update recomputes which active, non-warplane groups lie close enough to link with
 * each other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class Hostile_AI : MonoBehaviour
{
    /// <summary>
    /// These constants are squared distances: 180 units here and 360 units for ship groups.
    /// updateLinkGrounpMessage compares against the same values written out as literals.
    /// </summary>
    private const float link_grounp_common_distance = 32400f;
    private const float link_grounp_ship_distance = 129600f;
    public AI_ArrayList baseAIList = new AI_ArrayList();
    public SO_Controler controler;
    public List<Group_AI> grounpAIList = new List<Group_AI>();
    public Group_AI grounpAIObj;
    /// <summary>
    /// This list and grounpFightDataList are filled together, so the same index refers to one group
    /// in both.
    /// </summary>
    private List<Group_AI.GROUNP> grounpDataList = new List<Group_AI.GROUNP>();
    private List<Group_AI.GROUNP_FIGHT> grounpFightDataList = new List<Group_AI.GROUNP_FIGHT>();
    public static Hostile_AI instance;
    public bool isLackGrounp;
    public int count;
    public int randomCount;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// isLackGrounp becomes true while fewer than three groups have isBlush set. For example, two
    /// active groups give true and three give false.
    /// </summary>
    public void checkLackGrounp()
    {
        int flushedCount = 0;
        for (int i = 0; i < this.grounpAIList.Count; i++)
        {
            if (this.grounpAIList[i].isBlush)
            {
                flushedCount++;
            }
        }

        if (flushedCount >= 3)
        {
            this.isLackGrounp = false;
        }
        else
        {
            this.isLackGrounp = true;
        }

    }

    /// <summary>
    /// The memberCount argument is not stored. grounpIndex is always 1, and any nonzero
    /// flushFromDistance counts as true.
    /// </summary>
    public void setGrounpData(int index, int mapIndex, float grounpDirection, float speed, float attackDis, float defenceDistance, float flushTime, float waitAvoidRate, float attackAvoidRate, int flushFromDistance, int flushDueToMission, int memberCount, List<string> memberList)
    {
        Group_AI.GROUNP item = new Group_AI.GROUNP();
        item.index = index;
        item.produceTime = flushTime;
        item.mapIndex = mapIndex;
        item.speed = speed;
        item.waitAvoidRate = waitAvoidRate;
        item.attackAvoidRate = attackAvoidRate;
        item.directionAngle = grounpDirection;
        item.grounpIndex = 1;
        item.flushMission = flushDueToMission;

        if (flushFromDistance == 0)
        {
            item.isFlushFromDistance = false;
        }
        else
        {
            item.isFlushFromDistance = true;
        }

        item.grounpMemberDetail = memberList;
        Group_AI.GROUNP_FIGHT group_fight = new Group_AI.GROUNP_FIGHT();
        StateAI ai = new StateAI();
        group_fight.stateAI = ai;
        group_fight.attackDistance = attackDis;
        group_fight.prepareDistance = defenceDistance;

        // When the mobile-layer check passes, both avoid rates become 0 and both distances shrink
        // to 90%. For example, an attackDis of 100 becomes 90.
        if (SO_MobileLayer.checkAIDataFix())
        {
            item.waitAvoidRate = item.attackAvoidRate = 0f;
            group_fight.attackDistance *= 0.9f;
            group_fight.prepareDistance *= 0.9f;
        }

        this.grounpDataList.Add(item);
        this.grounpFightDataList.Add(group_fight);
    }

    /// <summary>
    /// This only appends to grounpAIList and never clears it, so callers must empty the list first
    /// to avoid duplicates, as reset does. Each spawned group shares its stored GROUNP_FIGHT
    /// object, so the state AI is reset here before startGame.
    /// </summary>
    public void grounpInit()
    {
        for (int i = 0; i < this.grounpDataList.Count; i++)
        {
            Group_AI item = UnityEngine.Object.Instantiate(this.grounpAIObj) as Group_AI;
            item.myGroup = this.grounpDataList[i];
            item.myGroupFight = this.grounpFightDataList[i];
            item.groupListIndex = i;
            item.myGroupFight.stateAI.reset();
            item.startGame(false);
            this.grounpAIList.Add(item);
        }

    }

    /// <summary>
    /// Each group starts its appearance, and the health GUI of each of its members is hidden.
    /// </summary>
    public void setGrounpFlushed()
    {
        for (int i = 0; i < this.grounpAIList.Count; i++)
        {
            this.grounpAIList[i].setBlushStart();
            for (int j = 0; j < this.grounpAIList[i].groupAIList.Count; j++)
            {
                this.grounpAIList[i].groupAIList[j].setHealthGuiFalse();
            }
        }
    }

    /// <summary>
    /// Nothing happens unless isGounpMake is set. The loops copy fixed numbers of per-type counts
    /// (3 person, 3 plane, 6 tank, 4 ship, 10 building), so the reader's lists must hold at least
    /// that many entries. Call setGrounpData for every group before this point, because grounpInit
    /// spawns only what has been stored.
    /// </summary>
    public void init()
    {
        if (GunshipGameData.isGounpMake)
        {
            for (int i = 0; i < 3; i++)
            {
                SO_Pool.instance.myAIPool.enemyMember.personEveryListCount.Add(AI_ContainerCreatorCvsReader.instance.AiCreateList.personListCount[i]);
            }

            for (int i = 0; i < 3; i++)
            {
                SO_Pool.instance.myAIPool.enemyMember.planeEveryListCount.Add(AI_ContainerCreatorCvsReader.instance.AiCreateList.planeListCount[i]);
            }

            for (int i = 0; i < 6; i++)
            {
                SO_Pool.instance.myAIPool.enemyMember.tankEveryListCount.Add(AI_ContainerCreatorCvsReader.instance.AiCreateList.tankListCount[i]);
            }

            for (int i = 0; i < 4; i++)
            {
                SO_Pool.instance.myAIPool.enemyMember.shipEveryListCount.Add(AI_ContainerCreatorCvsReader.instance.AiCreateList.shipListCount[i]);
            }

            for (int i = 0; i < 10; i++)
            {
                SO_Pool.instance.myAIPool.enemyMember.buildingEveryListCount.Add(AI_ContainerCreatorCvsReader.instance.AiCreateList.buildingListCount[i]);
            }

            this.baseAIList = SO_Pool.instance.myAIPool.createLevel();
            this.grounpInit();
        }

    }

    public void reset()
    {
        this.randomCount = 0;
        // The loop walks a copied array while destroying objects, and the list is cleared only
        // afterwards.
        Group_AI[] array = this.grounpAIList.ToArray();
        for (int i = 0; i < array.Length; i++)
        {
            this.controler.so_grounpStateDisplay.deleteGrounp(array[i]);
            array[i].clearAll();
            UnityEngine.Object.DestroyImmediate(array[i].gameObject);
        }

        this.grounpAIList.Clear();
        // Groups are rebuilt from the same stored data, so the configuration from setGrounpData
        // survives a reset.
        this.grounpInit();
    }

    public void aimLineShow()
    {
    }

    private void Update()
    {
        // count is tested before it is incremented, and it wraps at 20. The update therefore runs
        // when the tested value is 0, 5, 10 or 15, which is every fifth frame. Trace: a tested 19
        // makes count 20, which resets to 0, and the next frame runs the update again.
        if (this.count++ % 5 == 0)
        {
            this.updateLinkGrounpMessage();
        }

        if (this.count >= 20)
        {
            this.count = 0;
        }

    }

    public void updateLinkGrounpMessage()
    {
        Group_AI item;
        // Both link slots and linkIndex are cleared for every group before any pair is tested, so
        // links from an earlier pass never carry over.
        for (int i = 0; i < this.grounpAIList.Count; i++)
        {
            Group_AI[] links = this.grounpAIList[i].linkGroup;
            int secondIndex = 1;
            item = null;
            links[secondIndex] = null;
            this.grounpAIList[i].linkGroup[0] = item;
            this.grounpAIList[i].linkIndex = 0;
        }

        Group_AI otherGroup = null;
        Group_AI currentGroup = null;
        float sqrDistance = 0f;
        // Each unordered pair j < k is tested once. Both groups must be active and neither may be
        // a warplane group.
        for (int j = 0; j < this.grounpAIList.Count; j++)
        {
            currentGroup = this.grounpAIList[j];
            if (this.grounpAIList[j].isBlush && !this.grounpAIList[j].checkIsWarplaneGroup())
            {
                for (int k = j + 1; k < this.grounpAIList.Count; k++)
                {
                    otherGroup = this.grounpAIList[k];
                    if ((otherGroup != null) && otherGroup.isBlush && !otherGroup.checkIsWarplaneGroup())
                    {
                        sqrDistance = Vector3.SqrMagnitude((Vector3) (currentGroup.coreAI.transform.position - otherGroup.coreAI.transform.position));
                        // Only the first group of the pair decides the range. A ship group at j
                        // uses 129600 (360 units), while any other group at j uses 32400 (180
                        // units), even when the group at k is a ship.
                        if (currentGroup.checkIsShipGroup())
                        {
                            // The lower bound of 10 (about 3.2 units) excludes groups whose cores
                            // nearly coincide. A link is always set in both directions.
                            if ((sqrDistance >= 10f) && (sqrDistance <= 129600f))
                            {
                                currentGroup.setLinkGroup(otherGroup);
                                otherGroup.setLinkGroup(currentGroup);
                                continue;
                            }
                            continue;
                        }

                        if ((sqrDistance >= 10f) && (sqrDistance <= 32400f))
                        {
                            currentGroup.setLinkGroup(otherGroup);
                            otherGroup.setLinkGroup(currentGroup);
                        }
                    }
                }
            }
        }
    }
}
