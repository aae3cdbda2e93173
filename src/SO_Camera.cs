/*
 * Places the follow camera behind the player's plane and aims it, using smoothed up/down tilt
 * input. titlMoveCamera eases the stored tilts toward new input. setCamera then computes a look-at
 * point and a pitch for cameraParent and moves the camera onto cameraInit. viewSee picks per-layer
 * cull distances for the current map and derives AI display and radar ranges from them. Awake
 * publishes the singleton. init must run after so_warplane is assigned, and after
 * WarplaneMine.instance exists, because viewSee writes to it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

public class SO_Camera : MonoBehaviour
{
    [FormerlySerializedAs("ct_plane")]
    public SO_Plane so_warplane;
    public SO_Controler controler;
    public Camera myCamera;
    public Vector3 target;
    public Vector3 lookAtTarget;
    public Vector3 planeInitVec;
    public Transform cameraParent;
    public Transform cameraInit;
    /// <summary>
    /// titlX is the camera tilt and lookAtTitlX is a slower copy of it used for the look-at point.
    /// Both start at the neutral middle value.
    /// </summary>
    public float titlX = SO_Operate.TITL_UP_DOWN_MIDDLE;
    public float lookAtTitlX = SO_Operate.TITL_UP_DOWN_MIDDLE;
    private float deltaTime;
    public static SO_Camera instance;
    private float titlY;
    /// <summary>
    /// Maximum pitch in degrees applied to cameraParent at full down or full up tilt.
    /// </summary>
    private float downMaxAngle = 35f;
    private float upMaxAngle = 35f;

    public SO_Camera()
    {
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs viewSee first, then caches the plane's initial and middle points as the first target
    /// and look-at point.
    /// </summary>
    public void init()
    {
        this.viewSee();
        this.target = this.so_warplane.planeInit.position;
        this.lookAtTarget = this.so_warplane.planeMiddle.transform.position;
        this.planeInitVec = this.so_warplane.planeInit.transform.position;
    }

    public void reset()
    {
        // Returns both tilts to neutral and clears the sideways tilt, then reapplies the camera
        // immediately so no smoothing is visible.
        this.titlX = this.lookAtTitlX = SO_Operate.TITL_UP_DOWN_MIDDLE;
        this.titlY = 0f;
        this.setCamera();
    }

    public void setCamera()
    {
        this.setCameraTarget();
        // The target is refreshed by setCameraTarget just above, so the position and look
        // direction come from the same frame's data.
        base.transform.localPosition = this.target;
        base.transform.LookAt(this.lookAtTarget);
    }

    public void setCameraTarget()
    {
        // Between downBounds and upBounds is a neutral zone: the look-at point stays at
        // planeMiddle and pitchFraction remains 0.
        float downBounds = SO_Operate.TITL_UP_DOWN_MIDDLE - SO_Operate.TITL_UP_DOWN_BOUNDS;
        float upBounds = SO_Operate.TITL_UP_DOWN_MIDDLE + SO_Operate.TITL_UP_DOWN_BOUNDS;
        this.lookAtTarget = this.so_warplane.planeMiddle.transform.position;
        float pitchFraction = 0f;
        if (this.lookAtTitlX >= upBounds)
        {
            // The pitch follows titlX, while the look-at offset below follows the slower
            // lookAtTitlX. For example, if upBounds were 10, MAX 30 and titlX 20, the fraction
            // would be 0.5 and the pitch 0.5 × 35 = 17.5 degrees.
            pitchFraction = (this.titlX - upBounds) / (SO_Operate.TITL_UP_DOWN_MAX - upBounds);
            Vector3 lowOffset = this.so_warplane.planeMiddleLow.transform.position;
            lowOffset -= this.so_warplane.planeMiddle.transform.position;
            // Scales the vector from planeMiddle to planeMiddleLow by how far lookAtTitlX is past
            // upBounds, from 0 at the bound to 1 at MAX.
            lowOffset *= (this.lookAtTitlX - upBounds) / (SO_Operate.TITL_UP_DOWN_MAX - upBounds);
            this.lookAtTarget = lowOffset + this.so_warplane.planeMiddle.transform.position;
        }
        else if (this.lookAtTitlX <= downBounds)
        {
            // The negation makes the fraction negative for tilts below downBounds, provided MIN
            // lies below downBounds, so the down branch of the pitch below is chosen.
            pitchFraction = -(this.titlX - downBounds) / (SO_Operate.TITL_UP_DOWN_MIN - downBounds);
            Vector3 upOffset = this.so_warplane.planeMiddleUp.transform.position;
            upOffset -= this.so_warplane.planeMiddle.transform.position;
            // Tilting down moves the look-at point toward planeMiddleUp, just as tilting up moves
            // it toward planeMiddleLow.
            upOffset *= (this.lookAtTitlX - downBounds) / (SO_Operate.TITL_UP_DOWN_MIN - downBounds);
            this.lookAtTarget = upOffset + this.so_warplane.planeMiddle.transform.position;
        }
        // A fraction of exactly 0 takes this branch and gives zero pitch. Only the x angle
        // changes, and y and z are kept.
        if (pitchFraction >= 0f)
        {
            this.cameraParent.transform.localEulerAngles = new Vector3(pitchFraction * this.upMaxAngle, this.cameraParent.transform.localEulerAngles.y, this.cameraParent.transform.localEulerAngles.z);
        }
        else
        {
            this.cameraParent.transform.localEulerAngles = new Vector3(pitchFraction * this.downMaxAngle, this.cameraParent.transform.localEulerAngles.y, this.cameraParent.transform.localEulerAngles.z);
        }
        // Read after cameraParent's rotation is set, so the position is taken with the current
        // pitch applied.
        this.target = this.cameraInit.transform.position;
    }

    public void titlMoveCamera(float titlX, float titlY)
    {
        // Smooths frame time rather than using it raw, so a single slow frame does not jolt the
        // camera. Each call moves the smoothed value 2 × fixedDeltaTime of the way, for example 4%
        // of the way when fixedDeltaTime is 0.02.
        this.deltaTime = Mathf.Lerp(this.deltaTime, Time.deltaTime, 2f * Time.fixedDeltaTime);
        this.titlX = Mathf.Lerp(this.titlX, titlX, 3f * this.deltaTime);
        this.titlY = Mathf.Lerp(this.titlY, titlY, 3f * this.deltaTime);
        // The look-at tilt chases titlX at one third of titlX's own rate. At a smoothed 1/60 s,
        // titlX closes 5% of its gap per call and lookAtTitlX closes about 1.7%.
        this.lookAtTitlX = Mathf.Lerp(this.lookAtTitlX, this.titlX, 1f * this.deltaTime);
    }

    public void viewSee()
    {
        // Each table has one entry per camera layer, 32 in all, and Unity treats a 0 entry as
        // using the far clip plane. Maps 6 and 5 use identical tables.
        if (GunshipGameData.mapIndex == 6)
        {
            float[] map6CullDistances = new float[] { 
            1760f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 889.0001f, 889.0001f, 889.0001f, 889.0001f, 0f, 0f, 0f, 0f, 
            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
             };
            this.myCamera.layerCullDistances = map6CullDistances;
            // Layer 8's cull distance drives the derived ranges. The AI value stores its square,
            // and the radar range adds 300, which is then copied to the player's scanDistance.
            GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE = map6CullDistances[8] * map6CullDistances[8];
            GlobalDefineData.MAX_RADAR_DISTANCE = map6CullDistances[8] + 300f;
            WarplaneMine.instance.scanDistance = GlobalDefineData.MAX_RADAR_DISTANCE;
        }
        else if (GunshipGameData.mapIndex == 5)
        {
            float[] map5CullDistances = new float[] { 
            1760f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 889.0001f, 889.0001f, 889.0001f, 889.0001f, 0f, 0f, 0f, 0f, 
            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
             };
            this.myCamera.layerCullDistances = map5CullDistances;
            GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE = map5CullDistances[8] * map5CullDistances[8];
            GlobalDefineData.MAX_RADAR_DISTANCE = map5CullDistances[8] + 300f;
            WarplaneMine.instance.scanDistance = GlobalDefineData.MAX_RADAR_DISTANCE;
        }
        else if (GunshipGameData.mapIndex == 3)
        {
            float[] map3CullDistances = new float[] { 
            1540f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 853f, 853f, 853f, 853f, 0f, 0f, 0f, 0f, 
            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
             };
            this.myCamera.layerCullDistances = map3CullDistances;
            GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE = map3CullDistances[8] * map3CullDistances[8];
            GlobalDefineData.MAX_RADAR_DISTANCE = map3CullDistances[8] + 300f;
            WarplaneMine.instance.scanDistance = GlobalDefineData.MAX_RADAR_DISTANCE;
        }
        else
        {
            float[] defaultCullDistances = new float[] { 
            1100f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 745f, 745f, 745f, 745f, 0f, 0f, 0f, 0f, 
            0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
             };
            this.myCamera.layerCullDistances = defaultCullDistances;
            // For example, the default 745 gives 745² = 555025 for the AI value and 1045 for the
            // radar range.
            GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE = defaultCullDistances[8] * defaultCullDistances[8];
            GlobalDefineData.MAX_RADAR_DISTANCE = defaultCullDistances[8] + 300f;
            WarplaneMine.instance.scanDistance = GlobalDefineData.MAX_RADAR_DISTANCE;
        }
    }
}
