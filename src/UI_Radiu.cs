/*
 * Draws a top-down radar. Each frame it places markers for pickups, target places, bosses and the
 * nearest AI groups, and hides markers for everything it leaves out. Offsets from the camera on
 * the XZ plane are scaled into the radar disc and rotated by the start orientation. Things past
 * the warplane's scan distance are pinned to the rim. The eight slots of targetCount go first to
 * pickups, active places and bosses. Any slots left go to the nearest target groups. A separate
 * pool of five holds the nearest non-target groups. setMinGrounp keeps both pools sorted by
 * distance, and the get* methods clone the marker templates.
 */
using UnityEngine;


public class UI_Radiu : MonoBehaviour
{
    /// <summary>
    /// Capacity of the non-target pool: the size of commonGrounp and commonDistance, and the length
    /// passed to setMinGrounp for that pool.
    /// </summary>
    private const int commonCount = 5;
    /// <summary>
    /// Total radar slots shared by pickups in radar, active target places, bosses and target
    /// groups; also the size of the target-group arrays.
    /// </summary>
    private const int targetCount = 8;

    public SO_Controler controler;
	[UnityEngine.Serialization.FormerlySerializedAs("parent")]
	public GameObject parentGo;
	[UnityEngine.Serialization.FormerlySerializedAs("AIParent")]
	public GameObject AIParentGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radiuBounds")]
	public GameObject radiuBoundsGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radiuSelf")]
	public GameObject radiuSelfGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radarFriendlyAim")]
	public GameObject radarFriendlyAimGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radarEnemyAim")]
	public GameObject radarEnemyAimGo;

    [UnityEngine.Serialization.FormerlySerializedAs("radarAIEnemyAim")]
    public GameObject radarAIEnemyAimGo;

    [UnityEngine.Serialization.FormerlySerializedAs("radarAIFriendlyAim")]
    public GameObject radarAIFriendlyAimGo;

	[UnityEngine.Serialization.FormerlySerializedAs("radarPickUpStarAim")]
	public GameObject radarPickUpStarAimGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radarPickUpAimPlace")]
	public GameObject radarPickUpAimPlaceGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radarPickUpCoinAim")]
	public GameObject radarPickUpCoinAimGo;
	[UnityEngine.Serialization.FormerlySerializedAs("radarBossAim")]
	public GameObject radarBossAimGo;
    
	[UnityEngine.Serialization.FormerlySerializedAs("tmpAimGrounp")]
	public Group_AI[] tmpAimGrounpArr=new Group_AI[targetCount];
    
	public float[] tmpAimGrounpDistance=new float[targetCount];

    private float[] commonDistance = new float[commonCount];
    private Group_AI[] commonGrounp = new Group_AI[commonCount];
    /// <summary>
    /// Radius used for anything beyond scan distance: such markers sit at this fixed distance from
    /// the radar centre in the direction of the object.
    /// </summary>
    private float allScale;
    
    public static UI_Radiu instance;
	
	private int lastTargetCount;
	
	/// <summary>
	/// Zero until getRadiuBounds runs, and setAITargetPosition uses that zero to trigger the lazy
	/// setup.
	/// </summary>
	private float radiuScale;
    // Use this for initialization
	void Awake()
	{
		// Each Awake overwrites the static reference, so the most recently awakened instance is
		// the one reachable through instance.
		UI_Radiu.instance=this;
	}
	
    /// <summary>
    /// Clones the template, copies its local scale and puts the clone under the template's parent
    /// so it lives in the radar's space. The caller positions and keeps the clone. The other marker
    /// getters follow the same pattern.
    /// </summary>
    public GameObject getAIEnemyTargetRadarTarget()
	{
		GameObject returnValue=Instantiate(this.radarAIEnemyAimGo) as GameObject;
		returnValue.transform.localScale=this.radarAIEnemyAimGo.transform.localScale;
		returnValue.transform.parent=this.radarAIEnemyAimGo.transform.parent;
		return returnValue;
	}

    public GameObject getAIFriendlyTargetRadarTarget()
    {
        GameObject returnValue = Instantiate(this.radarAIFriendlyAimGo) as GameObject;
        returnValue.transform.localScale = this.radarAIFriendlyAimGo.transform.localScale;
        returnValue.transform.parent = this.radarAIFriendlyAimGo.transform.parent;
        return returnValue;
    }

