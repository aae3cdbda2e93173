/*
 * Flies two planes at a time along straight paths, picked at random from marker objects, with a
 * random pause between flights. planeInit must run first: it fills flyMapList and, when the shadow
 * check is false, warplaneGoArr. init then starts the cycle by setting isStart and a 2–5 second
 * pause. Update waits out the pause, calls planeStartFly to choose paths and planes, then calls
 * planeFly each frame until the flight ends. planeFly then calls init again for the next pause.
 * Both planes share flyStartTime and flyAllTime, and that duration comes from the first plane's
 * path only.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WarplaneFly : MonoBehaviour
{
    public static WarplaneFly instance;

    [UnityEngine.Serialization.FormerlySerializedAsAttribute("flyMapParent")]
    public GameObject flyMapParentGo;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("planeArray")]
    public GameObject[] warplaneGoArr = new GameObject[PlaneCount];

    const int PlaneCount = 6;

    Vector3 endPos;

    Vector3 endPos1;

    float flyAllTime;

    float flyEndTime;

    float flySpeed;

    int flyStartIndex;

    float flyStartTime;

    bool isFly;

    bool isStart;

    float middleTime;

    int planeIndex;
    int planeIndex1;

    Vector3 startPos;

    Vector3 startPos1;

    /// <summary>
    /// The first half of the list is used for the first plane and the second half for the second;
    /// each entry needs at least two children, used as the start and end points.
    /// </summary>
    List<Transform> flyMapList = new List<Transform>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void init()
    {
        // The pause is measured in Update from flyEndTime, which is set to now.
        middleTime = UnityEngine.Random.Range(2f, 5f);
        flyEndTime = Time.time;
        isStart = true;
    }

    public void planeFly()
    {
        if (Time.time - flyStartTime < flyAllTime)
        {
            // Linear interpolation: with flyAllTime 4 s and 1 s elapsed, each plane sits 25% of
            // the way from its start to its end.
            warplaneGoArr[planeIndex].transform.position = (endPos - startPos) * (Time.time - flyStartTime) /
                flyAllTime + startPos;
            warplaneGoArr[planeIndex1].transform.position = (endPos1 - startPos1) * (Time.time - flyStartTime) /
                flyAllTime + startPos1;
        }
        else
        {
            // Snapping to the exact end removes any overshoot or shortfall from the last frame's
            // timing.
            warplaneGoArr[planeIndex].transform.position = endPos;

            warplaneGoArr[planeIndex1].transform.position = endPos1;

            isFly = false;

            init();
        }
    }

    public void planeInit()
    {
        // The prefab is loaded only when the shadow check is false, which is also the only case in
        // which Update runs flights.
        if (!SO_MobileLayer.checkNotHaveShadow())
        {
            GameObject loadGo = Resources.Load("NGUI/UIScene/planeFlyObj") as GameObject;

            loadGo = Instantiate(loadGo) as GameObject;

            // The whole clone starts hidden; planeStartFly shows only the two chosen planes.
            loadGo.SetActiveRecursively(false);

            WarplaneFlyInfoUnit tp_script = loadGo.GetComponent<WarplaneFlyInfoUnit>();

            for (int i = 0; i < PlaneCount; i++)
            {
                warplaneGoArr[i] = tp_script.warplaneGoArr[i];
            }
        }

        for (int i = 0; i < flyMapParentGo.transform.childCount; i++)
        {
            flyMapList.Add(flyMapParentGo.transform.GetChild(i));
        }
    }

    public void planeStartFly()
    {
        isFly = true;

        // The integer Range excludes its max, so six entries give 0–2; entry 2 gets the faster
        // 80–100 speed.
        flyStartIndex = UnityEngine.Random.Range(0, flyMapList.Count / 2);

        if (flyStartIndex == 2)
        {
            flySpeed = UnityEngine.Random.Range(80f, 100f);
        }
        else
        {
            flySpeed = UnityEngine.Random.Range(40f, 60f);
        }

        // One of the entry's two children becomes the start and the other the end, so the flight
        // direction is random.
        int tp_randomIndex_01 = UnityEngine.Random.Range(0, 2);

        int tp_randomIndex_02 = 0;

        switch (tp_randomIndex_01)
        {
            case 0:
                tp_randomIndex_02 = 1;
                break;
            case 1:
                tp_randomIndex_02 = 0;
                break;
        }

        startPos = flyMapList[flyStartIndex].GetChild(tp_randomIndex_01).position;

        endPos = flyMapList[flyStartIndex].GetChild(tp_randomIndex_02).position;

        flyStartTime = Time.time;

        // Duration = distance / speed, e.g. 300 units at speed 50 gives 6 s.
        flyAllTime = Vector3.Distance(startPos, endPos) / flySpeed;

        // Hides the plane shown last time; on the first call planeIndex is still 0.
        warplaneGoArr[planeIndex].SetActiveRecursively(false);

        planeIndex = UnityEngine.Random.Range(3, 6);

        warplaneGoArr[planeIndex].SetActiveRecursively(true);

        warplaneGoArr[planeIndex].transform.position = startPos;

        warplaneGoArr[planeIndex].transform.rotation = Quaternion.LookRotation(endPos - startPos);


        // Second half of the list, e.g. entries 3–5 of 6.
        flyStartIndex = UnityEngine.Random.Range(flyMapList.Count / 2, flyMapList.Count);

        tp_randomIndex_01 = UnityEngine.Random.Range(0, 2);

        tp_randomIndex_02 = 0;

        if (tp_randomIndex_01 == 0)
        {
            tp_randomIndex_02 = 1;
        }
        if (tp_randomIndex_01 == 1)
        {
            tp_randomIndex_02 = 0;
        }

        startPos1 = flyMapList[flyStartIndex].GetChild(tp_randomIndex_01).position;

        endPos1 = flyMapList[flyStartIndex].GetChild(tp_randomIndex_02).position;


        warplaneGoArr[planeIndex1].SetActiveRecursively(false);

        planeIndex1 = UnityEngine.Random.Range(0, 3);

        warplaneGoArr[planeIndex1].SetActiveRecursively(true);

        warplaneGoArr[planeIndex1].transform.position = startPos1;

        warplaneGoArr[planeIndex1].transform.rotation = Quaternion.LookRotation(endPos1 - startPos1);

    }

    void Update()
    {
        if (!SO_MobileLayer.checkNotHaveShadow() && isStart)
        {
            if (!isFly)
            {
                if (Time.time - flyEndTime >= middleTime)
                {
                    planeStartFly();
                }
            }
            else
            {
                planeFly();
            }
        }
    }
}
