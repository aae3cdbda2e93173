/*
 * Drives float properties and a texture offset on the renderer's shared material. A one-off fade
 * raises _AlphaAnimation from 0 to 1, and a repeating sweep moves _ControlTex's offset from start
 * to end while _Alpha follows the curve, with intervalTime seconds between sweeps. playAnimation
 * takes over from the sweep, and when its fade finishes Update calls Start to begin the sweep
 * again.
 */
using UnityEngine;

public class AttackTwiceTime : MonoBehaviour
{
    public Material material;
    public float start, end;
    public float speed = 1, intervalTime = 1;
    private float alpha;
    public AnimationCurve curve;
    private float pro;
    private float startTime, animationStartTime;
    private bool isStart;

    private float animationStayTime = 1.2f;
    private bool isAnimation;

    public void playAnimation()
    {
        // sharedMaterial is the material asset used by every renderer that shares it, so these
        // writes show on all of them.
        material = this.gameObject.renderer.sharedMaterial;
        isAnimation = true;
        animationStartTime = Time.time;

        material.SetFloat("_AlphaAnimation", 0);
    }

    void Start()
    {
        material = this.gameObject.renderer.sharedMaterial;

        isStart = true;

        pro = start;

        material.SetFloat("_Alpha", 0);
    }

    void Update()
    {
        if (isAnimation)
        {
            if ((Time.time - animationStartTime) <= animationStayTime)
            {
                material.SetFloat("_AlphaAnimation", (Time.time - animationStartTime) / animationStayTime);
                material.SetFloat("_Alpha", 0);
            }
            else
            {
                material.SetFloat("_AlphaAnimation", 1);
                isAnimation = false;
                Start();
            }
        }
        else
        {
            if (isStart)
            {
                // The sweep ends once pro is at or below end. With start 1, end 0 and speed -1,
                // alpha = (pro - 1) / -1 climbs from 0 to 1 over one second.
                pro += speed * Time.deltaTime;
                if (pro <= end)
                {
                    pro = end;
                    isStart = false;
                    startTime = Time.time;

                    material.SetFloat("_Alpha", 0);
                }
                else
                {
                    alpha = (pro - start) / (end - start);

                    material.SetFloat("_Alpha", curve.Evaluate(alpha));
                    material.SetTextureOffset("_ControlTex", new Vector2(pro, 0));
                }
            }
            else
            {
                if ((Time.time - startTime) >= intervalTime)
                {
                    isStart = true;

                    pro = start;
                }
            }
        }

    }
}
