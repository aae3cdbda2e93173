/*
 * Scrolls a material's texture and eases the scroll speed between three states. rotate,
 * startToMove and startStatic each take effect only when the wave is not already in that state.
 * Each one sets speed and alpha targets, records the current values as start values and restarts a
 * transition lasting allTime seconds. Update moves the texture offset while moving or rotating,
 * and it interpolates speed and alpha linearly.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShipWave : MonoBehaviour
{
    private float alpha = 0f;

    private float alphaStart = 0f;

    private float alphaTarget = 0f;

    /// <summary>
    /// Length in seconds of every speed and alpha transition.
    /// </summary>
    private float allTime = 3f;

    private bool isMove = false;

    private bool isRotate = false;

    private bool isStart = false;

    private bool isStatic;

    private Color mapColor;

    private Material material;

    /// <summary>
    /// Negative speeds move the offset downward. startToMove uses this value, and rotate uses
    /// middleSpeedTarget.
    /// </summary>
    public float maxSpeedTarget = -0.7f;

    public float middleSpeedTarget = -0.2f;

    private float speed = 0f;

    private float speedStart = 0f;

    private float speedTarget = 0f;

    private float startTime = 0f;

    public void rotate()
    {
        if (!this.isRotate)
        {
            this.isMove = false;
            this.isRotate = true;
            this.isStatic = false;
            this.speedTarget = this.middleSpeedTarget;
            this.alphaTarget = 0.8f;
            this.alphaStart = this.alpha;
            this.speedStart = this.speed;
            this.isStart = true;
            this.startTime = Time.time;
        }
    }

    /// <summary>
    /// Picks a tint for each map index, with alpha 0; any other index keeps the previous mapColor.
    /// It needs material, so it must run after Start or startStatic.
    /// </summary>
    public void setColor()
    {
        if (GunshipGameData.mapIndex == 1)
        {
            this.mapColor = new Color(199f / 255f, 202f / 255f, 101f / 255f, 0f);
        }
        if (GunshipGameData.mapIndex == 2)
        {
            this.mapColor = new Color(84f / 255f, 76f / 255f, 69f / 255f, 0f);
        }
        else if (GunshipGameData.mapIndex == 4)
        {
            this.mapColor = new Color(85f / 255f, 156 / 255f, 169f / 255f, 0f);
        }
        else if (GunshipGameData.mapIndex == 5)
        {
            this.mapColor = new Color(196f / 255f, 196f / 255f, 196f / 255f, 0f);
        }
        else if (GunshipGameData.mapIndex == 6)
        {
            this.mapColor = new Color(84 / 255f, 185 / 255f, 206f / 255f, 0f);
        }
        this.material.SetColor("_Color", this.mapColor);
    }

    /// <summary>
    /// Takes the renderer's material; startStatic does the same in case it is called first.
    /// </summary>
    private void Start()
    {
        if (this.material == null)
        {
            this.material = base.gameObject.renderer.material;
        }
    }

    public void startToMove()
    {
        if (!this.isMove)
        {
            this.isMove = true;
            this.isRotate = false;
            this.isStatic = false;
            this.speedTarget = this.maxSpeedTarget;
            this.alphaTarget = 1f;
            this.alphaStart = this.alpha;
            this.speedStart = this.speed;
            this.isStart = true;
            this.startTime = Time.time;
        }
    }

    /// <summary>
    /// Static state: slow target speed -0.05 and alpha 0.2. Update scrolls only while moving or
    /// rotating, so the texture stops at once while the speed still eases.
    /// </summary>
    public void startStatic()
    {
        if (!this.isStatic)
        {
            this.isMove = false;
            this.isRotate = false;
            this.isStatic = true;
            if (this.material == null)
            {
                this.material = base.gameObject.renderer.material;
            }
            this.speedTarget = -0.05f;
            this.alphaTarget = 0.2f;
            this.alphaStart = this.alpha;
            this.speedStart = this.speed;
            this.isStart = true;
            this.startTime = Time.time;
        }
    }

    private void Update()
    {
        if (this.isMove || this.isRotate)
        {
            this.material.mainTextureOffset += new Vector2(0f, Time.deltaTime * this.speed);
            // Moves the offset back by 10 once it reaches -10, which keeps the value bounded
            // during long scrolling.
            if (this.material.mainTextureOffset.y <= -10f)
            {
                this.material.mainTextureOffset += new Vector2(0f, 10f);
            }
        }
        if (this.isStart)
        {
            if (Time.time - this.startTime <= this.allTime)
            {
                // Linear blend: speedStart 0, target -0.7 and 1.5 of 3 seconds give progress 0.5
                // and speed -0.35.
                float progress = (Time.time - this.startTime) / this.allTime;
                this.speed = (this.speedTarget - this.speedStart) * progress + this.speedStart;
                this.alpha = (this.alphaTarget - this.alphaStart) * progress + this.alphaStart;
                this.material.SetColor("_Color", new Color(this.mapColor.r, this.mapColor.g, this.mapColor.b, 0.8f));
            }
            else
            {
                // After allTime, snaps to the targets and ends the transition.
                this.isStart = false;
                this.alpha = this.alphaTarget;
                this.material.SetColor("_Color", new Color(this.mapColor.r, this.mapColor.g, this.mapColor.b, 0.8f));
                this.speed = this.speedTarget;
            }
        }
    }
}
