/*
 * Sets the local Z rotation to a random 0–90 degree angle on enable and on every frame, keeping X
 * and Y.
 */
using UnityEngine;

public class SO_AngleTransform : MonoBehaviour
{

    void OnEnable()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, UnityEngine.Random.Range(0f, 90f));
    }

    void Update()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, UnityEngine.Random.Range(0f, 90f));
    }
}
