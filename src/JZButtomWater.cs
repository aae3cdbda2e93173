/*
 * Jitters the object every frame by setting each local rotation axis to a random angle between 355
 * and 360 degrees.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class JZButtomWater : MonoBehaviour
{
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // This sets the angles outright rather than adding to them, so the tilt never drifts
        // beyond 5 degrees.
        base.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range((float) 355f, (float) 360f), UnityEngine.Random.Range((float) 355f, (float) 360f), UnityEngine.Random.Range((float) 355f, (float) 360f));
    }
}
