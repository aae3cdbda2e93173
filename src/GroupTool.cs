/*
 * Manages a list of group units from the editor. Every Update makes sure each list entry exists as
 * a child component whose index matches its place. It then handles the inspector booleans used as
 * buttons: delete one group, clear all groups, and copy every group's path object. Each button
 * flag is cleared before its action runs, so it fires once per click. OnDrawGizmos asks each unit
 * to draw its radii and path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class GroupTool : MonoBehaviour
{

    //队伍列表
    [FormerlySerializedAs("grounpList")]
    public List<GroupUint> groupListArr = new List<GroupUint>();

    //导出路径设置
    public bool isStoragePath;

    //建筑物类型
    [FormerlySerializedAs("bulidingObj")]
    public GameObject[] bulidingObjArr = new GameObject[3];
    //坦克类型
    [FormerlySerializedAs("tankObj")]
    public GameObject[] tankObjArr = new GameObject[7];
    //船只
    [FormerlySerializedAs("shipObj")]
    public GameObject[] shipObjArr = new GameObject[1];
    //飞机
    [FormerlySerializedAs("planeObj")]
    public GameObject[] planeObjArr = new GameObject[1];
    //人员
    [FormerlySerializedAs("personObj")]
    public GameObject[] personObjArr = new GameObject[1];


    //刷新按钮
    [FormerlySerializedAs("refresh")]
    public bool hasRefresh;

    //删除按钮
    [FormerlySerializedAs("deleteFlag")]
    public bool hasDeleteFlag;
    //删除的组的序数
    [FormerlySerializedAs("deleteIndex")]
    public int hasDeleteIndex;


    //检查删除的情况
    public void checkDelete()
    {
        if (hasDeleteFlag)
        {
            hasDeleteFlag = false;
            // Out-of-range indices are ignored, though the flag is still cleared.
            if (hasDeleteIndex <= groupListArr.Count - 1 && hasDeleteIndex >= 0)
            {
                groupListArr.RemoveAt(hasDeleteIndex);
                Transform t = null;
                for (int i = 0; i < transform.childCount; i++)
                {
                    // The unit's child is found by the name "grounp" plus its old index; if
                    // several match, the last one wins.
                    if (transform.GetChild(i).name.Equals("grounp" + hasDeleteIndex))
                    {
                        t = transform.GetChild(i);
                    }
                }
                DestroyImmediate(t.gameObject);
                // The remaining units get their new positions through init.
                for (int i = 0; i < groupListArr.Count; i++)
                {
                    groupListArr[i].init(this, i);
                }
            }
        }
    }
    //检查队伍列表的合理情况
    public void checkInit()
    {
        for (int i = 0; i < groupListArr.Count; i++)
        {
            // A missing entry, or one whose index does not match its place, is replaced by a
            // brand-new unit.
            if (groupListArr[i] == null)
            {
                groupListArr[i] = createGrounpUnit(i);
            }
            else if (groupListArr[i].index != i)
            {
                groupListArr[i] = createGrounpUnit(i);
            }
            groupListArr[i].init(this, i);
            groupListArr[i].displayAI();
        }
    }

    //检查队伍路径导出的情况
    public void checkPathStorage()
    {
        if (isStoragePath)
        {
            isStoragePath = false;
            // The copy root is created at the scene root rather than under this tool, and each
            // path copy keeps the original's name and world position.
            GameObject go = new GameObject();
            go.name = gameObject.name + "_path";
            for (int i = 0; i < groupListArr.Count; i++)
            {
                GameObject go1 = Instantiate(groupListArr[i].pathGo) as GameObject;
                go1.name = groupListArr[i].pathGo.name;
                go1.transform.position = groupListArr[i].pathGo.transform.position;
                go1.transform.parent = go.transform;
            }
        }
    }

    //检查刷新的情况
    public void checkRefresh()
    {
        if (hasRefresh)
        {
            hasRefresh = false;
            // Children are collected before any is destroyed, since DestroyImmediate shifts the
            // indices of the rest.
            Transform[] t = new Transform[gameObject.transform.childCount];
            for (int i = 0; i < t.Length; i++)
            {
                t[i] = gameObject.transform.GetChild(i);
            }
            foreach (Transform child in t)
            {
                DestroyImmediate(child.gameObject);
            }
            groupListArr.Clear();
        }
    }
    //创建新的队伍
    public GroupUint createGrounpUnit(int i)
    {
        // Creates an empty GameObject parented here at the local origin and returns its new
        // GroupUint component.
        GroupUint ct = new GameObject()
        {
            transform = {
                    parent = transform,
                    localPosition = Vector3.zero
                }
        }.AddComponent<GroupUint>();
        return ct;
    }
    //对队伍列表循环显示
    void OnDrawGizmos()
    {
        for (int i = 0; i < groupListArr.Count; i++)
        {
            groupListArr[i].displayRadiu();
            groupListArr[i].displayPath();
        }
    }
    //对队伍列表中的每个队伍循环更新
    void Update()
    {
        // checkInit runs before the buttons are handled, so it sees a deletion only on the next
        // Update.
        checkInit();
        checkDelete();
        checkRefresh();
        checkPathStorage();
    }
}