    public GameObject getBossTarget()
    {
        GameObject returnValue = Instantiate(this.radarBossAimGo) as GameObject;
        returnValue.transform.localScale = this.radarBossAimGo.transform.localScale;
        returnValue.transform.parent = this.radarBossAimGo.transform.parent;
        return returnValue;
    }
	
	public GameObject getEnemyRadarTarget()
	{
		GameObject returnValue=Instantiate(this.radarEnemyAimGo) as GameObject;
		returnValue.transform.localScale=this.radarEnemyAimGo.transform.localScale;
		returnValue.transform.parent=this.radarEnemyAimGo.transform.parent;
		return returnValue;
	}
	
	public GameObject getFriendlyRadarTarget()
	{
		GameObject returnValue=Instantiate(this.radarFriendlyAimGo) as GameObject;
		returnValue.transform.localScale=this.radarFriendlyAimGo.transform.localScale;
		returnValue.transform.parent=this.radarFriendlyAimGo.transform.parent;
		return returnValue;
	}
	
	public GameObject getPickupTarget(Picker.TYPE myType)
	{
		GameObject returnValue=null;
		if(myType==Picker.TYPE.coin)
		{
			returnValue=Instantiate(this.radarPickUpCoinAimGo) as GameObject; 
		}
		else
		{
			returnValue=Instantiate(this.radarPickUpStarAimGo) as GameObject;
		}
		// Scale and parent always come from the star template, even when the coin template was
		// cloned.
		returnValue.transform.localScale=this.radarPickUpStarAimGo.transform.localScale;
		returnValue.transform.parent=this.radarPickUpStarAimGo.transform.parent;
		return returnValue;
	}
	
	public void getRadiuBounds()
	{
		// Fixed values: inside scan range a point at MAX_RADAR_DISTANCE maps 0.2 from the centre,
		// and points beyond range are pinned at 0.25.
		this.radiuScale=0.2f;
		this.allScale=0.25f;
	}
	
	public GameObject getTargetPlace()
	{
		GameObject returnValue=Instantiate(this.radarPickUpAimPlaceGo) as GameObject;
		returnValue.transform.localScale=this.radarPickUpAimPlaceGo.transform.localScale;
		returnValue.transform.parent=this.radarPickUpAimPlaceGo.transform.parent;
		return returnValue;
	}
	
	public void init()
	{
		this.radiuBoundsGo.active=true;
		this.radiuSelfGo.active=true;
		// Shifts the radar horizontally in proportion to the NGUI width: with ngui_scale_vec.x at
		// 1280 the x becomes -1.37, and at 640 it becomes -0.685.
		this.radiuBoundsGo.transform.parent.localPosition= new Vector3(-1.37f*GunshipGameData.ngui_scale_vec.x/1280f,this.radiuBoundsGo.transform.parent.localPosition.y,this.radiuBoundsGo.transform.parent.localPosition.z);
		this.radiuSelfGo.transform.localPosition=new Vector3(-1.37f*GunshipGameData.ngui_scale_vec.x/1280f,this.radiuSelfGo.transform.localPosition.y,this.radiuSelfGo.transform.localPosition.z);
	}
	
	public void reset()
	{
		// Deactivating recursively and then reactivating only parentGo leaves every child
		// inactive, so all markers start hidden.
		this.parentGo.SetActiveRecursively(false);
		this.parentGo.SetActive(true);
		this.AIParentGo.SetActive(true);
	}
	
