/*
 * Edits one AI group in the scene while the editor runs. Each Update names the group object after
 * grounpName and keeps a "_path" and an "_AI" child under it. It then sizes the per-category count
 * lists to the prefab arrays and clones or destroys children under the AI object until each prefab
 * slot has as many members as its count. OnDrawGizmos draws the prepare and attack spheres and the
 * path. Drawing the path first brings the waypoint markers under the path object to the length of
 * pathList.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Update, Start and OnDrawGizmos run in the editor too, so the group is
/// rebuilt as inspector values change.
/// </summary>
[ExecuteInEditMode]
public class GroupCreate : MonoBehaviour
{
    [System.Serializable]
    public class AIObjInner
    {
        /// <summary>
        /// Members of one prefab slot, as found by name under the AI object; displayAI clears and
        /// refills it on every pass, so edits made to it by hand do not last.
        /// </summary>
        public List<GameObject> list = new List<GameObject>();
    }

    //名称
    public string grounpName;
    //伴随
    [HideInInspector]
    public GameObject path;
    //成员
    [HideInInspector]
    public GameObject AI;
    //准备半径
    public float prepareRadiu;
    //进攻半径
    public float attackRadiu;
    //准备是否显示
    public bool isPrepareRadiuDisplay;
    //进攻是否显示
    public bool isAttackRadiuDisplay;
    //是否显示路径线
    public bool isDisplayPathWord = true;
    //建筑物类型
    public GameObject[] buildObj = new GameObject[3];
    //坦克类型
    public GameObject[] tankObj = new GameObject[7];
    //船只
    public GameObject[] shipObj = new GameObject[1];
    //飞机
    public GameObject[] planeObj = new GameObject[1];
    //人员
    public GameObject[] personObj = new GameObject[1];
    //颜色
    public Color color = new Color(0.5f, 0.5f, 0.5f, 0.8f);

    //自动刷新的时间
    public float flushTime;
    //刷新的距离（从出生点到玩家）
    public float flushDistance = 100;
    //自动刷新的速度
    public float grounpSpeed = 10;
    //是否随机移动队伍
    public bool isNotRandomPath = true;

    //路径链表
    public List<Transform> pathList = new List<Transform>();
    //建筑物数量链表
    public List<int> buildList = new List<int>();
    //坦克数量链表
    public List<int> tankList = new List<int>();
    //船只数量链表
    public List<int> shipList = new List<int>();
    //飞机数量链表
    public List<int> planeList = new List<int>();
    //人员数量链表
    public List<int> personList = new List<int>();

    //建筑物数量链表
    [HideInInspector]
    public List<AIObjInner> buildObjList = new List<AIObjInner>();
    //坦克数量链表
    [HideInInspector]
    public List<AIObjInner> tankObjList = new List<AIObjInner>();
    //船只数量链表
    [HideInInspector]
    public List<AIObjInner> shipObjList = new List<AIObjInner>();
    //飞机数量链表
    [HideInInspector]
    public List<AIObjInner> planeObjList = new List<AIObjInner>();
    //人员数量链表
    [HideInInspector]
    public List<AIObjInner> personObjList = new List<AIObjInner>();


    //布置队伍初始AI的具体情况
    private void addTranChild(int length, Transform tran)
    {
        // Adds empty GameObjects as waypoint markers at the parent's origin; createPath renames
        // them right after, so their default names do not matter.
        for (int i = 0; i < length; i++)
        {
            GameObject orgGo = new GameObject();
            //设置坐标等情况
            orgGo.transform.parent = tran;
            orgGo.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Same as the empty-marker overload, but clones target and keeps its name without the
    /// "(Clone)" suffix, since members are later found by name; a prefab name that lacks the
    /// member key gets the key in front.
    /// </summary>
    private void addTranChild(int length, Transform tran, GameObject target, string key)
    {
        for (int i = 0; i < length; i++)
        {
            GameObject orgGo = Instantiate(target) as GameObject;
            // With key "tank0", a prefab named "Jeep" gives "tank0Jeep" and a prefab named
            // "tank0Jeep" keeps its name, so every clone passes the Contains test in
            // getAIChildCount.
            orgGo.name = target.name.Contains(key) ? target.name : key + target.name;
            //设置坐标等情况
            orgGo.transform.parent = tran;
            orgGo.transform.localPosition = Vector3.zero;
        }
    }
    //对AI的属性链表进行长度的合理判断
    public void checkAIList()
    {
        // Each category keeps one count entry per prefab slot, padded with zero and a fresh member
        // holder. The for loop re-reads Count as it grows, so one call does not always close the
        // gap: going from 0 to 7 tanks adds 4, then 2, then 1 over three calls, which Update
        // repeats every frame.
        if (tankList.Count != tankObj.Length)
        {
            if (tankList.Count > tankObj.Length)
            {
                // Trimming drops the counts of prefab slots past the end of the array, from the
                // first extra index onward.
                tankList.RemoveRange(tankObj.Length, tankList.Count - tankObj.Length);
                tankObjList.RemoveRange(tankObj.Length, tankList.Count - tankObj.Length);
            }
            if (tankList.Count < tankObj.Length)
            {
                for (int i = 0; i < tankObj.Length - tankList.Count; i++)
                {
                    tankList.Add(0);
                    AIObjInner t1 = new AIObjInner();
                    t1.list = new List<GameObject>();
                    tankObjList.Add(t1);
                }
            }
        }
        // Ships, people, buildings and planes follow the same rule; when a count list is too long,
        // only that count list is trimmed here.
        if (shipList.Count != shipObj.Length)
        {
            if (shipList.Count > shipObj.Length)
            {
                shipList.RemoveRange(shipObj.Length, shipList.Count - shipObj.Length);
            }
            else
            {
                for (int i = 0; i < shipObj.Length - shipList.Count; i++)
                {
                    shipList.Add(0);
                    AIObjInner t1 = new AIObjInner();
                    t1.list = new List<GameObject>();
                    shipObjList.Add(t1);
                }
            }
        }
        if (personList.Count != personObj.Length)
        {
            if (personList.Count > personObj.Length)
            {
                personList.RemoveRange(personObj.Length, personList.Count - personObj.Length);
            }
            else
            {
                for (int i = 0; i < personObj.Length - personList.Count; i++)
                {
                    personList.Add(0);
                    AIObjInner t1 = new AIObjInner();
                    t1.list = new List<GameObject>();
                    personObjList.Add(t1);
                }
            }
        }
        
        if (buildList.Count != buildObj.Length)
        {
            if (buildList.Count > buildObj.Length)
            {
                buildList.RemoveRange(buildObj.Length, buildList.Count - buildObj.Length);
            }
            else
            {
                for (int i = 0; i < buildObj.Length - buildList.Count; i++)
                {
                    buildList.Add(0);
                    AIObjInner t1 = new AIObjInner();
                    t1.list = new List<GameObject>();
                    buildObjList.Add(t1);
                }
            }
        }
        if (planeList.Count != planeObj.Length)
        {
            if (planeList.Count > planeObj.Length)
            {
                planeList.RemoveRange(planeObj.Length, planeList.Count - planeObj.Length);
            }
            else
            {
                for (int i = 0; i < planeObj.Length - planeList.Count; i++)
                {
                    planeList.Add(0);
                    AIObjInner t1 = new AIObjInner();
                    t1.list = new List<GameObject>();
                    planeObjList.Add(t1);
                }
            }
        }
    }
    //检查队伍的建立情况
    public void checkName()
    {
        // Concatenating string.Empty turns a null grounpName into an empty name instead of
        // failing.
        gameObject.name = grounpName + string.Empty;
        // The path and AI children are created once, then renamed and re-parented on every call,
        // so renaming the group carries over to them; both must exist before createPath and
        // displayAI use them.
        if (path == null)
        {
            path = new GameObject(gameObject.name + "_path");
        }
        path.name = gameObject.name + "_path";
        path.transform.parent = transform;

        if (AI == null)
        {
            AI = new GameObject(gameObject.name + "_AI");
        }
        AI.name = gameObject.name + "_AI";
        AI.transform.parent = transform;
    }
    //拷贝位置链表上的Transform的内容
    void copyTran(Transform[] tran, List<GameObject> list)
    {
        // The list is rebuilt from scratch each time, so entries for destroyed members drop out.
        list.Clear();
        //拷贝列表
        for (int i = 0; i < tran.Length; i++)
        {
            list.Add(tran[i].gameObject);
        }
    }
    //初始化并更新路径的显示情况
    private void createPath()
    {
        // A path needs at least two points; with zero or one entry every marker is destroyed and
        // the list is emptied.
        if (pathList.Count <= 1)
        {
            deleTranChild(0, path.transform.childCount, path.transform);
            pathList.Clear();
        }
        else
        {
            //路径物体的Child个数
            int targetCount = path.transform.GetChildCount();
            // pathList only serves as the wanted point count here. Markers are added or trimmed at
            // the end to match it, and the list is then refilled with the markers themselves,
            // replacing whatever Transforms were set in the inspector. For example, 3 entries
            // against 5 markers destroys markers 3 and 4 and leaves path1 to path3.
            if (targetCount > pathList.Count)
            {
                deleTranChild(pathList.Count, targetCount, path.transform);
            }
            else if (targetCount < pathList.Count)
            {
                addTranChild(pathList.Count - targetCount, path.transform);
            }

            pathList.Clear();
            // Markers are named from 1 in child order: path1, path2, and so on for a fixed route,
            // and defence1, defence2, and so on when isNotRandomPath is false.
            for (int j = 0; j < path.transform.childCount; j++)
            {
                pathList.Add(path.transform.GetChild(j));
                //做好寻路点的重命名的情况
                if (isNotRandomPath)
                {
                  pathList[j].name = ("path" + (j + 1));
                }
                else
                {
                    pathList[j].name = ("defence" + (j + 1));
                }
            }
        }

    }

    //删除Transform的子物件
    private void deleTranChild(int start, int end, Transform tran)
    {
        // Children in [start, end) are gathered before any is destroyed, because DestroyImmediate
        // removes a child at once and would shift the indices of those still to visit.
        Transform[] t = new Transform[end - start];
        for (int i = start, j = 0; i < end; i++)
        {
            t[j++] = tran.GetChild(i);
        }
        for (int i = 0; i < t.Length; i++)
        {
            DestroyImmediate(t[i].gameObject);
        }
    }

    //更新队伍成员的显示情况
    public void displayAI()
    {
        // Members are matched by the name prefix "tank" + i. A prefab clone is named after its
        // prefab, with that prefix put in front when the prefab name lacks it. Note also that
        // "tank1" is found inside "tank10".
        for (int i = 0; i < tankList.Count; i++)
        {
            // getAIChildCount brings the matching children to the wanted count and returns them;
            // copyTran then stores them in the slot's holder.
            Transform[] t = getAIChildCount("tank" + i, AI.transform, tankList[i], tankObj[i]);
            copyTran(t, tankObjList[i].list);
        }
        for (int i = 0; i < shipList.Count; i++)
        {
            Transform[] t = getAIChildCount("ship" + i, AI.transform, shipList[i], shipObj[i]);
            copyTran(t, shipObjList[i].list);
        }
        for (int i = 0; i < planeList.Count; i++)
        {
            Transform[] t = getAIChildCount("plane" + i, AI.transform, planeList[i], planeObj[i]);
            copyTran(t, planeObjList[i].list);
        }
        for (int i = 0; i < personList.Count; i++)
        {
            Transform[] t = getAIChildCount("person" + i, AI.transform, personList[i], personObj[i]);
            copyTran(t, personObjList[i].list);
        }
        for (int i = 0; i < buildList.Count; i++)
        {
            Transform[] t = getAIChildCount("building" + i, AI.transform, buildList[i], buildObj[i]);
            copyTran(t, buildObjList[i].list);
        }
    }
    //更新路径的显示情况
    public void displayPath()
    {
        // createPath runs first so the line goes through the current markers, with each segment
        // joining point i to point i+1.
        createPath();

        if (pathList.Count > 1)
        {
            Gizmos.color = color;
            for (int i = 0; i < pathList.Count - 1; i++)
            {
                drawLine(pathList[i].position, pathList[i + 1].position);
            }
        }
    }
    //显示退敌范围圈和进攻范围圈
    public void displayRadiu()
    {
        Gizmos.color = color;
        if (isPrepareRadiuDisplay)
        {
            Gizmos.DrawSphere(transform.position, prepareRadiu);
        }
        if (isAttackRadiuDisplay)
        {
            Gizmos.DrawSphere(transform.position, attackRadiu);
        }
    }
    //画出端点间的直线
    void drawLine(Vector3 a, Vector3 b)
    {
        // A wide band is built from plain lines. The horizontal direction from a to b is turned a
        // quarter turn in the XZ plane and scaled to 0.1, and copies of the segment are drawn on
        // both sides at steps of that offset. With i from 0 to 9 this gives 19 distinct lines
        // about 1.8 units across. If a and b share x and z, the direction normalizes to zero and
        // all the lines coincide.
        for (int i = 0; i < 10; i++)
        {
            Vector3 a1 = b - a;
            a1.y = 0;
            a1.Normalize();
            // Swapping x and z with one sign flipped turns (x, z) into (-z, x), a quarter turn.
            float tempX = a1.x;
            a1.x = -a1.z;
            a1.z = tempX;
            a1 *= 0.1f;
            Vector3 va, vb;
            va = a + a1 * i;
            vb = b + a1 * i;
            Gizmos.DrawLine(va, vb);
            va = a - a1 * i;
            vb = b - a1 * i;
            Gizmos.DrawLine(va, vb);
        }
    }

    //对队伍成员下方添加容错处理
    Transform[] getAIChildCount(string name, Transform tran, int targetCount, GameObject org)
    {
        // Works in three passes over the AI object's children, matching by name substring: count
        // the matches, trim or clone to reach targetCount, then collect the matches into the
        // returned array.
        Transform[] target = new Transform[targetCount];
        int count = 0;

        for (int i = 0; i < tran.childCount; i++)
        {
            if (tran.GetChild(i).name.Contains(name))
            {
                count++;
            }
        }
        if (count > targetCount)
        {
            // Deletes the last matching children, from the end so the indices still to visit
            // do not shift; other members stay wherever they stand.
            for (int i = tran.childCount - 1; i >= 0 && count > targetCount; i--)
            {
                if (tran.GetChild(i).name.Contains(name))
                {
                    DestroyImmediate(tran.GetChild(i).gameObject);
                    count--;
                }
            }
        }
        else if (count < targetCount)
        {
            // New clones carry the key in their name, so the collection pass below picks them up.
            addTranChild(targetCount - count, tran, org, name);
        }
        for (int i = 0, j = 0; i < tran.childCount; i++)
        {
            if (tran.GetChild(i).name.Contains(name))
            {
                target[j++] = tran.GetChild(i);
                // Each member gets a MemberInfoUnit whose parent is the AI object; members that
                // already have one are left alone, so this happens once per member.
                if (tran.GetChild(i).GetComponent<MemberInfoUnit>() == null)
                {
                    tran.GetChild(i).gameObject.AddComponent<MemberInfoUnit>().parent = AI.transform;
                }
            }
        }
        return target;
    }
    
    //开始调试队伍的绘制
    void OnDrawGizmos()
    {
        displayRadiu();
        displayPath();
    }
    //开始调试队伍的创建
    void Start()
    {
        // Start runs in play mode and on load in the editor, so an empty name gets a default here.
        if (string.IsNullOrEmpty(grounpName))
        {
            grounpName = "grounp_adjust";
        }
    }
    //开始实时编辑队伍
    void Update()
    {
        // Order matters: checkName makes the AI object that displayAI reads, and checkAIList sizes
        // the count lists that displayAI walks by index.
        checkName();
        checkAIList();
        displayAI();
    }

}
