/*
 * Makes an object flicker in size. Start stores the current scale, and OnEnable and every Update
 * set the scale to that value minus one random amount in [-randomData, randomData] on all three
 * axes. On the first enable, OnEnable runs before Start, so the serialized scaleVec is used then.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class ScaleExchange : MonoBehaviour
{
    public float randomData = 0.1f;

    [FormerlySerializedAs("scaleRandom")]
    public float scaleRandomValue;

    [FormerlySerializedAs("scale")]
    public Vector3 scaleVec;

    private void OnEnable()
    {
        this.scaleRandomValue = UnityEngine.Random.Range(-this.randomData, this.randomData);
        base.transform.localScale = this.scaleVec - new Vector3(this.scaleRandomValue, this.scaleRandomValue, this.scaleRandomValue);
    }

    private void Start()
    {
        this.scaleVec = base.transform.localScale;
    }

    private void Update()
    {
        this.scaleRandomValue = UnityEngine.Random.Range(-this.randomData, this.randomData);
        base.transform.localScale = this.scaleVec - new Vector3(this.scaleRandomValue, this.scaleRandomValue, this.scaleRandomValue);
    }
}