	public void setAITargetPosition()
	{
		if(this.radiuScale==0)
		{
			this.getRadiuBounds();
		}
		// Shadows the constant; it counts the fixed slots taken by pickups, places and bosses, and
		// the remainder of targetCount goes to target groups.
		int commonCount=0;
		Vector3 tmpRangleDistance=Vector3.zero;
		Vector3 tmpPoint= Vector3.zero;
		for(int i=0;i<this.controler.so_pickUp.pickUpTaskObjList.Count;i++)
		{
			if(this.controler.so_pickUp.pickUpTaskObjList[i].checkIsInRadar())
			{
				commonCount++;
				tmpRangleDistance=this.controler.so_pickUp.pickUpTaskObjList[i].radarPos-this.controler.so_camera.transform.position;
				// Compares squared XZ distance with the squared scan distance to avoid a square
				// root for objects in range.
				if((tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z)<=this.controler.warplane.scanDistance*this.controler.warplane.scanDistance)
				{
					// Linear mapping, so an offset of MAX_RADAR_DISTANCE on one axis gives
					// radiuScale (0.2) on that radar axis.
					tmpPoint=new Vector3(tmpRangleDistance.x/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,tmpRangleDistance.z/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,0);
					// Rotates by the start orientation's cosine and sine, then offsets by the
					// bounds' local position so the camera sits at the radar centre.
					tmpPoint=(Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint,this.controler.so_start.cosStart,this.controler.so_start.sinStart)+this.radiuBoundsGo.transform.localPosition;
					this.controler.so_pickUp.pickUpTaskObjList[i].setRadar(tmpPoint);
				}
				else
				{
					float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
					// Divides by the XZ length to get a unit direction, then scales by allScale so
					// the marker sits on the rim at 0.25.
					tmpPoint=new Vector3(tmpRangleDistance.x/tmp*allScale,tmpRangleDistance.z/tmp*allScale,0);
					tmpPoint=(Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint,this.controler.so_start.cosStart,this.controler.so_start.sinStart)+this.radiuBoundsGo.transform.localPosition;
					this.controler.so_pickUp.pickUpTaskObjList[i].setRadar(tmpPoint);
				}
			}
			else
			{
				// Pickups outside radar are told to hide, while inactive target places below are
				// simply skipped.
				this.controler.so_pickUp.pickUpTaskObjList[i].outOfRadar();
			}
		}
		
		for(int i=0;i<this.controler.so_targetPlace.aimPlaceList.Count;i++)
		{
			if(this.controler.so_targetPlace.aimPlaceList[i].gameObject.active)
			{
				commonCount++;
				tmpRangleDistance=this.controler.so_targetPlace.aimPlaceList[i].transform.position-this.controler.so_camera.transform.position;
				if((tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z)<=this.controler.warplane.scanDistance*this.controler.warplane.scanDistance)
				{
					tmpPoint=new Vector3(tmpRangleDistance.x/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,tmpRangleDistance.z/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,0);
					tmpPoint=(Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint,this.controler.so_start.cosStart,this.controler.so_start.sinStart)+this.radiuBoundsGo.transform.localPosition;
					this.controler.so_targetPlace.aimPlaceList[i].setRadar(tmpPoint);
				}
				else
				{
					float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
					tmpPoint=new Vector3(tmpRangleDistance.x/tmp*allScale,tmpRangleDistance.z/tmp*allScale,0);
					tmpPoint=(Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint,this.controler.so_start.cosStart,this.controler.so_start.sinStart)+this.radiuBoundsGo.transform.localPosition;
					this.controler.so_targetPlace.aimPlaceList[i].setRadar(tmpPoint);
				}
			}
		}
		
		for(int i=0;i<this.controler.hostileAI.grounpAIList.Count;i++)
		{
			if(this.controler.hostileAI.grounpAIList[i].isBlush && this.controler.hostileAI.grounpAIList[i].isTarget)
			{
				// Bosses take a fixed slot here and are not limited by scan distance. They also
				// pass the isBlush/isTarget test below, so they can enter the target-group pool as
				// well.
				if (this.controler.hostileAI.grounpAIList[i].isBoss)
				{
					commonCount++;
					tmpRangleDistance=this.controler.hostileAI.grounpAIList[i].coreAI.transform.position-this.controler.so_camera.transform.position;
					float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
					if (tmp <= this.controler.warplane.scanDistance)
					{
						tmpPoint = new Vector3(tmpRangleDistance.x / GlobalDefineData.MAX_RADAR_DISTANCE * radiuScale, tmpRangleDistance.z / GlobalDefineData.MAX_RADAR_DISTANCE * radiuScale, 0);
					}
					else
					{
						tmpPoint = new Vector3(tmpRangleDistance.x / tmp * allScale, tmpRangleDistance.z / tmp * allScale, 0);
					}
					tmpPoint = (Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint, this.controler.so_start.cosStart, this.controler.so_start.sinStart) + this.radiuBoundsGo.transform.localPosition;
					this.controler.hostileAI.grounpAIList[i].AISetInRadar(tmpPoint);
				}
			}
		}
		
		// Example: two pickups in radar, one active place and one boss leave 8 - 4 = 4 slots for
		// target groups.
		this.lastTargetCount=targetCount-commonCount;
		
		int lastTargetIndex=0;
		
		bool isFind=true;
		
		bool isTopLevel=false;
		
		// With no slots left this block is skipped, so target-group markers are neither placed nor
		// hidden in this pass.
		if(this.lastTargetCount>0)
		{
			for(int i=0;i<this.controler.hostileAI.grounpAIList.Count;i++)
			{
				if(this.controler.hostileAI.grounpAIList[i].isBlush && this.controler.hostileAI.grounpAIList[i].isTarget)
				{
					tmpRangleDistance=this.controler.hostileAI.grounpAIList[i].coreAI.transform.position-this.controler.so_camera.transform.position;
					float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
					// Hostile and friendly target groups compete for the same slots, and only the
					// nearest lastTargetCount remain after both loops.
					this.setMinGrounp(ref tmpAimGrounpArr,ref tmpAimGrounpDistance,ref  lastTargetIndex,tmp,this.controler.hostileAI.grounpAIList[i],lastTargetCount);
				}
			}
			
			for(int i=0;i<this.controler.friendlyAI.grounpAIList.Count;i++)
			{
				if(this.controler.friendlyAI.grounpAIList[i].isBlush && this.controler.friendlyAI.grounpAIList[i].isTarget)
				{
					tmpRangleDistance=this.controler.friendlyAI.grounpAIList[i].coreAI.transform.position-this.controler.so_camera.transform.position;
					float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
					this.setMinGrounp(ref tmpAimGrounpArr,ref tmpAimGrounpDistance,ref  lastTargetIndex,tmp,this.controler.friendlyAI.grounpAIList[i],lastTargetCount);
				}
			}
			
			for(int i=0;i<lastTargetIndex;i++)
			{
				tmpRangleDistance=this.tmpAimGrounpArr[i].coreAI.transform.position-this.controler.so_camera.transform.position;
				// tmpAimGrounpDistance already holds the XZ length, so it serves both for the
				// range test and as the divisor for the rim position.
				if(tmpAimGrounpDistance[i] <= this.controler.warplane.scanDistance)
				{
					tmpPoint=new Vector3(tmpRangleDistance.x/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,tmpRangleDistance.z/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,0);
				}
				else
				{
					tmpPoint=new Vector3(tmpRangleDistance.x/tmpAimGrounpDistance[i]*allScale,tmpRangleDistance.z/tmpAimGrounpDistance[i]*allScale,0);
				}
				tmpPoint=(Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint,this.controler.so_start.cosStart,this.controler.so_start.sinStart)+this.radiuBoundsGo.transform.localPosition;
				this.tmpAimGrounpArr[i].AISetInRadar(tmpPoint);
			}

            int isTopLevelCount = 0;
			
			for(int i=0;i<this.controler.hostileAI.grounpAIList.Count;i++)
			{
				// A hostile target counts as kept if it is in the kept set, or if its first
				// member's AIData.isBoss is set; this check runs only when at least one group was
				// kept. Kept groups raise isTopLevelCount, and the others are hidden.
				if(this.controler.hostileAI.grounpAIList[i].isTarget)
				{
					isFind=false;
					for(int j=0;j<lastTargetIndex;j++)
					{
						if(this.controler.hostileAI.grounpAIList[i]==this.tmpAimGrounpArr[j])
						{
							isFind=true;
                            isTopLevelCount++;
							break;
						}
                        if (this.controler.hostileAI.grounpAIList[i].groupAIList[0].AIData.isBoss)
                        {
                            isFind = true;
                            isTopLevelCount++;
                            break;
                        }
					}
					
					if(!isFind)
					{
						this.controler.hostileAI.grounpAIList[i].AIOutOfRadar();
					}
				}
			}

            // More than two kept hostile targets switch the non-target pass below into
            // range-limited mode for hostile groups.
            if (isTopLevelCount > 2)
            {
                isTopLevel = true;
            }
			
			for(int i=0;i<this.controler.friendlyAI.grounpAIList.Count;i++)
			{
				if(this.controler.friendlyAI.grounpAIList[i].isTarget)
				{
					isFind=false;
					for(int j=0;j<lastTargetIndex;j++)
					{
						if(this.controler.friendlyAI.grounpAIList[i]==this.tmpAimGrounpArr[j])
						{
							isFind=true;
							break;
						}
					}
					
					if(!isFind)
					{
						this.controler.friendlyAI.grounpAIList[i].AIOutOfRadar();
					}
				}
			}
		}
		
		
		// Reuses the counter for the five-slot non-target pool.
		lastTargetIndex=0;
		
		for(int i=0;i<this.controler.hostileAI.grounpAIList.Count;i++)
		{
			if(this.controler.hostileAI.grounpAIList[i].isBlush && !(this.controler.hostileAI.grounpAIList[i].isTarget))
			{
				tmpRangleDistance=this.controler.hostileAI.grounpAIList[i].coreAI.transform.position-this.controler.so_camera.transform.position;
				float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
                // In top-level mode hostile non-targets beyond scan range are left out. Otherwise
                // all visible hostile non-targets compete, and distant ones appear pinned to the
                // rim.
                if (isTopLevel)
                {
                    if (tmp <= this.controler.warplane.scanDistance)
                    {
                        this.setMinGrounp(ref commonGrounp, ref commonDistance, ref lastTargetIndex, tmp, this.controler.hostileAI.grounpAIList[i], commonGrounp.Length);
                    }
                }
                else
                {
                    this.setMinGrounp(ref commonGrounp, ref commonDistance, ref lastTargetIndex, tmp, this.controler.hostileAI.grounpAIList[i], commonGrounp.Length);
                }
			}
		}
		
		for(int i=0;i<this.controler.friendlyAI.grounpAIList.Count;i++)
		{
			if(this.controler.friendlyAI.grounpAIList[i].isBlush && !(this.controler.friendlyAI.grounpAIList[i].isTarget))
			{
				tmpRangleDistance=this.controler.friendlyAI.grounpAIList[i].coreAI.transform.position-this.controler.so_camera.transform.position;
				float tmp=Mathf.Sqrt(tmpRangleDistance.x*tmpRangleDistance.x+tmpRangleDistance.z*tmpRangleDistance.z);
				// Friendly non-targets are always limited to scan range.
				if(tmp<=this.controler.warplane.scanDistance)
				{
					this.setMinGrounp(ref commonGrounp,ref commonDistance,ref lastTargetIndex,tmp,this.controler.friendlyAI.grounpAIList[i],commonGrounp.Length);
				}
			}
		}
		
		for(int i=0;i<lastTargetIndex;i++)
		{
			tmpRangleDistance=this.commonGrounp[i].coreAI.transform.position-this.controler.so_camera.transform.position;
			if(commonDistance[i] <= this.controler.warplane.scanDistance)
			{
				tmpPoint=new Vector3(tmpRangleDistance.x/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,tmpRangleDistance.z/GlobalDefineData.MAX_RADAR_DISTANCE*radiuScale,0);
			}
			else
			{
				tmpPoint=new Vector3(tmpRangleDistance.x/commonDistance[i]*allScale,tmpRangleDistance.z/commonDistance[i]*allScale,0);
			}
			tmpPoint=(Vector3)All_Powerful_Func.rotateAngle((Vector2)tmpPoint,this.controler.so_start.cosStart,this.controler.so_start.sinStart)+this.radiuBoundsGo.transform.localPosition;
			this.commonGrounp[i].AISetInRadar(tmpPoint);
		}
		
		// Any non-target group, visible or not, that did not make the nearest five is hidden.
		for(int i=0;i<this.controler.hostileAI.grounpAIList.Count;i++)
		{
			if(!this.controler.hostileAI.grounpAIList[i].isTarget)
			{
				isFind=false;
				for(int j=0;j<lastTargetIndex;j++)
				{
					if(this.controler.hostileAI.grounpAIList[i]==this.commonGrounp[j])
					{
						isFind=true;
						break;
					}
				}
				
				if(!isFind)
				{
					this.controler.hostileAI.grounpAIList[i].AIOutOfRadar();
				}
			}
		}
		
		for(int i=0;i<this.controler.friendlyAI.grounpAIList.Count;i++)
		{
			if(!this.controler.friendlyAI.grounpAIList[i].isTarget)
			{
				isFind=false;
				for(int j=0;j<lastTargetIndex;j++)
				{
					if(this.controler.friendlyAI.grounpAIList[i]==this.commonGrounp[j])
					{
						isFind=true;
						break;
					}
				}
				
				if(!isFind)
				{
					this.controler.friendlyAI.grounpAIList[i].AIOutOfRadar();
				}
			}
		}

	}
	
