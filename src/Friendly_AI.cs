/*
 * Collects group setup records through setGrounpData. When GunshipGameData.isGounpMake is set,
 * initGrounp spawns and starts one Group_AI clone per record. The two private lists are filled
 * together, so index i in each belongs to the same group. reset removes every spawned group from
 * the state display, clears and destroys it, then spawns again from the same stored records.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friendly_AI : MonoBehaviour {

    public SO_Controler controler;
    public Group_AI grounpAIObj;
    

    public List<Group_AI> grounpAIList = new List<Group_AI>();

    private List<Group_AI.GROUNP> grounpDataList = new List<Group_AI.GROUNP>();
    private List<Group_AI.GROUNP_FIGHT> grounpFightDataList = new List<Group_AI.GROUNP_FIGHT>();

    public static Friendly_AI instance;
    void Awake()
    {
        instance = this;
    }

    public void setGrounpData(int grounpIndex, int mapIndex, float grounpDirection, float speed, float attackDis, float defenceDistance, float flushTime, float waitAvoidRate, float attackAvoidRate, int flushDueToMission, int memberCount, List<string> memberList)
    {
        Group_AI.GROUNP data = new Group_AI.GROUNP();
        data.index = grounpIndex;
        data.produceTime = flushTime;
        data.mapIndex = mapIndex;
        data.speed = speed;
        data.directionAngle = grounpDirection;
        // grounpIndex is set to 1 for every record, while index holds the group index passed in.
        data.grounpIndex = 1;        
        data.grounpMemberDetail = memberList;
        data.waitAvoidRate = waitAvoidRate;
        data.attackAvoidRate = attackAvoidRate;
        data.flushMission = flushDueToMission;

        Group_AI.GROUNP_FIGHT fight = new Group_AI.GROUNP_FIGHT();
        StateAI stateAI = new StateAI();
        fight.stateAI = stateAI;
        fight.attackDistance = attackDis;
        fight.prepareDistance = defenceDistance;

        this.grounpDataList.Add(data);
        this.grounpFightDataList.Add(fight);
    }

    public void initGrounp()
    {
        if (GunshipGameData.isGounpMake)
        {
            for (int i = 0; i < grounpDataList.Count; i++)
            {
                Group_AI data = GameObject.Instantiate(grounpAIObj) as Group_AI;
                data.myGroup = this.grounpDataList[i];
                data.myGroupFight = this.grounpFightDataList[i];
                data.groupListIndex = i;
                // The fight record's state is reset before startGame, so each spawn, including
                // those from reset, begins from a reset state.
                data.myGroupFight.stateAI.reset();
                data.startGame(true);
                grounpAIList.Add(data);
            }
        }
    }

    public void setGrounpFlushed()
    {
        for (int i = 0; i < this.grounpAIList.Count; i++)
        {
            grounpAIList[i].setBlushStart();
        }
    }

    public void init()
    {
        initGrounp();
    }

    public void reset()
    {
        // The loop runs over a copy, so changes to grounpAIList during deletion cannot disturb it.
        Group_AI [] tempGrounpAIList = grounpAIList.ToArray();
        for (int i = 0; i < tempGrounpAIList.Length; i++)
        {
            controler.so_grounpStateDisplay.deleteGrounp(tempGrounpAIList[i]);
            tempGrounpAIList[i].clearAll();
            // DestroyImmediate removes each object at once, before initGrounp creates replacements
            // in the same call.
            DestroyImmediate(tempGrounpAIList[i].gameObject);
        }
        grounpAIList.Clear();
        initGrounp();
    }

    public void targetLineShow()
    {
    }
}
