/*
 * Ballistic-missile weapon: a click shot fires through the warplane, adjusted when aiming, and a
 * count of 4 is split into two pairs 0.2 seconds apart. Update shows cooldown progress while the
 * weapon is resuming.
 */
using UnityEngine;

public class SO_GunshotDejectile : SO_Weapon {
    private float percentX;
    private float percentY;


	public override void nguiClickShotWeapon (float percentX, float percentY) {	//对弹道导弹武器的点击射击
		if(checkCanWeaponShoot()) {										//增加了技能时间控制
			if(controler.so_aim.isIn) {									//当处于瞄准状态时, 
				getShotPercent(ref percentX, ref percentY);				//获取追踪角度
			}
            // The parameters shadow these fields, so the (possibly adjusted) aim is saved for
            // shotAgain to reuse after the delay.
            this.percentX = percentX;
            this.percentY = percentY;
            if(weaponProperty.freCount == 4) {							//当武器技能是4次时，先射击2次，0.2秒后再射击2次
                // Invoke schedules the second pair by method name; each fire call increments
                // shotCount, so the pairs get different counts.
                Invoke("shotAgain", 0.2f);							   
				controler.warplane.shotBallisticMissile(percentX, percentY, this, 2, shotCount ++);
			}else {														//否则单次射击
				controler.warplane.shotBallisticMissile(percentX, percentY, this, weaponProperty.freCount, shotCount ++);
			}
			uiClickShotSetData();										//武器UI栏的武器被射击时对应显示信息设置
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_LINE_MISSILE_SHOT);						//射击音效添加
		}else if(isWeaponHaveNoClip()) {								//当当前武器没子弹时
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSION_NO_CLIP);							//无弹药音效播放
		}
	}
    public void shotAgain() {
        // Adds up to one unit of random spread on each axis, e.g. 0.5 becomes a value between -0.5
        // and 1.5.
        percentX += Random.Range(-1f, 1f);
        percentY += Random.Range(-1f, 1f);
        controler.warplane.shotBallisticMissile(percentX, percentY, this, 2, shotCount ++);
    }
    void Update () {
        if(isResume == true) {
            // Passes the total resume time and the time elapsed since resumeStartTime.
            countShow((float)weaponProperty.resumeAllTime, Time.time - resumeStartTime);			//冷却进度显示
        }
    }
}
