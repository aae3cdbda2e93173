/*
 * Each frame switches health bars on or off for hostile AIs according to whether they lie within
 * the tracking-missile bounds and 720 units of the camera, and supplies copies of the template bar
 * textures.
 */
using UnityEngine;

public class SO_Health : MonoBehaviour {
	public SO_Controler controler;												//模型文件类
	public GUITexture allHealthBackground;										//贴图
	public GUITexture nowEnemyHealth;
	public GUITexture nowFriendHealth;

	public void checkIsInView() {												//当出现敌方人员时，判断它是否在视野内
		Vector3 dist = Vector3.zero;
		for(int i = 0; i < controler.hostileAI.baseAIList.Count; i ++) {		//遍历敌方每一个对象
			// AIs whose type cannot show health, that are inactive or that are dead are skipped,
			// so their visibility is left as it was.
			if(AI_Style.checkCanShowHealth(controler.hostileAI.baseAIList[i].type) 
				&& controler.hostileAI.baseAIList[i].gameObject.active
				&& !controler.hostileAI.baseAIList[i].isDied) {																//判断该对象是否可显示血条、已激活且未死亡
				bool checkIsIn = controler.warplane.isInTrackMissileShotBounds(controler.hostileAI.baseAIList[i].cameraView);
				if(checkIsIn) {														//如果该敌人在轨迹导弹的合法视野内，就继续深度判定是否在视野内
					dist =  controler.hostileAI.baseAIList[i].transform.position - controler.so_camera.transform.position;
					// Compares squared distance against 720 squared to avoid a square root, e.g.
					// an enemy 800 units away is treated as out of view.
					if(dist.x * dist.x + dist.y * dist.y + dist.z * dist.z >= 720 * 720) {	//720为视野距离
						checkIsIn = false;
					}
				}
				if(checkIsIn) {
					controler.hostileAI.baseAIList[i].startSee();					//如果在视野内, 他在的节点就会激活出现，身上血条节点以及血条栏就会激活
				}else {
					controler.hostileAI.baseAIList[i].endSee();						//如果在视野外， 他在的节点失活，身上血条节点以及血条栏就会失活
				}
			}			
		}
	}

	public GUITexture cloneAllHealthBackground() {								//克隆血条
		// Each call returns a new copy of the template; the template itself is never shown by this
		// class.
		return Instantiate(allHealthBackground) as GUITexture;
	}
	public GUITexture cloneEnemyNowHealth() {										//克隆敌方当前血条
		return Instantiate (nowEnemyHealth) as GUITexture;
	}
	public GUITexture cloneFriendNowHealth() {									//克隆友方当前血条
		return Instantiate (nowFriendHealth) as GUITexture;
	}
	private void Update () {
		checkIsInView();
	}
}
