/*
 * At start, finds the active child of this object, reads its level index, and hands its child
 * named "start" to so_start and so_scene. It then initializes so_ope, so_plane and so_para and
 * sets the game-start flag. Each frame, WASD input moves the plane in one direction, and the plane
 * stops when none of these keys is held.
 */
using UnityEngine;

public class WarplaneFlyTool : MonoBehaviour
{
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_plane")]
    public SO_Plane so_plane;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_start")]
    public SO_Start so_start;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_ope")]
    public SO_Operate so_ope;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_camera")]
    public SO_Camera so_camera;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_scene")]
    public SO_Scene so_scene;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_para")]
    public SO_Para so_para;

    void Start()
    {
        GameObject tp_loadGo = null;

        // Each active child overwrites the last, so the last active one wins; with none, the level
        // setup is skipped but the init calls still run.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.active)
            {
                tp_loadGo = transform.GetChild(i).gameObject;
            }
        }

        GameObject tp_startGo = null;

        if (tp_loadGo != null)
        {
            for (int i = 0; i < tp_loadGo.transform.childCount; i++)
            {
                if (tp_loadGo.transform.GetChild(i).name.Equals("start"))
                {
                    tp_startGo = tp_loadGo.transform.GetChild(i).gameObject;
                }
            }

            // The found child must carry LevelMatchingBuild; its index is stored one-based, so 0
            // becomes 1.
            GunshipGameData.mapIndex = tp_loadGo.GetComponent<LevelMatchingBuild>().mapIndex + 1;

            if (tp_startGo != null)
            {
                so_start.start = tp_startGo;

                so_scene.startGo = tp_startGo;
            }
        }

        so_ope.init();

        so_plane.init();

        so_para.init();

        GunshipGameData.isGameStart = true;

    }

    void Update()
    {
        // The else-if chain allows only one direction per frame, with priority W, S, D, A.
        if (Input.GetKey(KeyCode.W))//上
        {
            so_plane.moveWarplane(SO_Plane.DIRECTION.UP);
        }
        else if (Input.GetKey(KeyCode.S))//下
        {
            so_plane.moveWarplane(SO_Plane.DIRECTION.DOWN);
        }
        else if (Input.GetKey(KeyCode.D))//右
        {
            so_plane.moveWarplane(SO_Plane.DIRECTION.RIGHT);
        }
        else if (Input.GetKey(KeyCode.A))//左
        {
            so_plane.moveWarplane(SO_Plane.DIRECTION.LEFT);
        }
        else
        {
            so_plane.stopPlane();
        }
    }
}
