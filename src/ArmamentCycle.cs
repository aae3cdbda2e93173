/*
 * Deactivates its GameObject lifeTime seconds after each enable, so re-enabling it restarts the
 * countdown.
 */
using UnityEngine;

public class ArmamentCycle : MonoBehaviour
{
    private bool isStart;
    private float startTime;
    public float lifeTime = 0.25f;
    void OnEnable()
    {
        isStart = true;
        startTime = Time.time;
    }

    private void Update()
    {
        if (isStart && Time.time - startTime >= lifeTime)
        {
            isStart = false;
            gameObject.active = false;
        }
    }
}