	/// <summary>
	/// Keeps minGrounpArray and minDistance sorted by ascending distance with at most length
	/// entries. lastTargetIndex is the current count, and the caller resets it before each pass.
	/// Entries are appended with an insertion step while there is room. Once full, a closer group
	/// displaces the farthest one.
	/// </summary>
	public void setMinGrounp(ref Group_AI[] minGrounpArray,ref float[] minDistance,ref int lastTargetIndex,float distance,Group_AI grounpAI,int length)
	{
		if(lastTargetIndex==0)
		{
			minGrounpArray[lastTargetIndex]=grounpAI;
			minDistance[lastTargetIndex]=distance;
			lastTargetIndex++;
		}
		else if(lastTargetIndex<length)
		{
			minGrounpArray[lastTargetIndex]=grounpAI;
			minDistance[lastTargetIndex]=distance;
			lastTargetIndex++;
            // Bubbles the new entry toward the front while the previous distance is strictly
            // larger, so equal distances keep arrival order.
            for (int i = lastTargetIndex - 1; i > 0 && minDistance[i - 1] > distance; i--)
            {
                Group_AI tmpAiGrounp = minGrounpArray[i];
                minGrounpArray[i] = minGrounpArray[i - 1];
                minGrounpArray[i - 1] = tmpAiGrounp;
                float tmpDistance = minDistance[i];
                minDistance[i] = minDistance[i - 1];
                minDistance[i - 1] = tmpDistance;
            }
		}
		
		else
		{
			int changIndex=-1;
			// Walks down to index 0 and overwrites on each match, so it ends at the lowest index
			// whose distance exceeds the new one.
			for(int i=lastTargetIndex-1;i>=0;i--)
			{
				if(minDistance[i]>distance)
				{
					changIndex=i;
				}
			}
			
			// Example: distances [3,5,9] at length 3 and a new distance of 4 give changIndex 1.
			// The arrays shift to [3,5,5] and then become [3,4,5], dropping 9. A distance of 9 or
			// more is not inserted.
			if(changIndex!=-1)
			{
				for(int i=lastTargetIndex-1;i>changIndex;i--)
				{
					minGrounpArray[i]=minGrounpArray[i-1];
					minDistance[i]=minDistance[i-1];
				}
				
				minGrounpArray[changIndex]=grounpAI;
				minDistance[changIndex]=distance;
			}
		}
	}
	
	public void setPlaneRotate()
	{
		// Spins the radar about its z axis by the plane's yaw relative to the start object's yaw,
		// keeping the parent's x and y angles.
		this.radiuBoundsGo.transform.parent.localEulerAngles=new Vector3(this.radiuBoundsGo.transform.parent.transform.localEulerAngles.x,this.radiuBoundsGo.transform.parent.transform.localEulerAngles.y,this.controler.so_plane.planeParent.transform.localEulerAngles.y-this.controler.so_scene.startGo.transform.localEulerAngles.y);
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The radar updates only while the game has started and is neither paused nor ended.
        // Markers are placed before the rotation is set.
        if (!GunshipGameData.isGamePause && !GunshipGameData.isGameEnd && GunshipGameData.isGameStart)
        {
            this.setAITargetPosition();
            this.setPlaneRotate();
        }
	}
}
