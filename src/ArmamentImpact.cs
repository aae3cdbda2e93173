/*
 * Picks an SO_Pool effect index from who fired, the weapon's armamentType and the hit transform's
 * name, then shows that pooled effect at the hit point. play calls getWeaponParticleIndex and
 * hides any pending effect before replacing particleobj. It then turns a "Circle" child toward the
 * surface normal for two missile indices, plays a matching SO_Audio sound (most with the distance
 * to SO_Plane's planeParent) and schedules endPlay with Invoke. playSmoke follows the same hide,
 * replace and schedule steps for one of two smoke entries. The static shotSelfPlaneTime is shared
 * by every instance and throttles one kind of enemy missile hit on the player's plane.
 */
using UnityEngine;

/// <summary>
/// Shows one pooled hit effect per call and hides it after a delay that depends on the effect type.
/// particleobj is replaced on every play, so a pending endPlay is run at once before the next
/// effect takes its place.
/// </summary>
public class ArmamentImpact : MonoBehaviour
{    
    public SO_Pool myPool;
	public int index =0;
	public GameObject particleobj;
	
	//無敵機的防呆機制，每0.7秒才噴一次
	public static float	shotSelfPlaneTime = 0;	
	
	/// <summary>
	/// Hides whatever particleobj currently holds; play and playSmoke cancel the scheduled call
	/// before running it directly, so it runs once per shown effect.
	/// </summary>
	public virtual void endPlay()
	{
		particleobj.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The name tests use case-sensitive Contains and Equals, and branch order decides ties: for
	/// self shots, "water" wins over "ground". Any armamentType other than the four listed falls
	/// into the rocket branch.
	/// </summary>
	public int getWeaponParticleIndex(bool isSelfShot,Transform tran, Armament weapon)
	{
		string tmpName = tran.name;
		
		if(isSelfShot)
		{
			//自己的子彈
			if(weapon.armamentType == Armament.TYPE.bullet)
			{
				if(tmpName.Contains("water"))
				{//打中海上的飛機魚群
					return SO_Pool.BULLET_WATER;
				}				
				else if(tmpName.Contains("ground"))//打到陸上建築物
				{
					return SO_Pool.BULLET_GROUND;
				}
				else
				{
					return SO_Pool.BULLET_GOLD;
				}
			}
			else if(weapon.armamentType == Armament.TYPE.missile)//一般飛彈
			{
				if(tmpName.Contains("water"))
				{					
					return SO_Pool.MISSILE_WATER;
				}					
				else
				{					
					return SO_Pool.MISSILE_AI;
				}
			}				
			else if(weapon.armamentType == Armament.TYPE.ballisticMissile)//彈道飛彈
			{
				if(tmpName.Contains("water"))
				{					
					return SO_Pool.LINE_MISSILE_WATER;
				}
				else
				{
					return SO_Pool.LINE_MISSILE;
				}
			}
			else if(weapon.armamentType == Armament.TYPE.targetMissile)//時空定位飛彈
			{
				if(tmpName.Contains("water"))
				{
					return SO_Pool.TARGET_MISSILE_WATER;
				}
				else
				{
					return SO_Pool.TARGET_MISSILE;
				}
			}
			else
			{//rocket
				if(tmpName.Contains("water"))
				{
					return SO_Pool.ROCKET_MISSILE_WATER;
				}
				else
				{
					return SO_Pool.ROCKET_MISSILE;
				}
			}		
		}
		else
		{
			if(weapon.armamentType == Armament.TYPE.bullet)//AI Normal Bullet
			{
				// A hit on the player counts if the transform is PlaneParent itself or its
				// grandparent is; both parent checks guard against a transform near the hierarchy
				// root.
				if (tmpName.Equals("PlaneParent") || 
					(tran.parent != null && tran.parent.parent != null && tran.parent.parent.name.Equals("PlaneParent")))
				{
					return SO_Pool.BULLET_GOLD_SELF;
				}
				else if(tmpName.Contains("water"))
				{//打中海上的飛機魚群
					return SO_Pool.BULLET_WATER;
				}				
				else if(tmpName.Contains("ground"))//打到陸上建築物
				{
					return SO_Pool.BULLET_AI_GROUND;
				}
				else
				{
					return SO_Pool.BULLET_AI_GOLD;
				}
			}
			else
			{
				// For enemy missiles, "water" is tested before the PlaneParent check, so a
				// water-named transform gets the water effect even under PlaneParent.
				if(tmpName.Contains("water"))
				{					
					return SO_Pool.MISSILE_WATER;
				}
				else if(tmpName.Equals("PlaneParent") || 
					(tran.parent != null && tran.parent.parent != null && tran.parent.parent.name.Equals("PlaneParent")))
				{					
					// A nonzero SO_MobileLayer.layer shows the effect on every hit; only layer 0
					// goes through the time throttle below.
					if(SO_MobileLayer.layer != 0)
					{
						return SO_Pool.MISSILE_PLANE_SELF;	
					}
					else
					{
						//無敵機的防呆機制，每0.7秒才噴一次
						if(Time.time - shotSelfPlaneTime >= 0.7f)
						{
							// The timestamp is static, so the 0.7 s window spans all instances:
							// hits at 10.0, 10.5 and 10.7 s show, skip, then show.
							shotSelfPlaneTime = Time.time;
							return SO_Pool.MISSILE_PLANE_SELF;
						}
						else
						{							
							return SO_Pool.NO_EFFECT;
						}
					}		
				}
				else
				{					
					return SO_Pool.MISSILE_AI_AI;
				}	
			}			
		}
	}
	
	
	public void play(bool isSelfShot,Vector3 position,Transform tran, Armament weapon)
	{		
		// A zero normal makes the missile circle fall back to the identity rotation.
		play (isSelfShot, position, tran, weapon, Vector3.zero);
	}
	
	//For missile 
	public void play(bool isSelfShot,Vector3 position,Transform tran, Armament weapon,Vector3 normal)
	{
		int index = getWeaponParticleIndex(isSelfShot,tran,weapon);
		
		// NO_EFFECT returns before anything is cancelled, so an effect already playing keeps its
		// own timer.
		if(index != SO_Pool.NO_EFFECT)
		{			
			// The previous object must be hidden before particleobj is overwritten; otherwise it
			// would stay active with nothing left to switch it off.
			if(IsInvoking("endPlay"))
			{
				CancelInvoke("endPlay");
				endPlay();
			}
			particleobj = myPool.armamentParticleList[index].use();
			particleobj.transform.position = position;
			particleobj.SetActiveRecursively(true);		
					
			// Only MISSILE_AI and MISSILE_AI_AI are searched, and only the first child whose name
			// contains "Circle" is used.
			if(index == SO_Pool.MISSILE_AI || index == SO_Pool.MISSILE_AI_AI)
			{
				GameObject circle = null;
				for(int i = 0; i < particleobj.transform.childCount; i++)
				{
					if(particleobj.transform.GetChild(i).name.Contains("Circle"))
					{
						circle = particleobj.transform.GetChild(i).gameObject;
						break;
					}
				}
				if(circle != null)
				{
					if(normal != Vector3.zero)
					{						
						circle.transform.localRotation = Quaternion.LookRotation(normal);
					}
					else
					{ 
						circle.transform.localRotation = Quaternion.identity;
					}
					
					// The hidden circle comes back on the next use, because
					// SetActiveRecursively(true) activates every child.
					if(tran.name.Contains("plane"))
					{
						circle.active = false;
					}			
				}
			}
			
			// Each branch pairs a sound with a hide delay in seconds; water, missile, line and
			// target effects pass the distance from the player's plane to SO_Audio.
			if(index == SO_Pool.BULLET_WATER)
			{//水彈
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_WATER_SMALL_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));				
				Invoke("endPlay",0.9f);
			}
			else if(index == SO_Pool.MISSILE_WATER)
			{//水飛
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_WATER_BIG_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
				Invoke("endPlay",1.2f);
			}	
			else if(index == SO_Pool.LINE_MISSILE_WATER ||
				index == SO_Pool.ROCKET_MISSILE_WATER ||
				index == SO_Pool.TARGET_MISSILE_WATER)
			{//水飛
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_WATER_BIG_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
				Invoke("endPlay",1.6f);
			}
			else if(index ==SO_Pool.BULLET_GROUND)
			{
				Invoke("endPlay",0.5f);
			}
			else if(index == SO_Pool.BULLET_GOLD)
			{
				Invoke("endPlay",0.5f);
			}
			else if(index == SO_Pool.BULLET_GOLD_SELF)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_BULLET_SELF_EXPLOSION);
				Invoke("endPlay",0.5f);
			}
			else if(index == SO_Pool.MISSILE_AI)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSILE_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
				Invoke("endPlay",1f);
			}
			else if(index == SO_Pool.MISSILE_PLANE_SELF)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSILE_EXPLOSION);
				Invoke("endPlay",0.8f);
			}
			else if(index == SO_Pool.LINE_MISSILE)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_LINE_MISSILE_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
				Invoke("endPlay",2f);
			}	
			else if(index == SO_Pool.TARGET_MISSILE)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_TARGET_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
				Invoke("endPlay",3f);
			}
			else if(index == SO_Pool.ROCKET_MISSILE)//特別放
			{
				Invoke("endPlay",2f);
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_ROCKET_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
			}
			else
			{
				// The fallback also catches BULLET_AI_GROUND and BULLET_AI_GOLD, which get 1.8 s
				// and no sound; MISSILE_AI_AI plays a sound only while Friendly_AI has ground
				// units listed.
				if(index == SO_Pool.MISSILE_AI_AI && Friendly_AI.instance.grounpAIList.Count > 0)
				{
					SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSILE_EXPLOSION,Vector3.Distance(position,SO_Plane.instance.planeParent.transform.position));
				}
				Invoke("endPlay",1.8f);
			}
		}

	}
	
	/// <summary>
	/// Unlike play, there is no index lookup: isMax picks MAX_BIG_MISSILE_SMOKE over
	/// BIG_MISSILE_SMOKE, and both last a fixed 2 s.
	/// </summary>
	public void playSmoke(Vector3 position,bool isMax)
	{
		if(IsInvoking("endPlay"))
		{
			CancelInvoke("endPlay");
			endPlay();
		}
		if (!isMax)
		{
			particleobj = myPool.armamentParticleList[SO_Pool.BIG_MISSILE_SMOKE].use();
		}
		else
		{
			particleobj = myPool.armamentParticleList[SO_Pool.MAX_BIG_MISSILE_SMOKE].use();
		}
		particleobj.transform.position = position;
		particleobj.SetActiveRecursively(true);
		Invoke("endPlay",2f);
	}	

}
