using System.Collections.Generic;
using UnityEngine;

//飞机模型单元
public class WarplaneModelUnit : MonoBehaviour
{
	//飞机静止的时候 左右上下的偏移
	public GameObject planeBobySelf;
	//飞机碰撞转向的时候 俯仰偏离
	public GameObject planeSwingSelf;
	//飞机正体
	public GameObject planeBodyObj;
	//左马赛光
	public GameObject bulletShineLeft;
	//右马赛光
	public GameObject bulletShineRight;
	//前散弹马赛光
	public GameObject bulletShineFront;
	//导弹马赛光
	public GameObject missileShineLeft;
	//火箭马赛光
	public GameObject bigMissileShineLeft;
	//大导弹马赛光
	public GameObject bigMissileShineRight;
	//大导弹烟雾
	public GameObject bigMissileSmoke;
	/// <summary>
	/// Default slot counts for the gun and missile mount arrays; the inspector can resize them.
	/// </summary>
	private const int GUN_COUNT = 5;
	private const int MISSILE_COUNT = 7;
	//螺旋桨竖 右上
	public List<GameObject> screwVerList = new List<GameObject> ();
	//螺旋桨平 左中
	public List<GameObject> screwHorList = new List<GameObject> ();
	//子弹盒
	public GameObject[] bulletShotArray = new GameObject[GUN_COUNT];
	//导弹盒
	public GameObject[] missileShotArray = new GameObject[MISSILE_COUNT];
	//碰撞盒
	public List<GameObject> planeColliderList = new List<GameObject>();


}
