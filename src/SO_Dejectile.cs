/*
 * A rocket weapon that, on each accepted fire input, launches missiles through WarplaneMine,
 * updates the UI and plays the launch sound. It starts the launch smoke once per firing run, and
 * stopShootWeapon ends that smoke. When the weapon is out of ammunition, it stops firing and plays
 * the empty-clip sound instead.
 */
using UnityEngine;
/// <summary>
/// 火箭弹
/// </summary>

public class SO_Dejectile : SO_Weapon {
	bool isStartToShot = false;
	public override  void nguiClickShotWeapon (float percentX, float percentY)
	{
        if (checkCanWeaponShoot())
        {
            // While the aim assist reports a target inside, getShotPercent replaces the screen
            // percentages before the missiles are fired.
            if (controler.so_aim.isIn)
            {
				getShotPercent(ref percentX ,ref  percentY);
            }
            // The missile is launched with the current shotCount, and the count increases by one
            // afterward.
            controler.warplane.shootMissile(percentX, percentY, this,weaponProperty.freCount,shotCount++);
            uiClickShotSetData();
            if (!isStartToShot)
            {
                isStartToShot = true;
                Transform[] tran = new Transform[weaponProperty.freCount];
                // A single launcher uses slot 4 of missileShotArray; otherwise slots 1 and 2 fill
                // the first two entries, and any further entries stay null.
                if (tran.Length == 1)
                {
                    tran[0] = WarplaneMine.instance.missileShotArray[4].transform;
                }
                else
                {
                    tran[0] = WarplaneMine.instance.missileShotArray[1].transform;
                    tran[1] = WarplaneMine.instance.missileShotArray[2].transform;
                }
                SO_Pool.instance.shotMissileSmokeEffect(tran);
            }
            SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSILE_SHOT);
        }
        else if (isWeaponHaveNoClip())
        {
            stopShootWeapon();
            SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSION_NO_CLIP);
        }
	}


    public override  void stopShootWeapon()
    {
        if (isStartToShot)
        {
            isStartToShot = false;
            SO_Pool.instance.endPlayMissileSmokeEffect();
        }
    }

	// Update is called once per frame
	void Update () {
		// While a reload is running, the display is given the total resume time and the time
		// elapsed since it began.
		if(isResume){
            countShow(weaponProperty.resumeAllTime, Time.time - resumeStartTime);
		}
	}
	

}
