/*
 * Plays named shake clips on this object's Animation component, which must contain clips with
 * these exact names.
 */
using UnityEngine;

public class SO_CameraShake : MonoBehaviour
{
    public SO_CameraShake()
    {
    }

    public void bulletShotShake()
    {
        // When any clip is already playing, CrossFade blends into the new shake instead of
        // cutting. Otherwise Play starts it directly.
        if (base.animation.isPlaying)
        {
            base.animation.CrossFade("bulletShotShake");
        }
        else
        {
            base.animation.Play("bulletShotShake");
        }
    }

    /// <summary>
    /// Unlike the other shakes, this always uses Play, so it cuts off any shake in progress.
    /// </summary>
    public void diedShake()
    {
        base.animation.Play("dieShake");
    }

    public void missileShotShakeLeft()
    {
        if (base.animation.isPlaying)
        {
            base.animation.CrossFade("missileShotShakeLeft");
        }
        else
        {
            base.animation.Play("missileShotShakeLeft");
        }
    }

    public void missileShotShakeRight()
    {
        if (base.animation.isPlaying)
        {
            base.animation.CrossFade("missileShotShakeRight");
        }
        else
        {
            base.animation.Play("missileShotShakeRight");
        }
    }

    public void veryBigMissileExplosionShake()
    {
        if (base.animation.isPlaying)
        {
            base.animation.CrossFade("veryBigMissileExplosionShake");
        }
        else
        {
            base.animation.Play("veryBigMissileExplosionShake");
        }
    }
}
