/*
 * Fires the bullet weapon. Each tap fires through the warplane, using aim offsets only while the
 * aim is inside. The first shot of a burst starts the smoke and the looping shot sound, and
 * stopShootWeapon ends them. isStartShot makes sure these effects start once and stop once per
 * burst.
 */
using UnityEngine;

/**
 * 用于处理子弹射击
 * 
 * */
public class SO_Pill : SO_Weapon {	
	private bool isStartShot;
	private float percentX;
	private float percentY;
	
	public override void nguiClickShotWeapon(float percentX,float percentY){
		if(checkCanWeaponShoot())
		{
			if (controler.so_aim.isIn){
				getShotPercent(ref percentX, ref percentY);
			}else{
				// Outside the aim area, shots use zero offsets.
				percentX=percentY=0;
			}
			
			this.percentX=percentX;
			this.percentY=percentY;
			controler.warplane.shootBullet(percentX,percentY,this,weaponProperty.freCount);
			uiClickShotSetData();
			if(!isStartShot){
				isStartShot = true;
				SO_Pool.instance.shotBulletSmokeEffect(weaponProperty.freCount,WarplaneMine.instance.bulletShotArray[1].transform,WarplaneMine.instance.bulletShotArray[2].transform,WarplaneMine.instance.bulletShotArray[4].transform);
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_BULLET_SHOT);
			}
		}
		else if(isWeaponHaveNoClip()){
		  stopShootWeapon();
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_BULLET_NO_CLIP);
		}
		else {
			WarplaneMine.instance.bulletEndShine();
		}


	}

	public override void stopShootWeapon(){
		WarplaneMine.instance.bulletEndShine();
		controler.warplane.stopShootBullet();
		if(isStartShot){
			SO_Audio.instance.stop(SO_Audio.AUDIO_TYPE.GAMING_BULLET_SHOT);
			isStartShot = false;
			SO_Pool.instance.endPlayBulletSmokeEffect();
		}
	}		

	void Update () {
		// While the weapon recovers, progress shows elapsed time against resumeAllTime.
		if(isResume){
			countShow(weaponProperty.resumeAllTime,Time.time - resumeStartTime);
		}
	}
}
