/*
 * Drives the menu scene's camera rigs in three ways: a lerp of planeCameraParentAll toward a
 * chosen plane's anchor, a drag-to-rotate slider rig that coasts to a stop after release, and a
 * slow idle spin of cameraParent once toMain has run. The public handlers only record targets,
 * start times and flags, and Update reads those each frame to move the transforms. sliderCamera
 * sets isSlider and cancels any pending reset. leaveSliderCamera schedules setSliderFlag half a
 * second later, so the idle spin resumes only after the rig has been left alone that long. The
 * first instance to wake is kept in a static field.
 */
using UnityEngine;

public class SO_CameraUI : MonoBehaviour {

    public GameObject cameraParent;

    public Transform lookAtTarget;
    /// <summary>
    /// Holds one anchor per selectable plane; choosePlane and toMain index it directly, so an index
    /// outside its length throws.
    /// </summary>
    public Transform[] planeCameraParent = new Transform[8];

    public Camera sceneCamera;

    public bool isToMain;

    public Transform planeCameraParentAll;
    public Vector3 startPlaneCameraPos; //飞机选择lerp动画起始位置
    public Vector3 endPlaneCameraPos;
    public float startPlaneCameraTime;
    public float allPlaneCameraTime;
    public AnimationCurve planeCameraAniCurve;
    public bool isChangePlane;



    public Transform sliderCameraParent;
    public bool isSlider;
    public bool isLeaveSlider;
    public bool isPress;
    public Vector2 leaveSliderVec;
    public float leaveSliderTime;

    /// <summary>
    /// Only the first Awake assigns this; later copies leave the existing reference as it is.
    /// </summary>
    public static SO_CameraUI instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void choosePlane(int index)
    {
        startPlaneCameraPos = planeCameraParentAll.localPosition;
        endPlaneCameraPos = planeCameraParent[index].localPosition;
        startPlaneCameraTime = Time.time;
        // The duration is the distance divided by 7, so the move averages 7 units per second; for
        // example, anchors 14 units apart give 2 seconds. A zero distance gives zero duration, and
        // Update then snaps to the end on its next frame.
        allPlaneCameraTime = Vector3.Distance(endPlaneCameraPos,startPlaneCameraPos)/7;
        isChangePlane = true;
    }

    public void leaveSliderCamera(Vector2 delta)
    {
        // setSliderFlag runs after 0.5 seconds unless a new drag through sliderCamera cancels it
        // first.
        Invoke("setSliderFlag",0.5f);
        isLeaveSlider = true;
        leaveSliderVec = delta;
        leaveSliderTime = Time.time;
        isPress = false;
    }

    public void pressCamera()
    {
        isPress = true;
    }

    public void setSliderFlag()
    {
        isSlider = false;
        isPress = false;
    }

    public void sliderCamera(Vector2 delta)
    {
        // Horizontal drag yaws the rig at 0.4 degrees per unit, and vertical drag rolls it at
        // 0.04.
        sliderCameraParent.transform.Rotate(0,delta.x*0.4f,-delta.y*0.04f);
        // localEulerAngles.z reads back in the 0 to 360 range, so roll is held between 348 (that
        // is, -12) and 35 degrees; readings from 90 to 270 fall in neither test and are left as
        // they are.
        if (sliderCameraParent.transform.localEulerAngles.z > 35 && sliderCameraParent.transform.localEulerAngles.z < 90)
        {
            sliderCameraParent.transform.localEulerAngles = new Vector3(sliderCameraParent.transform.localEulerAngles.x, sliderCameraParent.transform.localEulerAngles.y, 35);
        }
        else if(sliderCameraParent.transform.localEulerAngles.z > 270)
        {
            if (sliderCameraParent.transform.localEulerAngles.z < 348)
            {
                sliderCameraParent.transform.localEulerAngles = new Vector3(sliderCameraParent.transform.localEulerAngles.x, sliderCameraParent.transform.localEulerAngles.y, 348);
            }
        }
        isSlider = true;
        isLeaveSlider = false;
        CancelInvoke("setSliderFlag");
    }

    public void toMain()
    {
        // Snaps the anchor to the saved plane in world space before the idle spin starts.
        planeCameraParentAll.position = planeCameraParent[DocFileData.choosePlaneIndex].position;
        isToMain = true;
        sceneCamera.transform.LookAt(lookAtTarget);
    }

	// Update is called once per frame
	void Update () {
        if (isToMain)
        {
            if (!isSlider && UI_Main.instance.checkCanSliderCamera() && !isPress)
            {
                cameraParent.transform.Rotate(Vector3.up, 6 * Time.deltaTime);
            }
            sceneCamera.transform.LookAt(lookAtTarget);
        }

        if (isChangePlane)
        {
            if (Time.time - startPlaneCameraTime < allPlaneCameraTime)
            {
                // The curve is evaluated on its own output, so the easing is the curve applied
                // twice; the progress fraction runs from 0 to 1 over allPlaneCameraTime.
                planeCameraParentAll.transform.localPosition = (endPlaneCameraPos - startPlaneCameraPos) * planeCameraAniCurve.Evaluate(planeCameraAniCurve.Evaluate((Time.time - startPlaneCameraTime) / allPlaneCameraTime)) + startPlaneCameraPos;
            }
            else
            {
                isChangePlane = false;
                planeCameraParentAll.transform.localPosition = endPlaneCameraPos;
            }
        }

        if (isLeaveSlider)
        {
            if (Time.time - leaveSliderTime < 1)
            {
                // Coast speed falls linearly to zero over one second; for example, half a second
                // after release it is half of leaveSliderVec. Only x is applied, at 0.05 degrees
                // per unit each frame.
                Vector2 temp = (1 - (Time.time - leaveSliderTime)) / 1 * leaveSliderVec;
                sliderCameraParent.transform.Rotate(0, temp.x*0.05f, 0);

                    // This is the same roll clamp as in sliderCamera, although the coast itself
                    // turns only around y.
                    if (sliderCameraParent.transform.localEulerAngles.z > 35 && sliderCameraParent.transform.localEulerAngles.z < 90)
                    {
                        sliderCameraParent.transform.localEulerAngles = new Vector3(sliderCameraParent.transform.localEulerAngles.x, sliderCameraParent.transform.localEulerAngles.y, 35);
                    }
                    else if (sliderCameraParent.transform.localEulerAngles.z > 270)
                    {
                        if (sliderCameraParent.transform.localEulerAngles.z < 348)
                        {
                            sliderCameraParent.transform.localEulerAngles = new Vector3(sliderCameraParent.transform.localEulerAngles.x, sliderCameraParent.transform.localEulerAngles.y, 348);
                        }
                    }
            }
            else
            {
                isLeaveSlider = false;
            }
        }

	}
}
