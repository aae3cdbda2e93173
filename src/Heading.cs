/*
 * Scrolls a highlight across a material in a loop. playAnimation first raises _AlphaAnimation from
 * 0 to 1 over 1.2 seconds. After that, Start restarts the sweep: the _ControlTex offset moves from
 * start to end at speed units per second, and _Alpha follows curve over the progress. When the
 * sweep reaches end, _Alpha drops to 0 and the component waits intervalTime seconds before
 * repeating. sharedMaterial is used, so every renderer sharing that material shows the same
 * change.
 */
using UnityEngine;

public class Heading : MonoBehaviour
{

    public float speed = 1f;
    public float intervalTime = 1f;

    public Material material;
    public float start;
    public float end;
    public AnimationCurve curve;
    private float alpha;
    private float animationStartTime;
    /// <summary>
    /// This is the length of the intro fade, in seconds.
    /// </summary>
    private float animationStayTime = 1.2f;
    private bool isAnimation = false;
    private bool isStart;
    private float pro;
    private float startTime;


    public void playAnimation()
    {
        this.material = base.gameObject.renderer.sharedMaterial;
        this.isAnimation = true;
        this.animationStartTime = Time.time;
        this.material.SetFloat("_AlphaAnimation", 0f);
    }

    private void Start()
    {
        this.material = base.gameObject.renderer.sharedMaterial;
        this.isStart = true;
        this.pro = this.start;
        this.material.SetFloat("_Alpha", 0f);
    }

    // Update is called once per frame
    private void Update()
    {
        if (this.isAnimation)
        {
            // Worked example: 0.6 s after playAnimation, _AlphaAnimation is 0.6 / 1.2 = 0.5, and
            // _Alpha stays at 0 for the whole fade.
            if ((Time.time - this.animationStartTime) <= this.animationStayTime)
            {
                this.material.SetFloat("_AlphaAnimation", (Time.time - this.animationStartTime) / this.animationStayTime);
                this.material.SetFloat("_Alpha", 0f);
            }
            else
            {
                this.material.SetFloat("_AlphaAnimation", 1f);
                this.isAnimation = false;
                // Calling Start here puts pro back at start and zeroes _Alpha, so the looping
                // sweep begins right after the fade.
                this.Start();
            }
        }
        else
        {
            if (this.isStart)
            {
                // The step size uses Abs(speed), so the sign of speed has no effect. Direction
                // comes only from whether end is above or below start.
                this.pro = Mathf.MoveTowards(this.pro, this.end, Mathf.Abs(this.speed) * Time.deltaTime);
                // The sweep stops once pro reaches end.
                if (this.pro == this.end)
                {
                    this.pro = this.end;
                    this.isStart = false;
                    this.startTime = Time.time;
                    this.material.SetFloat("_Alpha", 0f);
                }
                else
                {
                    // This division runs only while pro differs from end. If start equals end, the
                    // first step lands on end, so this branch never divides by zero. Example:
                    // start 0, end 2 and pro 0.5 give 0.25.
                    float progressRate = (this.pro - this.start) / (this.end - this.start);
                    this.material.SetFloat("_Alpha", this.curve.Evaluate(progressRate));
                    this.material.SetTextureOffset("_ControlTex", new Vector2(this.pro, 0f));
                }
            }
            else
            {
                // The wait is measured from the time the previous sweep reached end.
                if ((Time.time - this.startTime) >= this.intervalTime)
                {
                    this.isStart = true;
                    this.pro = this.start;
                }
            }
        }

    }
}
