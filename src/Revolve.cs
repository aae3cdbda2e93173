/*
 * Spins a propeller about its local up, right or forward axis, checked in that order through isY,
 * isX and the default, while the game is unpaused and isStart is set.
 */
using UnityEngine;

public class Revolve : MonoBehaviour {
	public bool isStart=true;
	public int  index;
	float rotateMax=55;
	[UnityEngine.Serialization.FormerlySerializedAs("rotateMin")]
	public float rotateMinValue=45;
	float reduceCount=2;
	float rotateSpeed=60;

	/// <summary>
	/// 螺旋桨停止旋转
	/// </summary>
	public void endScrewRotate()
	{
		this.isStart=false;
	}
	// Use this for initialization
	void Start () {
		rotateSpeed=rotateMax;
	}
	
	/// <summary>
	/// 螺旋桨开始旋转
	/// </summary>
	public void startScrewRotate()
	{
		this.isStart=true;
	}
	public bool isY = false;
	public bool isX = false;
	// Update is called once per frame
	void Update () {
		if(!GunshipGameData.isGamePause&&isStart)
		{
			// The first frame turns at rotateMax, 55*60 = 3300 degrees per second; after that
			// rotateSpeed drops to rotateMinValue, by default 45*60 = 2700.
			if (isY)
			{
				this.transform.Rotate(Vector3.up, -rotateSpeed * 60 * Time.deltaTime);
				rotateSpeed = rotateMinValue;
			}
			else if (isX) {
				this.transform.Rotate(Vector3.right, -rotateSpeed * 60 * Time.deltaTime);
				rotateSpeed = rotateMinValue;
			}
			else{
				this.transform.Rotate(Vector3.forward, -rotateSpeed * 60 * Time.deltaTime);
				rotateSpeed = rotateMinValue;
			}
		
		}
	}
}
