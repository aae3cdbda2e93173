/*
 * Moves a group of units through numbered waypoints taken from the children of the group's map
 * object. init collects the waypoints and resets the indices. Once startMove is called, Update
 * first turns every unit toward its target until all report done, then steps the units until each
 * is within one frame's step of the waypoint plus its own offset. Arrival reads a stay time from
 * the waypoint's name, and resetGoal picks the next target, running back and forth along the list.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;


public class AutoPath_AI : MonoBehaviour
{
    /// <summary>
    /// Set from checkIsShipGroup; when true, updateMove and updateRotate drive only groupAIList[0].
    /// </summary>
    public bool isCarray;

    public float speed;
    public int allPathCount;


    [FormerlySerializedAs("isStartMove")]//old oldName newName
    public bool isStartToMove;

    [FormerlySerializedAs("isReach")]//third oldName 为了去掉过时的警告
    public bool isReached;

    [FormerlySerializedAs("isRotaeOk")]
    public bool isRotatedOk;

    /// <summary>
    /// Set once an escort group reaches its last waypoint; after that startMove and Update do
    /// nothing.
    /// </summary>
    private bool isNoMove;


    public List<Transform> pathList = new List<Transform>();

    /// <summary>
    /// Index of the waypoint last reached, while reachPathIndex is the one being moved toward;
    /// their order tells resetGoal which way the group is running.
    /// </summary>
    public int nowPahtIndex;


    public int reachPathIndex;
    //new gameobject to instantiate on the area where is the goal
    [FormerlySerializedAs("arrowBase")]
    //obj变量名bug修复 old oldName newName
    public GameObject arrowBaseGo;

    [FormerlySerializedAs("grounpAI")]
    //obj变量名bug修复 old oldName newName
    public Group_AI groupAI;


    [FormerlySerializedAs("stayTime")]
    //obj变量名bug修复 old oldName newName
    public float stayTimeVal;


    float timeDelta;



    /// <summary>
    /// Returns true when at least one waypoint was found. Movement reads pathList[reachPathIndex]
    /// starting at 1, so following the path needs at least two waypoints.
    /// </summary>
    public bool init()
    {
        bool isGood = false;

        // mapIndex counts from 1 here: mapIndex 1 reads mapList[0].
        Transform mapStone = groupAI.mapList[groupAI.myGroup.mapIndex - 1].transform;

        // For each number n from 1 to the child count, the first child whose name contains "path"
        // followed by n is added. List order therefore follows the numbers, not the child order,
        // and a missing number is skipped. Because matching uses Contains, the search for "path1"
        // also matches a child named "path10" if that child comes first.
        for (int i = 0; i < mapStone.childCount; ++i)
        {
            for (int j = 0; j < mapStone.childCount; ++j)
            {
                if (mapStone.GetChild(j).name.Contains("path" + (i + 1)))
                {
                    isGood = true;

                    pathList.Add(mapStone.GetChild(j));
                    break;
                }
            }
        }




        // Non-warplane waypoints are moved to the height setPositionY returns for their position;
        // warplane waypoints keep their own height.
        if (!groupAI.checkIsWarplaneGroup())
        {
            for (int i = 0; i < pathList.Count; ++i)
            {
                float tarHeight = All_Powerful_Func.setPositionY(pathList[i].position);//港口湖水高度
                pathList[i].position = new Vector3(pathList[i].position.x, tarHeight, pathList[i].position.z);
            }
        }
        isCarray = groupAI.checkIsShipGroup();
        speed = groupAI.myGroup.speed;
        allPathCount = pathList.Count;
        nowPahtIndex = 0;
        // Starting with now 0 and reach 1 makes the second waypoint the first target.
        reachPathIndex = 1;
        isStartToMove = false;
        isReached = false;
        missionArrowInit();


        return isGood;
    }


    //set the position for the arrow to instantiate
    public void missionArrowInit()
    {
        //mission arrow init
        if (groupAI.isProtectOrEscort)
        {
            // Only the first escort group to initialise creates the shared arrow and places it 10
            // units above its last waypoint; later calls return before moving it.
            if (SO_Task.instance.arrow == null)
            {
                GameObject arrrowGo = Instantiate(arrowBaseGo) as GameObject;

                SO_Task.instance.arrow = arrrowGo;
            }
            else
            {
                return;
            }

            SO_Task.instance.arrow.transform.position = pathList[pathList.Count - 1].position + new Vector3(0, 10, 0);
        }
    }

    public void resetGoal()
    {
        // Forward run while now is below reach. Example with four waypoints: reach goes 1, 2, 3,
        // then 4 hits the count and becomes 2, so the group turns back. The backward branch then
        // gives reach 1, 0, then -1, which resets to 1 with now 0, and the group runs forward
        // again.
        if (nowPahtIndex < reachPathIndex)
        {
            nowPahtIndex = reachPathIndex;
            ++reachPathIndex;

            if (reachPathIndex >= allPathCount)
            {
                reachPathIndex = allPathCount - 2;

                //run the tip
                if (groupAI.isProtectOrEscort)
                {
                    // An escort group instead stops on the last waypoint: reach is set to it, and
                    // isNoMove ends all further movement.
                    SO_Task.instance.convoyProtectGrounpToAim();


                    reachPathIndex = allPathCount - 1;
                    isNoMove = true;
                }
            }
        }
        //如果起点位置在最终路径，则开始轮回运动
        else
        {
            nowPahtIndex = reachPathIndex;
            --reachPathIndex;
            if (reachPathIndex < 0)
            {
                reachPathIndex = 1;
            }
        }

    }

    /// <summary>
    /// Must run before resetGoal, since it reads the stay time from the waypoint just reached at
    /// reachPathIndex.
    /// </summary>
    public void setReach()
    {
        // Units shown as planes never set isReached, so Update keeps moving them on to the next
        // waypoint without a new startMove.
        if (groupAI.coreAI.showType != Base_AI.SHOW_TYPE.plane)
            isReached = true;
        // A name without the separator gives a stay of 2; otherwise the text after the first
        // separator is parsed as the stay time.
        string[] stringMul = pathList[reachPathIndex].name.Split(GlobalDefineData.HORIZONTAL_SPERTATE_CHAR);

        if (stringMul.Length == 1)
        {
            stayTimeVal = 2;
        }
        else
        {
            stayTimeVal = All_Powerful_Func.parseStrToFloat(stringMul[1]);
        }

    }


    ///shipTask//////////////////////////////////////////////////////////////////

    public void startMove()
    {
        // Clearing isRotatedOk makes the next Update turn the units before moving them; once
        // isNoMove is set, the call is ignored.
        if (!isNoMove)
        {
            isStartToMove = true;
            isReached = false;
            isRotatedOk = false;
        }

    }


    public void endMove()
    {
        isStartToMove = false;
    }

    public bool checkReachGoal()
    {
        return isReached;
    }

    //此行为可以主要是控制船只的移动方向、反转角度速度以更新船只的反转角度
    void Update()
    {
        // Nothing moves after the game ends, after an escort group finishes, before startMove, or
        // while isReached is set.
        if (!GunshipGameData.isGameEnd && !isNoMove && isStartToMove && !isReached)
        {
            if (isRotatedOk)
            {
                updateMove();
            }
            else
            {
                updateRotate();
            }
        }


    }


    private void updateMove()
    {
        timeDelta = Time.deltaTime;

        if (!isCarray)//if boats of a group,except boat a.
        {
            bool isArrive = true;
            // The group arrives only when every unit is within one step in the same frame; units
            // already there are snapped and stopped while the rest keep moving.
            // autoPathDistanceCenterList[i] is the offset for unit i, so both lists must keep the
            // same length and order.
            for (int i = 0; i < groupAI.groupAIList.Count; ++i)
            {
                Vector3 dVec = pathList[reachPathIndex].position + groupAI.autoPathDistanceCenterList[i] - groupAI.groupAIList[i].transform.position;
                Base_AI ai = groupAI.groupAIList[i];

                // Compares the squared ground-plane distance with the squared step length speed *
                // deltaTime. With speed 10 and deltaTime 0.02 the step is 0.2, so a unit closer
                // than 0.2 counts as arrived and is snapped rather than overshooting.
                if (dVec.x * dVec.x + dVec.z * dVec.z >= speed * speed * timeDelta * timeDelta)
                {
                    if (groupAI.checkIsWarplaneGroup())
                    {
                        ai.move();//最后的位置调整

                        // Warplanes step straight along the full 3D offset, height included.
                        ai.transform.position += dVec.normalized * speed * timeDelta;
                        ai.rotate(Quaternion.LookRotation
                        (pathList[reachPathIndex].transform.position + groupAI.autoPathDistanceCenterList[i] - ai.transform.position));

                        isArrive = false;
                    }
                    else
                    {
                        ai.move();//最后的位置调整

                        Vector3 tar = ai.transform.position + dVec.normalized * speed * timeDelta;
                        // Other units step along dVec. Where the height manager has a value and
                        // the unit is visible, they are set to that height and tilted toward the
                        // slope.
                        float getHeight = SO_Scene.instance.heightManager.getHeightPosition(tar);
                        if (getHeight == SO_HeightManager.notInReach || !ai.checkIsVisiable())
                            ai.transform.position = tar;
                        else
                        {
                            Vector3 vecOld = new Vector3(tar.x, getHeight, tar.z) - ai.transform.position;
                            Quaternion quaternion = Quaternion.identity;
                            if (vecOld != Vector3.zero)
                                quaternion = Quaternion.Lerp(ai.transform.rotation, Quaternion.LookRotation(vecOld), 50 * timeDelta);

                            // Only pitch and roll come from the look rotation, and yaw is kept;
                            // isRightDirection chooses whether those two angles are used as they
                            // are or negated. The blend factor 50 * deltaTime is already 1 at
                            // deltaTime 0.02, giving the full target rotation.
                            if (ai.isRightDirection())
                                ai.transform.eulerAngles = new Vector3(quaternion.eulerAngles.x, ai.transform.eulerAngles.y, quaternion.eulerAngles.z);
                            else
                                ai.transform.eulerAngles = new Vector3(-quaternion.eulerAngles.x, ai.transform.eulerAngles.y, -quaternion.eulerAngles.z);


                            ai.transform.position = new Vector3(tar.x, getHeight, tar.z);
                        }



                        isArrive = false;
                    }
                }
                else//is arrive
                {
                    if (groupAI.checkIsWarplaneGroup())
                    {
                        // Each warplane snaps to its own offset from the path point.
                        ai.transform.position = pathList[reachPathIndex].position + groupAI.autoPathDistanceCenterList[i];

                        ai.stop();//最后的位置调整
                    }
                    else
                    {
                        Vector3 tar = pathList[reachPathIndex].position + groupAI.autoPathDistanceCenterList[i];
                        float getHeight = SO_Scene.instance.heightManager.getHeightPosition(tar);
                        if (getHeight == SO_HeightManager.notInReach || !ai.checkIsVisiable())
                        {

                            Vector3 vecOld = tar - ai.transform.position;
                            Quaternion quaternion = Quaternion.identity;
                            if (vecOld != Vector3.zero)
                                quaternion = Quaternion.Lerp(ai.transform.rotation, Quaternion.LookRotation(vecOld), 50 * timeDelta);

                            if (ai.isRightDirection())
                                ai.transform.eulerAngles = new Vector3(quaternion.eulerAngles.x, ai.transform.eulerAngles.y, quaternion.eulerAngles.z);
                            else
                                ai.transform.eulerAngles = new Vector3(-quaternion.eulerAngles.x, ai.transform.eulerAngles.y, -quaternion.eulerAngles.z);


                            ai.transform.position = tar;
                        }
                        else
                        {
                            Vector3 vecOld = new Vector3(tar.x, getHeight, tar.z) - ai.transform.position;
                            Quaternion quaternion = Quaternion.identity;
                            // On arrival over a measured height, the tilt is set directly instead
                            // of blended.
                            if (vecOld != Vector3.zero)
                                quaternion = Quaternion.LookRotation(vecOld);

                            if (ai.isRightDirection())
                                ai.transform.eulerAngles = new Vector3(quaternion.eulerAngles.x, ai.transform.eulerAngles.y, quaternion.eulerAngles.z);
                            else
                                ai.transform.eulerAngles = new Vector3(-quaternion.eulerAngles.x, ai.transform.eulerAngles.y, -quaternion.eulerAngles.z);


                            ai.transform.position = new Vector3(tar.x, getHeight, tar.z);
                        }



                        ai.stop();//最后的位置调整
                    }
                }
            }
            if (isArrive)
            {
                setReach();
                resetGoal();
            }
        }
        else//group only have one boat and maybe it is a group about submarine
        {
            Vector3 dVec = pathList[reachPathIndex].position + groupAI.autoPathDistanceCenterList[0] - groupAI.groupAIList[0].transform.position;
            // The single-unit branch drops height from the offset, so only ground-plane distance
            // is measured and travelled; the final snap still uses the waypoint's full position.
            dVec = new Vector3(dVec.x, 0, dVec.z);
            Base_AI ai = groupAI.groupAIList[0];
            if (dVec.x * dVec.x + dVec.y * dVec.y + dVec.z * dVec.z >= speed * speed * timeDelta * timeDelta)
            {
                ai.move();//最后的位置调整

                ai.transform.position += dVec.normalized * speed * timeDelta;
                ai.rotate(Quaternion.LookRotation(pathList[reachPathIndex].transform.position + groupAI.autoPathDistanceCenterList[0] - ai.transform.position));
            }
            else
            {
                ai.transform.position = pathList[reachPathIndex].position + groupAI.autoPathDistanceCenterList[0];

                ai.stop();//最后的位置调整

                setReach();
                resetGoal();
            }
        }
    }
    private void updateRotate()
    {
        // Starts as done and is cleared by any unit whose rotate call returns false, so Update
        // keeps rotating every frame until all units return true in the same pass.
        isRotatedOk = true;
        Vector3 dVec = Vector3.zero;
        if (!isCarray)//boats of a group we can control,except boat a.
        {
            for (int i = 0; i < groupAI.groupAIList.Count; ++i)
            {
                dVec = pathList[reachPathIndex].transform.position + groupAI.autoPathDistanceCenterList[i] - groupAI.groupAIList[i].transform.position;
                bool tag = false;
                // A unit directly above or below its target has no ground-plane direction, so it
                // turns to the identity rotation instead.
                if (dVec.x != 0 || dVec.z != 0)
                {
                    tag = groupAI.groupAIList[i].rotate(Quaternion.LookRotation(new Vector3(dVec.x, 0, dVec.z)));
                }
                else
                {
                    tag = groupAI.groupAIList[i].rotate(Quaternion.Euler(Vector3.zero));
                }
                if (!tag)
                    isRotatedOk = tag;
            }
        }
        else//group only have one boat
        {
            dVec = pathList[reachPathIndex].transform.position + groupAI.autoPathDistanceCenterList[0] - groupAI.groupAIList[0].transform.position;
            dVec = new Vector3(dVec.x, 0, dVec.z);
            bool tag = false;
            if (dVec != Vector3.zero)
            {
                tag = groupAI.groupAIList[0].rotate(Quaternion.LookRotation(dVec));
            }
            else
            {
                tag = groupAI.groupAIList[0].rotate(Quaternion.Euler(Vector3.zero));
            }
            if (!tag)
                isRotatedOk = tag;
        }
    }
}
