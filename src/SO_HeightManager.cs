/*
 * Stores height grids for rectangular terrain tiles and samples a height at a world position. Each
 * init call parses one tile from a string array into heightList, and toHeightArray must then copy
 * the list into heightArray, the only collection getHeightPosition searches. Sampling finds the
 * tile holding the point's x and z, takes its grid cell and the nearer neighbor on each axis, and
 * blends those four heights. A point off every tile, at a grid edge, or next to an unreachable
 * cell yields notInReach.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SO_HeightManager {							//地形类
	public SO_Controler controler;									//控制文件类
	public List<InfoHeight> heightList = new List<InfoHeight>();	//地形数据链表
	public InfoHeight[] heightArray;								//地形数据数组
	/// <summary>
	/// These fields are scratch values overwritten on each getHeightPosition call; they only mean
	/// anything during that call.
	/// </summary>
	private int index;
	private int nowZIndex;
	private int nextZIndex;
	private int nowXIndex;
	private int nextXIndex;
	private float percentX;
	private float percentZ;
	private float heightPercentXOne;
	private float heightPercentXTwo;
	private float minX;
	private float maxX;
	private float minZ;
	private float maxZ;
	private Vector3 tmpPosition;

	#region 对地形数据的进行整理
	/// <summary>
	/// Sentinel stored in grids for unreachable points and returned when no height can be sampled.
	/// </summary>
	public static int notInReach = 100000;				//设定不可到达的默认地形点
	public float getHeightPosition(Vector3 position) {	//通过参数玩家当前所处地点来获取这个地形中心的高度
		index = -1;
		for(int i = 0; i < heightArray.Length; i ++) {									//数组中第几个地块
			tmpPosition = heightArray[i].center.transform.position;						//记录当前地块的中心点
			minX = tmpPosition.x - heightArray[i].length / 2;							//记录当前地块能达到的最小位置
			maxX = tmpPosition.x + heightArray[i].length / 2;							//记录当前地块能达到的最大位置
			minZ = tmpPosition.z - heightArray[i].width / 2;
			maxZ = tmpPosition.z + heightArray[i].width / 2;
			// Bounds are strict, so a point exactly on a tile edge matches no tile; the first
			// matching tile wins.
			if(position.x < maxX && position.x > minX && position.z < maxZ && position.z > minZ) {//如果玩家当前处于那个地块中
				index = i;
				break;
			}
		}
		if(index == -1) {																//当当前处于数组的任意位置都是-1时
			return notInReach;															//返回最大的地形位置
		}
		// minX and minZ are reused here as the point's offset from the tile's low x and z edges.
		minX = position.x - (heightArray[index].center.transform.position.x - heightArray[index].length / 2);	//当他在数组的正确位置时
		minZ = position.z - (heightArray[index].center.transform.position.z - heightArray[index].width / 2);
		// Column index and fraction within it, e.g. offset 25 with scale 10 gives column 2 and
		// fraction 0.5, and since 0.5 is not above 0.5 the neighbor is column 1.
		nowXIndex = (int)(minX / heightArray[index].scale);
		percentX = minX / heightArray[index].scale - nowXIndex;
		if(percentX > 0.5f) {
			nextXIndex = nowXIndex + 1;
		}else {
			nextXIndex = nowXIndex - 1;
		}
		nowZIndex = (int)(minZ / heightArray[index].scale);					//数组中当前第几页中第几行第几列
		percentZ = minZ / heightArray[index].scale - nowZIndex;
		if(percentZ > 0.5f) {
			nextZIndex = nowZIndex + 1;
		}else {
			nextZIndex = nowZIndex - 1;
		}
		// Rows run along z (width) and columns along x (length), matching the height[z, x] layout.
		if(nextZIndex >= heightArray[index].width / heightArray[index].scale) {
			return notInReach;
		}
		if(nextXIndex >= heightArray[index].length / heightArray[index].scale) {
			return notInReach;
		}
		// In the first row or column a fraction of 0.5 or less points to index -1, so there is no
		// neighbor to blend with.
		if(nextZIndex <= -1) {
			return notInReach;
		}
		if(nextXIndex <= -1) {
			return notInReach;
		}
		if(heightArray[index].height[nowZIndex, nowXIndex] == notInReach ||
			heightArray[index].height[nowZIndex, nextXIndex] == notInReach ||
			heightArray[index].height[nextZIndex, nowXIndex] == notInReach ||
			heightArray[index].height[nextZIndex, nextXIndex] == notInReach) {
			return notInReach;
		}
		// Turns the fraction into the current cell's weight, 1 minus the distance from the cell
		// center, e.g. both 0.8 and 0.2 give 0.7, leaving 0.3 for the neighbor.
		if(percentX > 0.5f) {
			percentX = 1 - (percentX - 0.5f);
		}else {
			percentX = 1 - (0.5f - percentX);
		}
		if(percentZ > 0.5f) {
			percentZ = 1 - (percentZ - 0.5f);
		}else {
			percentZ = 1 - (0.5f - percentZ);
		}
		// Blends along z in the current column; the next statement does the same in the neighbor
		// column.
		heightPercentXOne = 
			heightArray[index].height[nowZIndex, nowXIndex] * percentZ +
			heightArray[index].height[nextZIndex, nowXIndex] * (1 - percentZ);
		
		
		heightPercentXTwo = 
			heightArray[index].height[nowZIndex, nextXIndex] * percentZ +
			heightArray[index].height[nextZIndex, nextXIndex] * (1 - percentZ);
		// The final blend along x mixes the two column results.
		return heightPercentXOne * percentX + heightPercentXTwo * (1 - percentX);	//返回处于同一个array[][]参考线上地面线段中间某个位置的高度
	}
	public void init(SO_Controler controler, GameObject center, string[] str) {		//初始化当前地形
		this.controler = controler;
		InfoHeight infoHeight = new InfoHeight();
		infoHeight.center = center;
		// Layout: str[0] width, str[1] length, str[2] spacing, then heights row by row from
		// str[3], e.g. width 20, length 30, spacing 10 give a 2 by 3 grid read from indices 3 to
		// 8.
		infoHeight.width = All_Powerful_Func.parseStrToFloat(str[0]);
		infoHeight.length = All_Powerful_Func.parseStrToFloat(str[1]);
		infoHeight.scale = All_Powerful_Func.parseStrToFloat(str[2]);					//获取点与点间的距离
		infoHeight.height = new float[(int) (infoHeight.width / infoHeight.scale), (int)(infoHeight.length / infoHeight.scale)];
		int index = 3;
		for(int i = 0; i < infoHeight.width / infoHeight.scale; i ++) {					//行个数
			for(int j = 0; j < infoHeight.length / infoHeight.scale; j ++) {			//列个数
				if(i == 0 && j == 0) {													//当获取首点
					infoHeight.height[i, j] = All_Powerful_Func.parseStrToFloat(str[index]);	//记录高度
				}else {				
					// Every point after the first is stored relative to the first, e.g. a first
					// value of 50 and a raw value of 3 store 53.
					infoHeight.height[i, j] = All_Powerful_Func.parseStrToFloat(str[index]) + infoHeight.height[0, 0];//设置不同区域点的高度
					// A raw -256 marks the point unreachable and replaces the relative height set
					// just above.
					if(All_Powerful_Func.parseStrToFloat(str[index]) == -256) {			//设地形比地球的最低点还低
						infoHeight.height[i, j] = notInReach;
					}
				}
				index ++;
			}
		}
		heightList.Add(infoHeight);													//地形添加
	}
	#endregion
	public void toHeightArray() {														//中介数组初始化
		// Tiles added by init after this call are not searched until it runs again.
		heightArray = new InfoHeight[heightList.Count];
		heightArray = heightList.ToArray();
	}
#region 存储信息的数组类
	[System.Serializable]
	public class InfoHeight {
		public GameObject center;
		public float scale;
		public float length;
		public float width;
		public float[,] height;
	}	
#endregion
}
