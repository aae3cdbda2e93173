/*
 * Samples an AnimationCurve into 120 evenly spaced values, so lookups read an array instead of
 * evaluating the curve; initCurve must run before getCurveData.
 */
using UnityEngine;
public class SO_CurveParse : MonoBehaviour {

    public  const int KEY_COUNT = 120;
    public AnimationCurve curve;
    public float[] curveData = new float[KEY_COUNT];
    
    public void initCurve(AnimationCurve curve)
    {
        this.curve = curve;
        for (int i = 0; i < KEY_COUNT; i++)
        {
            curveData[i] = curve.Evaluate(((float)i) / KEY_COUNT);
        }
    }

    public float getCurveData(float key)
    {
        // The index is truncated: key 0.5 gives index 60. Keys of 119/120 or more return the last
        // sample, and negative keys return the first. The curve's value at 1 is never sampled.
        int k = (int)(KEY_COUNT * key);
        if (k >= KEY_COUNT - 1)
        {
            k = KEY_COUNT - 1;
        }
        if (k <= 0)
        {
            k = 0;
        }
        return curveData[k];
    }
}
