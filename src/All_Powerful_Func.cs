/*
 * Gathers static helpers the game calls from elsewhere: granting rewards and checking balances
 * against DocFileData, level and map lookups from GunshipGameData, raycasts against the physics
 * scene, sprite-name tables, splitting text assets under Resources into lines or rows, and NGUI
 * anchor adjustments on child transforms. The class itself holds no state the methods use. Results
 * come from the arguments, the shared static data classes or the scene at call time. The parse
 * methods expect vectors and quaternions in a parenthesised, separator-split form.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class All_Powerful_Func : MonoBehaviour {
	//所有需要随机的情况
	public static int a;

	//奖励处理
	public static int prize(GlobalDefineData.Prize_TYPE type,int count){
		// Returns 1 after storing count for coin, diamond, enemy, health and weapon prizes, and
		// returns 0 for PIECE without storing anything. A type matching none of the branches also
		// stores nothing but still returns 1.
		if(type==GlobalDefineData.Prize_TYPE.COIN){
			DocFileData.saveCoin(count);
		}else if(type==GlobalDefineData.Prize_TYPE.DIAMOND){
			DocFileData.saveDiamond(count);
		}else if(type==GlobalDefineData.Prize_TYPE.ENEMY){
			DocFileData.saveEnemy(count,true);
		}else if(type==GlobalDefineData.Prize_TYPE.RESUME_HEALTH){
			DocFileData.saveResumeHealth(count);
		}else if(type==GlobalDefineData.Prize_TYPE.RESUME_WEAPON){
			DocFileData.saveResumeWeapon(count);
		}else if(type==GlobalDefineData.Prize_TYPE.PIECE){
			return 0;
		}
		return 1;
	}
	
	/// <summary>
	/// 检测是否够钱买商品
	/// </summary>
	/// <param name="buyType">商品类型</param>
	/// <param name="buyCount">商品价钱</param>
	/// <returns>购买成功返回true</returns>
	public static bool checkCanGet(GlobalDefineData.Prize_TYPE buyType,int buyCount){
		// Only COIN is checked against the coin balance. Every other type, not just DIAMOND, is
		// compared with the diamond balance; for example, ENEMY with buyCount 5 passes when
		// diamondCount is 5 or more.
		if(buyType==GlobalDefineData.Prize_TYPE.COIN){
			return DocFileData.coinCount>=buyCount;
		}else{
			return DocFileData.diamondCount>=buyCount;
		}
	}
	
	/// <summary>
	/// 检测当前地图是否有水
	/// </summary>
	/// <returns>true是雪山地图</returns>
	public static bool checkHaveNoWater(){
		// True only when the current map index is exactly 3.
		return GunshipGameData.mapIndex==3;
	}
	
	public static bool checkIsCanRenovateServerTime(){
		// When the platform time is at least 1 ahead of the stored one, the stored value is
		// advanced and persisted before returning true. A second call with the same platform time
		// therefore returns false.
		if(PlatformCenter.serverTime-DocFileData.serverTime>=1){
			DocFileData.serverTime=PlatformCenter.serverTime;
			DocFileData.saveServerTime();
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// 检查是否可删除机组
	/// </summary>
	/// <returns><c>true</c>, 没有特殊关卡可删除机组<c>false</c>本关卡是特殊关卡.</returns>
	public static bool checkPersonCanDelete(){
		// Level 2 always allows deletion. Other levels below 8, and levels 16, 18, 25, 29, 38 and
		// 42, refuse it; everything else, such as 20 or 100, allows it.
		if(GunshipGameData.level!=2){
			if(GunshipGameData.level<8){
				return false;
			}else if(GunshipGameData.level==16){
				return false;
			}else if(GunshipGameData.level==18){
				return false;
			}else if(GunshipGameData.level==25){
				return false;
			}else if(GunshipGameData.level==29){
				return false;
			}else if(GunshipGameData.level==38){
				return false;
			}else if(GunshipGameData.level==42){
				return false;
			}
		}
		return true;
	}
	
	public static bool checkRandomRight(float random){
		// Unity's float Range includes both ends, so a random of 1 always passes. A value of 0
		// passes only on an exact 0 roll, and negative values never pass.
		return UnityEngine.Random.Range(0, 1f)<=random;
	}
	
	/// <summary>
	/// 检测线段是否与碰撞体相交
	/// </summary>
	/// <param name="start">起始点.</param>
	/// <param name="vel">方向向量.</param>
	/// <param name="end">被修改的变量.如果相交=相交点,没相交=线段终点.</param>
	/// <param name="length">线段长度.</param>
	/// <param name="layerCollider">需要检测的碰撞体的层.</param>
	/// <returns>是否相交.</returns>
	public static bool checkRay(Vector3 start,Vector3 vel,ref Vector3 end,float length,int layerCollider){
		RaycastHit hit;
		// layerCollider is a bit mask of layers, not a single layer index.
		if(Physics.Raycast(start,vel, out hit, length,layerCollider)){
			end=hit.point;
			return true;
		}else{
			// On a miss, end becomes start plus vel times length, which is length units away only
			// when vel has unit length.
			end=vel*length+start;
		}
		return false;
	}
	
	/// <summary>
	/// 检测线段是否与碰撞体相交,可获取交点,法线,碰撞体名称
	/// </summary>
	/// <returns><c>true</c>, 有交点<c>false</c>无交点.</returns>
	/// <param name="start">起始点.</param>
	/// <param name="vel">方向向量.</param>
	/// <param name="end">被修改的变量.交点</param>
	/// <param name="normal">被修改的变量.法线</param>
	/// <param name="length">线段长度.</param>
	/// <param name="layerCollider">需要碰撞体的层.</param>
	public static bool checkRay(Vector3 start,Vector3 vel,ref Vector3 end,ref Vector3 normal,float length,int layerCollider){
		RaycastHit hit;
		if(!Physics.Raycast(start,vel, out hit, length,layerCollider)){
			return false;
		}
		// Only the first hit along the ray is examined. A collider whose name contains "water" or
		// "river" (case-sensitive) hides anything behind it, so the call reports no hit and leaves
		// end and normal unchanged.
		if(hit.collider.name.Contains("water")||hit.collider.name.Contains("river")){
			return false;
		}
		end=hit.point;
		normal=hit.normal;
		return true;
	}
	
	/// <summary>
	/// 获取成就背景名字
	/// </summary>
	/// <param name="index">0为成就,1为每日任务</param>
	/// <returns></returns>
	public static string getAccomBackgroundName(int index){
		// Index 1 maps to "background0" and every other value to "background1".
		if(index==1){
			return "background0";
		}else{
			return "background1";
		}
	}
	
	/// <summary>
	/// 获取成就图片名字
	/// </summary>
	/// <param name="index">成就类型,最大15</param>
	/// <returns></returns>
	public static string getAccomSignName(int index){
		// Several indexes share a sprite; for example, 3 and 12 both give "chengjiu10". Any value
		// outside 0 to 15 returns an empty string.
		if(index==0){
			return "chengjiu8";
		}else if(index==1){
			return "chengjiu1";
		}else if(index==2){
			return "chengjiu2";
		}else if(index==3){
			return "chengjiu10";
		}else if(index==4){
			return "chengjiu5";
		}else if(index==5){
			return "chengjiu3";
		}else if(index==6){
			return "chengjiu0";
		}else if(index==7||index==8){
			return "chengjiu9";
		}else if(index==9||index==10){
			return "chengjiu4";
		}else if(index==11){
			return "chengjiu6";
		}else if(index==12){
			return "chengjiu10";
		}else if(index==13){
			return "chengjiu12";
		}else if(index==14||index==15){
			return "chengjiu7";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// 详见GlobalDefineData.PRIZE_TYPE
	/// </summary>
	/// <param name="index">每日任务奖励类型</param>
	/// <returns></returns>
	public static GlobalDefineData.Prize_TYPE getPrizeType(int index){
		// Index 0, negatives and anything above 5 all fall through to PIECE.
		if(index==1){
			return GlobalDefineData.Prize_TYPE.COIN;
		}else if(index==2){
			return GlobalDefineData.Prize_TYPE.DIAMOND;
		}else if(index==3){
			return GlobalDefineData.Prize_TYPE.ENEMY;
		}else if(index==4){
			return GlobalDefineData.Prize_TYPE.RESUME_HEALTH;
		}else if(index==5){
			return GlobalDefineData.Prize_TYPE.RESUME_WEAPON;
		}else{
			return GlobalDefineData.Prize_TYPE.PIECE;
		}
	}
	
	/// <summary>
	/// 获取int的某一位
	/// </summary>
	/// <returns>The bit index.</returns>
	/// <param name="num">Number.</param>
	/// <param name="bitIndex">位的索引,从0开始</param>
	public static int getBitIndex(int num,int bitIndex){
		// Tests a single bit: num 6 is binary 110, so bitIndex 1 gives 6&2=2 and returns 1, while
		// bitIndex 0 gives 0.
		return (num&(1<<bitIndex))==0?0:1;
	}
	
	/// <summary>
	/// 获取每日任务背景名字
	/// </summary>
	/// <param name="index">0为成就,1为每日任务</param>
	/// <returns></returns>
	public static string getDailyTaskBackName(int index){
		if(index==1){
			return "background0";
		}else{
			return "background1";
		}
	}
	
	/// <summary>
	/// 获取每日任务图片名字
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static string getDailyTaskSignName(int index){
		// Indexes 4 and 5 share "chengjiu1", and anything outside 0 to 6 yields an empty string.
		if(index==0){
			return "chengjiu12";
		}else if(index==1){
			return "chengjiu8";
		}else if(index==2){
			return "chengjiu9";
		}else if(index==3){
			return "chengjiu0";
		}else if(index==4||index==5){
			return "chengjiu1";
		}else if(index==6){
			return "chengjiu11";
		}else{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// 获取两点距离平方
	/// </summary>
	/// <param name="a">一点.</param>
	/// <param name="b">二点.</param>
	public static float getDistance(Vector2 a,Vector2 b){
		// Returns the squared distance with no square root, so compare it against a squared
		// threshold; for example, points (0,0) and (3,4) give 25, not 5.
		return (a.x-b.x)*(a.x-b.x)+(a.y-b.y)*(a.y-b.y);
	}
	
	/// <summary>
	/// 获取两点距离平方
	/// </summary>
	/// <param name="a">一点.</param>
	/// <param name="b">二点.</param>
	public static float getDistance(Vector3 a,Vector3 b){
		return (a.x-b.x)*(a.x-b.x)+(a.y-b.y)*(a.y-b.y)+(a.z-b.z)*(a.z-b.z);
	}
	
	/// <summary>
	///  读取文件内容
	/// </summary>
	/// <returns>返回每行数据组成的字符数组</returns>
	/// <param name="path">Path,此参数为Assets/Resources以后的路径,没有后缀名</param>
	public static string[] getLineStr(string path){
		// Resources.Load yields null for a missing path, which makes the ToString call throw. A
		// separator at the end of the file leaves a final empty element in the array.
		TextAsset cfg=Resources.Load(path) as TextAsset;
		return cfg.ToString().Split(GlobalDefineData.NEW_LINE_SPERTATE_CHAR);
	}

	/// <summary>
	///  读取文件内容
	/// </summary>
	/// <returns>返回某一行数据的字符串</returns>
	/// <param name="path">Path,此参数为Assets/Resources以后的路径,没有后缀名</param>
	public static string getLineStr(string path,int index){
		TextAsset cfg=Resources.Load(path) as TextAsset;
		// Reloads and splits the whole file on every call, and throws when index is past the last
		// line.
		return cfg.ToString().Split(GlobalDefineData.NEW_LINE_SPERTATE_CHAR)[index];
	}
	
	public static DateTime getNowTime(){
		return System.DateTime.Now;
	}
	
	/// <summary>
	/// 获取射线点的法线
	/// </summary>
	/// <param name="start">Start.</param>
	public static Vector3 getRayNormal(Vector3 start){
		RaycastHit hit;
		// Casts 100 units straight down against layer mask 1, which is Unity's Default layer only,
		// and returns Vector3.zero when nothing is hit.
		if(Physics.Raycast(start,Vector3.down, out hit, 100,1)){
			return hit.normal;
		}
		return Vector3.zero;
	}
	
	public static void getRayNormal(Vector3 start,ref Vector3 normal,ref string name){
		RaycastHit hit;
		// On a miss, normal and name keep whatever values the caller passed in.
		if(Physics.Raycast(start,Vector3.down, out hit, 100,1)){
			normal=hit.normal;
			name=hit.collider.name;
		}
	}
	
	public static string getPrzieSpriteName(GlobalDefineData.Prize_TYPE type){
		// PIECE and any other unlisted type get an empty sprite name.
		if(type==GlobalDefineData.Prize_TYPE.COIN){
			return "jinbi";
		}else if(type==GlobalDefineData.Prize_TYPE.DIAMOND){
			return "zuanshi";
		}else if(type==GlobalDefineData.Prize_TYPE.ENEMY){
			return "jinbi1";
		}else if(type==GlobalDefineData.Prize_TYPE.RESUME_HEALTH){
			return "yaoxiang";
		}else if(type==GlobalDefineData.Prize_TYPE.RESUME_WEAPON){
			return "danyao xia";
		}else{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// 根据关卡获取地图索引
	/// </summary>
	/// <returns>The map index by level.</returns>
	/// <param name="level">Level.</param>
	public static int getMapIndexByLevel(int level){
		// Level 4 has no branch of its own, so it falls through to map 2, as does any level
		// outside 1 to 42 and 101 to 124, such as 0 or 50. Level 110 lands in the 109 to 116 range
		// and gives 5.
		if(level==1){
			return 5;
		}else if(level==2){
			return 1;
		
		}else if(level==3){
			return 1;
		
		}else if(level==5){
			return 6;
		
		}else if(level==6){
			return 5;
		
		}else if(level==7){
			return 4;
		
		}else if(level==8){
			return 3;
		
		}else if(level==9){
			return 2;
		
		}else if(level==10){
			return 4;
		
		}else if(level==11){
			return 3;
		
		}else if(level==12){
			return 6;
		
		}else if(level==13){
			return 1;
		
		}else if(level==14){
			return 1;
		
		}else if(level==15){
			return 5;
		
		}else if(level==16){
			return 6;
		
		}else if(level==17){
			return 5;
		
		}else if(level==18){
			return 6;
		
		}else if(level==19){
			return 2;
		
		}else if(level==20){
			return 5;
		
		}else if(level==21){
			return 6;
		
		}else if(level==22){
			return 3;
		
		}else if(level==23){
			return 5;
		
		}else if(level==24){
			return 2;
		
		}else if(level==25){
			return 3;
		
		}else if(level==26){
			return 3;
		
		}else if(level==27){
			return 6;
		
		}else if(level==28){
			return 1;
		
		}else if(level==29){
			return 5;
		
		}else if(level==30){
			return 5;
		
		}else if(level==31){
			return 2;
		
		}else if(level==32){
			return 2;
		
		}else if(level==33){
			return 3;
		
		}else if(level==34){
			return 1;
		
		}else if(level==35){
			return 6;
		
		}else if(level==36){
			return 2;
		
		}else if(level==37){
			return 6;
		
		}else if(level==38){
			return 4;
		
		}else if(level==39){
			return 4;
		
		}else if(level==40){
			return 3;
		
		}else if(level==41){
			return 5;
		
		}else if(level==42){
			return 6;
		
		}else if(level>=101&&level<=108){
			return 3;
		
		}else if(level>=109&&level<=116){
			return 5;
		
		}else if(level>=117&&level<=124){
			return 6;
		}
		return 2;
		
	}
	
	/// <summary>
	/// 将一个物体放到另一个前
	/// </summary>
	/// <param name="parent">Parent.父物体</param>
	/// <param name="obj">子物体</param>
	public static void setUILoadCommon(Transform parent,GameObject obj){
		// Sets the parent first so the zero position and unit scale that follow are relative to
		// it.
		obj.transform.parent=parent;
		obj.transform.localPosition=Vector3.zero;
		obj.transform.localScale=new Vector3(1,1,1);
		obj.SetActive(true);
	}
	
	public static void setUILoadUnit(GameObject baseUnit,Transform parent,ref GameObject unit){
		// Clones baseUnit and hands the clone back through unit. Unlike setUILoadCommon it does
		// not call SetActive, so the clone keeps the prototype's active state.
		unit=UnityEngine.GameObject.Instantiate(baseUnit) as GameObject;
		unit.transform.parent=parent;
		unit.transform.localPosition=Vector3.zero;
		unit.transform.localScale=new Vector3(1,1,1);
	}
	
	public static void readCvs(List<List<string>>type,string path){
		Debug.Log("关卡信息Path="+path);
		TextAsset cfg=Resources.Load(path) as TextAsset;
		
		// Rows are appended to the caller's list without clearing it, so calling twice with the
		// same list doubles its contents. Each line becomes one inner list, including any empty
		// trailing line.
		string[] temp=cfg.ToString().Split(GlobalDefineData.NEW_LINE_SPERTATE_CHAR);
		for(int i=0;i<temp.Length;i++){
			List<string>tt=new List<string>();
			string[] enemyTemp=temp[i].Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
			for(int j=0;j<enemyTemp.Length;j++){
				tt.Add(enemyTemp[j]);
			}
			type.Add(tt);
		}
	}
	
	public static float parseStrToFloat(string str){
		// float.Parse uses the current culture and throws on text it cannot read, so one bad cell
		// stops the load.
		return float.Parse(str);
	}
	
	public static int parseStrToInt(string str){
		return int.Parse(str);
	}
	/// <summary>
	/// 字符串转四元数
	/// </summary>
	/// <returns>一个四元数</returns>
	/// <param name="str">"(0,0,0,1)"</param>
	public static Quaternion parseStrToQua(string str){
		// Drops the first and last characters, so "(0,0,0,1)" becomes "0,0,0,1" before splitting.
		// The parts are passed in x, y, z, w order as written.
		string[] temp=str.Substring(1,str.Length-2).Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
		return new Quaternion(parseStrToFloat(temp[0]),parseStrToFloat(temp[1]),parseStrToFloat(temp[2]),parseStrToFloat(temp[3]));
	}
	/// <summary>
	/// 字符串转Vector3
	/// </summary>
	/// <returns>一个Vector3</returns>
	/// <param name="str">"(0,0,0)"</param>
	public static Vector3 parseStrToVector3(string str){
		string[] temp=str.Substring(1,str.Length-2).Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
		return new Vector3(parseStrToFloat(temp[0]),parseStrToFloat(temp[1]),parseStrToFloat(temp[2]));
	}
	/// <summary>
	/// 打印list
	/// </summary>
	/// <param name="list">List.</param>
	public static void printList(List<int> list){
		for(int i=0;i<list.Count;i++){
			print(list[i]+string.Empty);
		}
	}
	/// <summary>
	/// 打印list
	/// </summary>
	/// <param name="list">List.</param>
	public static void printList(List<string> list){
		for(int i=0;i<list.Count;i++){
			print(list[i]);
		}
	}
	/// <summary>
	/// 重定位父物体为tween的父物体
	/// </summary>
	public static void restParentPostionToAnchor(Transform parent){
		Vector2 temp=parent.transform.localPosition;
		UIAnchor h=null;
		// GetComponentsInChildren includes the parent itself and skips inactive children, so
		// anchors on inactive objects are left alone.
		Transform[] items=parent.GetComponentsInChildren<Transform>();
		for(int i=0;i<items.Length;i++){
			h=null;
			h=items[i].GetComponent<UIAnchor>();
			if(h!=null){
				// Overwrites only the x offset with the parent x plus the anchor's own local x,
				// divided by 800; y keeps its previous value.
				h.relativeOffset.x=(temp.x+h.transform.localPosition.x)/800f;
			}
		}
	}
	
	public static Vector2 rotateAngle(Vector2 vec,float cosAngle,float sinAngle){
		// Rotates by the angle whose cosine and sine are given: vec (1,0) with cos 0 and sin 1
		// gives (0,1).
		return new Vector2(vec.x*cosAngle-vec.y*sinAngle,
			vec.x*sinAngle+vec.y*cosAngle);
	}
	/// <summary>
	/// 获取某位置下方地形的高度
	/// </summary>
	/// <param name="position">一个位置.</param>
	public static float setGroundPosition(Vector3 position){
		RaycastHit hit;
		// Starts 1000 units above the position and casts 1500 down on all layers, so ground up to
		// 500 below the position is found.
		if(Physics.Raycast(position+new Vector3(0,1000,0),Vector3.down, out hit, 1500)){
			// Only a first hit whose name contains "dixing", in any letter case, counts. Any other
			// object first in line makes the method return -256.
			if(hit.transform.name.ToLower().Contains("dixing")){
				return hit.point.y;
			}
		}
		return -256f;
	}
	
	/// <summary>
	/// 设置层
	/// </summary>
	/// <param name="obj">一个物体.</param>
	/// <param name="layer">层的名字.</param>
	public static void setLayer(GameObject obj,string layer){
		// Only the root's layer is compared, so if the root already has that layer its children
		// are not updated even when they differ.
		if(obj.gameObject.layer!=LayerMask.NameToLayer(layer)){
			Transform[] items=obj.GetComponentsInChildren<Transform>();
			for(int i=0;i<items.Length;i++){
				items[i].gameObject.layer=LayerMask.NameToLayer(layer);
			}
		}
	}
	
	/// <summary>
	/// 附属物体重新设置锚点
	/// </summary>
	public static void setParentPostionToAnchor(Transform parent){
		Vector2 temp=parent.transform.localPosition;
		UIAnchor h=null;
		Transform[] items=parent.GetComponentsInChildren<Transform>();
		for(int i=0;i<items.Length;i++){
			h=null;
			h=items[i].GetComponent<UIAnchor>();
			if(h!=null){
				// Adds rather than assigns, so each call shifts every anchor again by the parent
				// position divided per axis by ngui_scale_vec.
				h.relativeOffset+=new Vector2(temp.x/GunshipGameData.ngui_scale_vec.x,temp.y/GunshipGameData.ngui_scale_vec.y);
			}
		}
	}
	
	/// <summary>
	/// 设置物体及子物体的静态状态
	/// </summary>
	/// <param name="obj">一个物体.</param>
	/// <param name="isStatic">true是静态.</param>
	public static void setStaticState(GameObject obj,bool isStatic){
		Transform[] items=obj.GetComponentsInChildren<Transform>();
		for(int i=0;i<items.Length;i++){
			// Includes the root object, while inactive children are skipped by
			// GetComponentsInChildren.
			items[i].gameObject.isStatic=isStatic;
		}
	}
	
	/// <summary>
	/// 获取某位置下方地面的高度,没有地面时返回原高度
	/// </summary>
	/// <param name="position">一个位置.</param>
	public static float setPositionY(Vector3 position){
		RaycastHit hit;
		// Casts from 500 above over 1000 units on layer mask 1, covering ground up to 500 below.
		// On a miss the original y comes back unchanged.
		if(Physics.Raycast(position+new Vector3(0,500,0),Vector3.down, out hit, 1000,1)){
			return hit.point.y;
		}
		return position.y;
	}
	
	public static string getWeaponTypeStr(Armament.TYPE type){
		// Unlisted weapon types return an empty string.
		if(type==Armament.TYPE.bullet){
			return "Machine gun";
		}
		else if(type==Armament.TYPE.missile){
			return "Explosive bombs";
		}
		else if(type==Armament.TYPE.ballisticMissile){
			return "Armor Piercing shell";
		}
		else if(type==Armament.TYPE.targetMissile){
			return "Tracking missile";
		}
		else if(type==Armament.TYPE.rocket){
			return "Rocket";
		}
		return string.Empty;
	}
}
