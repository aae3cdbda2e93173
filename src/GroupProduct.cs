/*
 * Runs one group at play time: Start hides the group and notes the time, and each Update decides
 * whether to show it and then moves it. The group appears once flushTime has passed or the
 * warplane comes within flushDistance. flush then records the AI children as members, their local
 * positions as formation offsets, and the path children as waypoints. With more than one waypoint,
 * the members either walk the route back and forth or move to distinct random waypoints, pausing
 * two seconds through Invoke after each leg.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class GroupProduct : MonoBehaviour
{
    //自生属性
    //成队的成员
    public List<GameObject> grounpList = new List<GameObject>();
    //成队的坐标
    public List<Vector3> grounpPos = new List<Vector3>();
    public List<Transform> pathList = new List<Transform>();

    //随机状态判断
    private List<bool> grounpPosCanStandList = new List<bool>();
    /// <summary>
    /// Set by flush; movement needs more than one waypoint.
    /// </summary>
    private int allPathCount = 0;
    private bool isStartAutoMove = true;
    private bool isStartRandomMove = true;
    private int nowPahtIndex = 0;
    private int goalIndex = 0;
    /// <summary>
    /// Index of the waypoint the members walk to; nowPahtIndex is the one they last reached, and
    /// comparing the two gives the walking direction.
    /// </summary>
    private int reachPathIndex = 1;
    private List<int> randomIndexList = new List<int>();
    private bool isRandom = false;
    private float startTime;
    private float startMoveTime;
    [FormerlySerializedAs("isFlush")]
    public bool isFlushed;
    [FormerlySerializedAs("plane")]
    public GameObject warplane;
    [FormerlySerializedAs("grounp")]
    public GroupCreate grounpCreate;


    //固定队伍移动的函数
    public void autoMove()
    {
        if (isStartAutoMove)
        {
            for (int i = 0; i < grounpList.Count; i++)
            {
                // Each member aims at the waypoint plus its own offset, so the formation keeps its
                // shape. The squared horizontal distance is compared with the squared step,
                // grounpSpeed * deltaTime, which avoids a square root; within one step the member
                // snaps onto its target.
                Vector3 v1 = pathList[reachPathIndex].position + grounpPos[i] - grounpList[i].transform.position;
                if (v1.x * v1.x + v1.z * v1.z >= grounpCreate.grounpSpeed * grounpCreate.grounpSpeed * Time.deltaTime * Time.deltaTime)
                {
                    grounpList[i].transform.position += v1.normalized * grounpCreate.grounpSpeed * Time.deltaTime;
                    grounpList[i].transform.rotation = Quaternion.LookRotation(v1);
                }
                else
                {
                    grounpList[i].transform.position = pathList[reachPathIndex].position + grounpPos[i];
                    resetGoal();
                }
            }
        }
    }
    //检查是否到了刷新时间或者达到了一定距离
    public void checkFlush()
    {
        if (!isFlushed)
        {
            // Elapsed time is checked first; the distance test runs only while the timer has not
            // run out.
            if (Time.time - startTime >= grounpCreate.flushTime)
            {
                flush();
            }
            else
            {
                if (Vector3.Distance(grounpCreate.transform.position, warplane.transform.position) <= grounpCreate.flushDistance)
                {
                    flush();
                }
            }
        }
    }
    //检查是否移动
    public void checkMove()
    {
        if (isFlushed && allPathCount > 1)
        {
            if (grounpCreate.isNotRandomPath)
            {
                autoMove();
            }
            else
            {
                randomMove();
            }
        }
    }
    //正式刷新队伍的情况
    public void flush()
    {
        // Set first, so checkFlush does not call this again; members and waypoints are appended,
        // so another call would add them twice.
        isFlushed = true;
        //显示物体
        grounpCreate.gameObject.SetActiveRecursively(true);

        //取其子物体
        for (int i = 0; i < grounpCreate.AI.transform.childCount; i++)
        {
            grounpList.Add(grounpCreate.AI.transform.GetChild(i).gameObject);
            grounpPos.Add(grounpCreate.AI.transform.GetChild(i).localPosition);
            randomIndexList.Add(0);
        }
        //取路径点
        for (int j = 0; j < grounpCreate.path.transform.childCount; j++)
        {
            pathList.Add(grounpCreate.path.transform.GetChild(j));
            grounpPosCanStandList.Add(true);
        }
        allPathCount = pathList.Count;
    }
    //随机移动队伍
    public void randomMove()
    {
        //开始随机移动队伍
        if (grounpList.Count <= pathList.Count && isStartRandomMove)
        {
            //开始随机位置
            if (!isRandom)
            {
                // Points are drawn only at the start of a leg, and isRandom stays true until every
                // member has arrived. The surrounding count check lets randomPosition find a
                // distinct point for each member.
                randomPosition();
            }
            bool isFinish = true;
            for (int i = 0; i < grounpList.Count; i++)
            {
                Vector3 v1 = pathList[randomIndexList[i]].position - grounpList[i].transform.position;
                if (v1.x * v1.x + v1.z * v1.z >= grounpCreate.grounpSpeed * grounpCreate.grounpSpeed * Time.deltaTime * Time.deltaTime)
                {
                    isFinish = false;
                    grounpList[i].transform.position += v1.normalized * grounpCreate.grounpSpeed * Time.deltaTime;
                    grounpList[i].transform.rotation = Quaternion.LookRotation(v1);
                }
                else
                {
                    grounpList[i].transform.position = pathList[randomIndexList[i]].position;
                }
            }

            // Once all members stand on their points, movement waits two seconds before a new
            // draw.
            if (isFinish)
            {
                isStartRandomMove = false;
                isRandom = false;
                Invoke("resetRandomStart", 2);
            }
        }
        
    }

    //随机得到位置点
    public void randomPosition()
    {
        for (int j = 0; j < grounpPosCanStandList.Count; j++)
        {
            grounpPosCanStandList[j] = true;
        }
        for (int i = 0; i < randomIndexList.Count; i++)
        {
            bool isFind = false;
            //两次位置不可以重叠
            //一个位置不可以占用两次
            while (!isFind)
            {
                // Retries until it finds a free point. Every point is marked free again at the
                // start of each round.
                int index = Random.Range(0, pathList.Count);
                if (grounpPosCanStandList[index])
                {
                    randomIndexList[i] = index;
                    grounpPosCanStandList[index] = false;
                    isFind = true;
                }
            }
        }
        isRandom = true;
    }

    //重置目标的功能
    public void resetGoal()
    {
        isStartAutoMove = false;

        // Moves back and forth along the route: with 4 waypoints the targets run 1, 2, 3, 2, 1, 0,
        // 1 and so on. Going past the last point turns back to allPathCount - 2, and going below 0
        // turns to 1.
        if (nowPahtIndex < reachPathIndex)
        {
            nowPahtIndex = reachPathIndex;
            reachPathIndex++;
            if (reachPathIndex >= allPathCount)
            {
                reachPathIndex = allPathCount - 2;
            }
        }
        else
        {
            nowPahtIndex = reachPathIndex;
            reachPathIndex--;
            if (reachPathIndex < 0)
            {
                reachPathIndex = 1;
            }
        }


        // isStartAutoMove stays false for two seconds, so the members pause at each waypoint.
        Invoke("resetStart", 2);
    }
    public void resetRandomStart()
    {
        isStartRandomMove = true;
    }
    //再次设置开始
    public void resetStart()
    {
        isStartAutoMove = true;
    }
    //开始创建队伍
    void Start()
    {
        startTime = Time.time;
        // The group stays hidden until flush reactivates it.
        grounpCreate.gameObject.SetActiveRecursively(false);
    }
    //更新队伍创建的情况
    void Update()
    {
        // checkFlush runs first, so movement can begin in the same frame the group appears.
        checkFlush();
        checkMove();
    }
}
