/*
 * Debug camera control: while F1–F4 are held, cameraParentGo turns one degree per frame. F1 and F2
 * yaw about local up, and F3 and F4 pitch about local right.
 */
using UnityEngine;

public class WarplaneLogicTest : MonoBehaviour
{
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("planeParent")]
    public GameObject planeParentGo;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("cameraParent")]
    public GameObject cameraParentGo;

    public void down()
    {
        // Multiplying on the right rotates about the object's own axes, so pitch follows the
        // current yaw. The step is per frame, so turning speed depends on frame rate.
        Quaternion tp_quaternion = Quaternion.AngleAxis(1, Vector3.right);
        cameraParentGo.transform.localRotation *= tp_quaternion;
    }

    public void init()
    {
    }

    public void left()
    {
        Quaternion tp_quaternion = Quaternion.AngleAxis(-1, Vector3.up);
        cameraParentGo.transform.localRotation *= tp_quaternion;
    }

    public void right()
    {
        Quaternion tp_quaternion = Quaternion.AngleAxis(1, Vector3.up);
        cameraParentGo.transform.localRotation *= tp_quaternion;
    }

    void Start()
    {
        init();
    }

    public void up()
    {
        Quaternion tp_quaternion = Quaternion.AngleAxis(-1, Vector3.right);
        cameraParentGo.transform.localRotation *= tp_quaternion;
    }

    void Update()
    {
        updateHandleCheck();
    }

    public void updateHandleCheck()
    {
        // The keys are separate ifs, so several can act in one frame; F1 and F2 together cancel
        // out.
        if (Input.GetKey(KeyCode.F1))
        {
            left();
        }
        if (Input.GetKey(KeyCode.F2))
        {
            right();
        }
        if (Input.GetKey(KeyCode.F3))
        {
            up();
        }
        if (Input.GetKey(KeyCode.F4))
        {
            down();
        }
    }
}
