/*
 * Holds a warplane model's parts (rotor lists, muzzle flash objects, shot point arrays and
 * colliders) and drives them. findMessage copies the references from the WarplaneModelUnit on
 * warplane and hides the flashes. setObjMessage adds a spin component to each rotor child, which
 * startFly and AIMessage then start and stop. setShotPosition and setShotTran map a barrel count
 * and weapon type onto entries of the shot point arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;


public class BaseWarplane : MonoBehaviour
{
    /// <summary>
    /// Default sizes of the shot point arrays; findMessage replaces both arrays with the model's
    /// own, and the slot choices below rely on those lengths.
    /// </summary>
    private const int GUN_COUNT = 5;
    private const int MISSILE_COUNT = 7;

    /// <summary>
    /// FormerlySerializedAs lets values saved under the old field names load into these renamed
    /// fields.
    /// </summary>
    [FormerlySerializedAs("plane")]
    public GameObject warplane;

    [FormerlySerializedAs("planeBobySelf")]
    public GameObject warplaneBobySelf;

    [FormerlySerializedAs("planeSwingSelf")]
    public GameObject warplaneSwingSelf;
    //升力引力中心
    [FormerlySerializedAs("planeBodyObj")]
    public GameObject warplaneBodyObj;


    #region light
    public GameObject bulletShineLeft;
    public GameObject bulletShineRight;
    public GameObject bulletShineFront;

    public GameObject missileShineLeft;

    public GameObject bigMissileShineLeft;
    public GameObject bigMissileShineRight;
    public GameObject bigMissileSmoke;
    #endregion

    /// <summary>
    /// Each entry is a parent whose children are the spinning parts: children whose names contain
    /// "fans" get Revolve, and the others get Revolve_Model.
    /// </summary>
    public List<GameObject> screwVerList = new List<GameObject>();
    public List<GameObject> screwHorList = new List<GameObject>();

    public GameObject[] bulletShotArray = new GameObject[GUN_COUNT];

    public GameObject[] missileShotArray = new GameObject[MISSILE_COUNT];

    public List<GameObject> planeColliderList = new List<GameObject>();


    /// <summary>
    /// Stops every rotor child. It relies on each child already carrying the component picked by
    /// the same name test setObjMessage uses; if one is missing, GetComponent returns null and the
    /// call throws.
    /// </summary>
    public void AIMessage()
    {
        for (int i = 0; i < screwHorList.Count; ++i)
            for (int j = 0; j < screwHorList[i].transform.childCount; ++j)
            {

                if (screwHorList[i].transform.GetChild(j).name.Contains("fans"))
                    screwHorList[i].transform.GetChild(j).gameObject.GetComponent<Revolve>().endScrewRotate();
                else
                    screwHorList[i].transform.GetChild(j).gameObject.GetComponent<Revolve_Model>().endScrewRotate();
            }

        for (int i = 0; i < screwVerList.Count; ++i)
            for (int j = 0; j < screwVerList[i].transform.childCount; ++j)
            {
                if (screwVerList[i].transform.GetChild(j).name.Contains("fans"))
                    screwVerList[i].transform.GetChild(j).gameObject.GetComponent<Revolve>().endScrewRotate();
                else
                    screwVerList[i].transform.GetChild(j).gameObject.GetComponent<Revolve_Model>().endScrewRotate();
            }
    }

    public void findMessage()
    {
        // The fields take the model unit's references, so these lists and arrays are shared with
        // it rather than copied.
        WarplaneModelUnit warplaneModelUnit = warplane.GetComponent<WarplaneModelUnit>();
        screwHorList = warplaneModelUnit.screwHorList;
        screwVerList = warplaneModelUnit.screwVerList;
        warplaneBodyObj = warplaneModelUnit.planeBodyObj;
        warplaneBobySelf = warplaneModelUnit.planeBobySelf;
        warplaneSwingSelf = warplaneModelUnit.planeSwingSelf;

        bulletShineFront = warplaneModelUnit.bulletShineFront;
        bulletShineLeft = warplaneModelUnit.bulletShineLeft;
        bulletShineRight = warplaneModelUnit.bulletShineRight;

        missileShineLeft = warplaneModelUnit.missileShineLeft;

        bigMissileShineLeft = warplaneModelUnit.bigMissileShineLeft;
        bigMissileShineRight = warplaneModelUnit.bigMissileShineRight;
        bigMissileSmoke = warplaneModelUnit.bigMissileSmoke;

        bulletShotArray = warplaneModelUnit.bulletShotArray;
        missileShotArray = warplaneModelUnit.missileShotArray;
        planeColliderList = warplaneModelUnit.planeColliderList;

        // Runs last so that the flash objects just fetched start hidden.
        setWeaponShotEffect();
    }



    /// <summary>
    /// Must run before startFly or AIMessage, because it adds the components they fetch. Calling it
    /// twice adds a second component to each child, and GetComponent then returns only one of them.
    /// </summary>
    public void setObjMessage()
    {
        for (int i = 0; i < screwHorList.Count; ++i)
            for (int j = 0; j < screwHorList[i].transform.childCount; ++j)
            {
                if (screwHorList[i].transform.GetChild(j).name.Contains("fans"))
                {
                    Revolve re = screwHorList[i].transform.GetChild(j).gameObject.AddComponent<Revolve>();
                }
                else
                {
                    Revolve_Model re = screwHorList[i].transform.GetChild(j).gameObject.AddComponent<Revolve_Model>();
                }
            }

        for (int i = 0; i < screwVerList.Count; ++i)
            for (int j = 0; j < screwVerList[i].transform.childCount; ++j)
            {
                if (screwVerList[i].transform.GetChild(j).name.Contains("fans"))
                {
                    Revolve re = screwVerList[i].transform.GetChild(j).gameObject.AddComponent<Revolve>();
                }
                else
                {
                    Revolve_Model re = screwVerList[i].transform.GetChild(j).gameObject.AddComponent<Revolve_Model>();
                }
            }
    }

    /// <summary>
    /// Fills only lengths 1, 2, 4 and 6; any other length leaves the array as passed.
    /// </summary>
    public void setShotPosition(ref Vector3[] shotPosition, Armament.TYPE type, int shotNumber)
    {
        // A single barrel uses slot 4. Types other than bullet and missile alternate by shot
        // number between missile slot 1 (even) and slot 2 (odd), so shot 3 fires from slot 2.
        if (shotPosition.Length == 1)
        {
            if (type == Armament.TYPE.bullet)
            {
                shotPosition[0] = bulletShotArray[4].transform.position;
            }

            else if (type == Armament.TYPE.missile)
            {
                shotPosition[0] = missileShotArray[4].transform.position;
            }
            else
            {
                // In C# a negative odd shotNumber gives -1 here, which also takes the odd branch.
                if (shotNumber % 2 == 0)
                {
                    shotPosition[0] = missileShotArray[1].transform.position;
                }
                else
                {
                    shotPosition[0] = missileShotArray[2].transform.position;
                }
            }
        }
        else if (shotPosition.Length == 2)
        {
            // Two bullet barrels use slots 1 and 2. A ballistic missile uses slots 3 and 0
            // whatever the parity, and other types use missile slots 1 and 2.
            if (type == Armament.TYPE.bullet)
            {
                shotPosition[0] = bulletShotArray[1].transform.position;
                shotPosition[1] = bulletShotArray[2].transform.position;
            }
            else if (type == Armament.TYPE.ballisticMissile)
            {
                if (shotNumber % 2 == 0)
                {
                    shotPosition[0] = missileShotArray[3].transform.position;
                    shotPosition[1] = missileShotArray[0].transform.position;
                }
                else
                {
                    shotPosition[0] = missileShotArray[3].transform.position;
                    shotPosition[1] = missileShotArray[0].transform.position;
                }
            }

            else
            {
                shotPosition[0] = missileShotArray[1].transform.position;
                shotPosition[1] = missileShotArray[2].transform.position;
            }
        }
        else if (shotPosition.Length == 4)
        {
            if (type == Armament.TYPE.bullet)
            {
                shotPosition[0] = bulletShotArray[0].transform.position;
                shotPosition[1] = bulletShotArray[1].transform.position;
                shotPosition[2] = bulletShotArray[2].transform.position;
                shotPosition[3] = bulletShotArray[3].transform.position;
            }

            else
            {
                shotPosition[0] = missileShotArray[0].transform.position;
                shotPosition[1] = missileShotArray[1].transform.position;
                shotPosition[2] = missileShotArray[2].transform.position;
                shotPosition[3] = missileShotArray[3].transform.position;
            }
        }
        else if (shotPosition.Length == 6)
        {
            // Six barrels use slots 0 to 3 plus 5 and 6, leaving slot 4 to the single-barrel case,
            // so the arrays need at least seven entries.
            if (type == Armament.TYPE.bullet)
            {
                shotPosition[0] = bulletShotArray[0].transform.position;
                shotPosition[1] = bulletShotArray[1].transform.position;
                shotPosition[2] = bulletShotArray[2].transform.position;
                shotPosition[3] = bulletShotArray[3].transform.position;
                shotPosition[4] = bulletShotArray[5].transform.position;
                shotPosition[5] = bulletShotArray[6].transform.position;
            }

            else
            {
                shotPosition[0] = missileShotArray[0].transform.position;
                shotPosition[1] = missileShotArray[1].transform.position;
                shotPosition[2] = missileShotArray[2].transform.position;
                shotPosition[3] = missileShotArray[3].transform.position;
                shotPosition[4] = missileShotArray[5].transform.position;
                shotPosition[5] = missileShotArray[6].transform.position;
            }
        }
    }

    /// <summary>
    /// Same slot choice as setShotPosition, but it returns the transforms themselves instead of a
    /// snapshot of their positions. Here two ballistic missiles use slots 1 and 2, unlike
    /// setShotPosition.
    /// </summary>
    public void setShotTran(Transform[] tran, Armament.TYPE type, int shotNumber)
    {
        if (tran.Length == 1)
        {
            if (type == Armament.TYPE.bullet)
                tran[0] = bulletShotArray[4].transform;

            else if (type == Armament.TYPE.missile)
            {
                tran[0] = missileShotArray[4].transform;
            }
            else
            {
                if (shotNumber % 2 == 0)
                {
                    tran[0] = missileShotArray[1].transform;
                }
                else
                {
                    tran[0] = missileShotArray[2].transform;
                }
            }
        }
        else if (tran.Length == 2)
        {
            if (type == Armament.TYPE.bullet)
            {
                tran[0] = bulletShotArray[1].transform;
                tran[1] = bulletShotArray[2].transform;
            }
            else
            {
                tran[0] = missileShotArray[1].transform;
                tran[1] = missileShotArray[2].transform;
            }
        }
        else if (tran.Length == 4)
        {
            if (type == Armament.TYPE.bullet)
            {
                tran[0] = bulletShotArray[0].transform;
                tran[1] = bulletShotArray[1].transform;
                tran[2] = bulletShotArray[2].transform;
                tran[3] = bulletShotArray[3].transform;
            }

            else
            {
                tran[0] = missileShotArray[0].transform;
                tran[1] = missileShotArray[1].transform;
                tran[2] = missileShotArray[2].transform;
                tran[3] = missileShotArray[3].transform;
            }
        }
        else if (tran.Length == 6)
        {
            if (type == Armament.TYPE.bullet)
            {
                tran[0] = bulletShotArray[0].transform;
                tran[1] = bulletShotArray[1].transform;
                tran[2] = bulletShotArray[2].transform;
                tran[3] = bulletShotArray[3].transform;
                tran[4] = bulletShotArray[5].transform;
                tran[5] = bulletShotArray[6].transform;
            }

            else
            {
                tran[0] = missileShotArray[0].transform;
                tran[1] = missileShotArray[1].transform;
                tran[2] = missileShotArray[2].transform;
                tran[3] = missileShotArray[3].transform;
                tran[4] = missileShotArray[5].transform;
                tran[5] = missileShotArray[6].transform;
            }
        }
    }

    public void setWeaponShotEffect()
    {
        // Only bulletShineLeft is checked; when it is set, the other five flash objects must be
        // set too, and bigMissileSmoke is left unchanged.
        if (bulletShineLeft != null)
        {
            bulletShineLeft.gameObject.active = false;
            bulletShineRight.gameObject.active = false;
            bulletShineFront.gameObject.active = false;

            missileShineLeft.gameObject.active = false;

            bigMissileShineLeft.gameObject.active = false;
            bigMissileShineRight.gameObject.active = false;

        }
    }



    /// <summary>
    /// Starts every rotor child spinning, with the same "fans" name test choosing Revolve or
    /// Revolve_Model.
    /// </summary>
    public void startFly()
    {
        for (int i = 0; i < screwHorList.Count; ++i)
        {
            for (int j = 0; j < screwHorList[i].transform.childCount; ++j)
            {
                //要区分是否风扇
                if (screwHorList[i].transform.GetChild(j).name.Contains("fans"))
                {
                    screwHorList[i].transform.GetChild(j).gameObject.GetComponent<Revolve>().startScrewRotate();
                }
                else
                {
                    screwHorList[i].transform.GetChild(j).gameObject.GetComponent<Revolve_Model>().startScrewRotate();
                }
            }
        }
        for (int i = 0; i < screwVerList.Count; ++i)
        {
            for (int j = 0; j < screwVerList[i].transform.childCount; ++j)
            {
                if (screwVerList[i].transform.GetChild(j).name.Contains("fans"))
                {
                    screwVerList[i].transform.GetChild(j).gameObject.GetComponent<Revolve>().startScrewRotate();
                }
                else
                {
                    screwVerList[i].transform.GetChild(j).gameObject.GetComponent<Revolve_Model>().startScrewRotate();
                }
            }
        }

    }
    public void stopShootBullet()
    {
    }
}
