/*
 * Rocket weapon fired by a click at screen percentages, with an optional second rocket after a
 * short delay and an ammo countdown display while it reloads.
 */
using UnityEngine;
using System;

public class SO_Rocket : SO_Weapon {
	private float percentX;
	private float percentY;
	
	public override void nguiClickShotWeapon(float percentX, float percentY){
		if (checkCanWeaponShoot ()) {
			if (controler.so_aim.isIn) {
				// While aiming, the click position is replaced through getShotPercent.
				getShotPercent(ref percentX, ref percentY);
			}
			// Stored so that the delayed shotAgain fires at this same aim point.
			this.percentX = percentX;
			this.percentY = percentY;
			// A freCount of 4 fires as two shots of 2: one now and one 0.2 seconds later.
			if (weaponProperty.freCount == 4) {
				Invoke("shotAgain",0.2f);
				controler.warplane.shootRocket (percentX, percentY, this,2,shotCount++,0);
			} else {
				controler.warplane.shootRocket (percentX, percentY, this,weaponProperty.freCount,shotCount++,0);
			}
			
			uiClickShotSetData ();
			SO_Audio.instance.play (SO_Audio.AUDIO_TYPE.GAMING_ROCKET_SHOT);
		} else {
			if(isWeaponHaveNoClip()){
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSION_NO_CLIP);
			}
		}
	}
	
	public void shotAgain(){
        // The 1f makes this the float overload, so each coordinate shifts by a value from -1 to 1.
        percentX += UnityEngine.Random.Range(-1, 1f);
        percentY += UnityEngine.Random.Range(-1, 1f);
		controler.warplane.shootRocket (percentX, percentY, this,2,shotCount++,1);
	}
	
	void Update () {
		if(isResume){
			countShow(weaponProperty.resumeAllTime,Time.time - resumeStartTime);
		}
	}
}
