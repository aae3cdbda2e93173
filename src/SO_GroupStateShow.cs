/*
 * Each frame labels group AIs near the camera with their fight state (attack, prepare or wait) and
 * places each label just above the group's viewport position.
 */
using UnityEngine;
using System.Collections.Generic;

public class SO_GroupStateShow : MonoBehaviour {	//火炬AI的信息绘制
	/// <summary>
	/// Paired by index with textList: Update reads textList[i] for every listAI entry, so textList
	/// needs at least as many entries.
	/// </summary>
	public List<Group_AI> listAI = new List<Group_AI>();	//火炬AI链表
	public List<GUIText> textList = new List<GUIText>();	//文本信息列表
    [UnityEngine.Serialization.FormerlySerializedAs("ct_camera")]
	public SO_Camera so_camera;												//模型文件中摄像机
	public GUIText text;														//重复引用

	public void addGrounp (Group_AI ai) {										//添加一个火炬AI
	}

	public void deleteGrounp (Group_AI ai) {									//删除一个火炬AI
	}
	private void Update () {												//每一帧绘制观察到的火炬AI的当前信息
		for(int i = 0; i < listAI.Count; i++) {									//遍历火炬链表
			// 720 world units is the same view distance SO_Health uses for health bars.
			if(Vector3.Distance(so_camera.myCamera.transform.position, listAI[i].coreAI.transform.position) <= 720) {		//当前链表节点火炬在视野内
				textList[i].gameObject.active = true;							//相关文本可激活
				// Attack is checked first, so a group in both states shows attack.
				if(listAI[i].myGroupFight.stateAI.attackStateAI.checkIsStart()) {
					textList[i].text = "attack!";								//绘制攻击状态
				}else if(listAI[i].myGroupFight.stateAI.prepareStateAI.checkIsStart()) {
					textList[i].text = "prepare!";								//绘制准备状态
				}else {
					textList[i].text = "wait!";									//绘制等待状态
				}
				Vector3 vt = so_camera.myCamera.WorldToViewportPoint(listAI[i].coreAI.transform.position);	//取火炬的位置
				// A negative z means the point is behind the camera, where the viewport x and y
				// would be mirrored.
				if(vt.z < 0) {									//当该火炬在摄像机后方时
					textList[i].gameObject.active = false;		//绘制的浮窗失活
				}else {
					// Offsets the label 0.1 viewport units above the group.
					textList[i].gameObject.transform.position = new Vector3(0, 0.1f, 0) + vt;	//浮窗显示位置设置
				}
				
			}else {
				textList[i].gameObject.active = false;			//不在视野内浮窗失活
			}
		}
	}
}
