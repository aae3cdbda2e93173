/*
 * Drives pooled destructible buildings and turrets of several kinds, picked by a type index. init
 * sets the kind, health scaling and death timing, then findMessage collects child objects by name
 * and handleMessage loads the damaged models. reduceHealth starts smoke once enough health is
 * lost. diedAnimation swaps in damaged models and queues explosion effects, which Update plays one
 * by one while a stop building darkens. haveDied ends every effect and restores models and
 * materials so the object can be reused.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
public class Building_AI : Logic_AI{
	/// <summary>
	/// Set by init from the type index; an index matching no branch leaves the value at nothing.
	/// </summary>
	public enum BUILDING_TYPE{
		nothing ,
		arrowHouse ,
		stopPlane,
		diaobao,
		bigBuilding,
		stopBuilding,
		baseBuilding,
	}
	/// <summary>
	/// Fraction of total health that must be lost before reduceHealth spawns smoke: 0.3 means at
	/// 30% damage.
	/// </summary>
	public float firePercent=0.3f;
	[FormerlySerializedAs("buildingShadow")]
	public GameObject buildingShadowGo;
    public GameObject rotateObj;
    public List<GameObject> fireList=new List<GameObject>();
    public List<GameObject> explosionList=new List<GameObject>();
    public List<AI_Impact> fireParticleList=new List<AI_Impact>();
    public List<AI_Impact> explosionAIEffectList=new List<AI_Impact>();

    /// <summary>
    /// One-based cursor into explosionAIEffectList. diedAnimation resets it to 1 and Update
    /// advances it as each queued explosion plays.
    /// </summary>
    public int damageParticleIndex=0;
    [FormerlySerializedAs("isFire")]
    public bool isFired;

    [FormerlySerializedAs("arrowHousePerson")]
    public GameObject arrowHousePersonGo;
    [FormerlySerializedAs("arrowHouseHouse")]
    public GameObject arrowHouseHouseGo;
    [FormerlySerializedAs("arrowHouseFireEffect")]
    public AI_Impact arrowHouseFireImapct;
    [FormerlySerializedAs("arrowHouseDamageObj")]
    public GameObject arrowHouseDamageGo;
    
    [FormerlySerializedAs("stopBuilding")]
    public GameObject stopBuildingGo;
	[FormerlySerializedAs("stopBuildingFireEffect")]
	public AI_Impact stopBuildingFireImpact;
    [FormerlySerializedAs("stopBuildingDieMaterial")]
    public Material stopBuildingDiedMaterial;

    [FormerlySerializedAs("diaobaoDamageObj")]
    public GameObject pillboxDamageObj;
    [FormerlySerializedAs("diaobaoSelfObj")]
    public GameObject pillboxSelfObj;

	public Material explosionBaseBuildingMaterial;
	[FormerlySerializedAs("baseBuildingObj")]
    public GameObject baseBuildingGo;

    public BUILDING_TYPE buildingType;

	[FormerlySerializedAs("stayExplosionStageEffect")]
	public AI_Impact stayExplosionStageImpact;
	
	/// <summary>
	/// Substrings that findMessage looks for in child names; BASE_BUILDING and ARROW_HOUSE_HOUSE
	/// are both "house", and only SHADOW is matched against the lowercased name.
	/// </summary>
	public const string SHOT_POSITION="shotPosition";
	public const string ROTATE="rotate";
    public const string SHADOW = "shadow";
	public const string EXPLOSION="explosion";
	public const string FIRE="fire";
	public const string STOP_BUILDING="stop";
	public const string BASE_BUILDING="house";
	public const string ARROW_HOUSE_HOUSE="house";
	public const string ARROW_HOUSE_PERSON="person";
	public const string DIAOBAO_SELF="diaobao";
	
	/// <summary>
	/// Kept from init so handleMessage can build the pillbox damage prefab path from it.
	/// </summary>
	private int typeIndex=0;
	/// <summary>
	/// Filled on the first darkening frame in Update so that haveDied can put each child's own
	/// material back by index.
	/// </summary>
	private List<Material> stopBuildingOriginalMaterials=new List<Material>();
	
	/// <summary>
	/// Puts a black panel just above the base, using the normal from a ray cast from 10 units
	/// higher. diedAnimation invokes it by name 0.15 s after a pillbox dies.
	/// </summary>
	public void blackHappened()
	{
		Vector3 pos=All_Powerful_Func.getRayNormal(transform.position+new Vector3(0,10,0));		
		SO_Pool.instance.panelBlackAppear(transform.position+new Vector3(0,0.5f,0),pos,3f);
	}
	public  override void diedAnimation()
	{
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_BIG_BUILDING_EXPLOSION, Vector3.Distance(transform.position, SO_Plane.instance.planeParent.transform.position));
		// Update times the explosion queue and the stop building fade from this stamp.
		diedStartTime=Time.time;
        // Starting at 1 lets Update play the first queued explosion on the next frame, since any
        // elapsed time > 0.
        damageParticleIndex = 1;

			// One pooled explosion goes to each "explosion" child for stopPlane, diaobao,
			// bigBuilding and baseBuilding; other kinds get none. The effects are only placed
			// here, and Update plays them.
			for(int i=0;i<explosionList.Count;i++)
			{
				AI_Impact temp=null;
				if(buildingType==BUILDING_TYPE.stopPlane || buildingType==BUILDING_TYPE.diaobao)
				{
					temp=SO_Pool.instance.myImpactPool.useTankExplosion();				
				}else if(buildingType==BUILDING_TYPE.bigBuilding)
				{
                    temp = SO_Pool.instance.myImpactPool.useBigBuildingExplosion();
				}else if(buildingType==BUILDING_TYPE.baseBuilding)
				{
					temp=SO_Pool.instance.myImpactPool.useBaseBuildingExplosion();				
				}
		
				if(temp!=null)
				{
					temp.transform.position=explosionList[i].transform.position;

                    explosionAIEffectList.Add(temp);
				}
			}

		if(buildingType==BUILDING_TYPE.arrowHouse)
		{
			    arrowHousePersonGo.SetActiveRecursively(false);
			    arrowHouseHouseGo.active=false;
				// The live house and person are hidden and replaced by the damaged model, with a
				// stage explosion 3.5 units above the house.
				arrowHouseFireImapct=SO_Pool.instance.myImpactPool.useStageExplosionEffect(arrowHouseHouseGo.transform.position+new Vector3(0,3.5f,0),SHOW_TYPE.arrowHouse);
		
				arrowHouseDamageGo.SetActiveRecursively(true);

			// Invoke finds the method by name, so renaming useStayExplosionStageExplosionEffect
			// would silently stop the delayed effect.
			if(!SO_MobileLayer.checkStageAddExtraFire())
				Invoke("useStayExplosionStageExplosionEffect",0.5f);

		}else if(buildingType==BUILDING_TYPE.stopBuilding)
		{
			stopBuildingFireImpact=SO_Pool.instance.myImpactPool.useStopBuildingFire();
			stopBuildingFireImpact.play();
			// Reads fireList[0], so a stop building needs at least one child whose name contains
			// "fire".
			stopBuildingFireImpact.transform.position=fireList[0].transform.position;
			stopBuildingFireImpact.transform.rotation=fireList[0].transform.rotation;
			
		}else if(buildingType==BUILDING_TYPE.diaobao)
		{
			pillboxSelfObj.SetActiveRecursively(false);
			rotateObj.SetActiveRecursively(false);
					
			pillboxDamageObj.SetActiveRecursively(true);

			// Random.Range with ints excludes the upper bound, so the clip is diaobao1, diaobao2
			// or diaobao3.
			pillboxDamageObj.animation.Play(DIAOBAO_SELF+Random.Range(1,4));

            if (SO_MobileLayer.checkShineBackPanelHave())
                Invoke("blackHappened", 0.15f);
			
		}else if(buildingType==BUILDING_TYPE.baseBuilding)
		{
			// Swaps in the grey Diffuse copy that findMessage built for this building.
			baseBuildingGo.renderer.sharedMaterial=explosionBaseBuildingMaterial;
		}
	}
	
	/// <summary>
	/// Scans direct children only. Each child is tested against every substring, so one child can
	/// fill several slots, and a later match overwrites single references. fireList and
	/// explosionList are appended to and never cleared here, so a second call would add duplicates.
	/// </summary>
	public  void findMessage()
	{
		for(int i=0;i<transform.childCount;i++)
		{
			
			if(transform.GetChild(i).name.Contains(ROTATE))
			{
				rotateObj=transform.GetChild(i).gameObject;
			}
            if(transform.GetChild(i).name.ToLower().Contains(SHADOW))
            {
                buildingShadowGo = transform.GetChild(i).gameObject;
            }
			if(transform.GetChild(i).name.Contains(FIRE))
			{
				fireList.Add(transform.GetChild(i).gameObject);
			}
			if(transform.GetChild(i).name.Contains(SHOT_POSITION))
			{
				shotFromObj=transform.GetChild(i).gameObject;
			}
			if(transform.GetChild(i).name.Contains(EXPLOSION))
			{
				explosionList.Add(transform.GetChild(i).gameObject);
			}
			if(buildingType==BUILDING_TYPE.arrowHouse)
			{
				if(transform.GetChild(i).name.Contains(ARROW_HOUSE_PERSON))
				{
					arrowHousePersonGo=transform.GetChild(i).gameObject;
				}
				if(transform.GetChild(i).name.Contains(ARROW_HOUSE_HOUSE))
				{
					arrowHouseHouseGo=transform.GetChild(i).gameObject;
				}
				
			}else if(buildingType==BUILDING_TYPE.stopBuilding)
			{
				if(transform.GetChild(i).name.Contains(STOP_BUILDING))
				{
					stopBuildingGo=transform.GetChild(i).gameObject;
				}
			
			}else if(buildingType==BUILDING_TYPE.diaobao)
			{
				if(transform.GetChild(i).name.Contains(DIAOBAO_SELF))
				{
					pillboxSelfObj=transform.GetChild(i).gameObject;
				}
			}else if(buildingType==BUILDING_TYPE.baseBuilding)
			{
				if(transform.GetChild(i).name.Contains(BASE_BUILDING))
				{
					baseBuildingGo=transform.GetChild(i).gameObject;

					// Copying the material lets the grey 0.3 Diffuse look apply only to this
					// building, leaving the shared source material unchanged.
					explosionBaseBuildingMaterial=GameObject.Instantiate(baseBuildingGo.renderer.sharedMaterial)as Material;
					explosionBaseBuildingMaterial.shader=Shader.Find("Diffuse");
					explosionBaseBuildingMaterial.color= new Color(0.3f,0.3f,0.3f,1);

				}					
			}
		}
    }
	
	
	/// <summary>
	/// Must run after findMessage, because it reads arrowHouseHouseGo and buildingShadowGo, which
	/// findMessage sets.
	/// </summary>
	public  void handleMessage()
	{
		if(buildingType==BUILDING_TYPE.arrowHouse)
		{
			arrowHouseDamageGo=Resources.Load("Scene/Damage/g_house_3_damage")as GameObject;
			arrowHouseDamageGo=GameObject.Instantiate(arrowHouseDamageGo)as GameObject;
			arrowHouseDamageGo.transform.parent=transform;
			arrowHouseDamageGo.transform.localPosition=Vector3.zero;
			
			arrowHouseDamageGo.transform.rotation=arrowHouseHouseGo.transform.rotation;
			
			arrowHouseDamageGo.active=false;
			
		}else if(buildingType==BUILDING_TYPE.diaobao)
		{
			// The prefab path comes from the type index: typeIndex 3 loads
			// "Scene/Damage/dibao_posun_3".
			pillboxDamageObj=Resources.Load("Scene/Damage/"+"dibao_posun_"+typeIndex)as GameObject;
			pillboxDamageObj=GameObject.Instantiate(pillboxDamageObj)as GameObject;
				
			// The world scale is read before parenting, and dividing by the parent's x scale keeps
			// the world size the same. For example, a prefab of scale 1 under a building scaled
			// 1.3 gets local 1/1.3 ≈ 0.77.
			Vector3 oldScale=pillboxDamageObj.transform.lossyScale;
			
			pillboxDamageObj.transform.parent=transform;
			pillboxDamageObj.transform.localPosition=Vector3.zero;

			
			pillboxDamageObj.transform.localScale=oldScale/transform.transform.localScale.x;				
			
			pillboxDamageObj.transform.rotation=transform.rotation;
						
			pillboxDamageObj.SetActiveRecursively(false);	
			
		}


        // DestroyImmediate removes the shadow within this call, before any further setup runs.
        if (SO_MobileLayer.checkBuildingShadowDelete()&&buildingShadowGo!=null)
        {
            DestroyImmediate(buildingShadowGo);
        }

   
    }
    /// <summary>
    /// Cleanup for reuse: ends and clears all pooled effects and resets isFired so that smoke can
    /// start again on the next life.
    /// </summary>
    public override void haveDied()
    {
        haveDieCommonThing();
        for (int i = 0; i < explosionAIEffectList.Count; i++)
        {
            explosionAIEffectList[i].end();
        }
        for (int i = 0; i < fireParticleList.Count; i++)
        {
            fireParticleList[i].end();
        }
        explosionAIEffectList.Clear();
        fireParticleList.Clear();
        isFired = false;
        if (buildingType == BUILDING_TYPE.arrowHouse)
        {
            if (arrowHouseFireImapct != null)
            {
                arrowHouseFireImapct.end();
            }

            if (!SO_MobileLayer.checkAIChangeBigger())
            {
                // The whole hierarchy is reactivated to restore the children's flags, then the
                // root and the swapped-out parts are turned off again.
                gameObject.SetActiveRecursively(true);
                arrowHouseHouseGo.active = false;
                gameObject.active = false;

                arrowHousePersonGo.SetActiveRecursively(false);
            }

        }
        else if (buildingType == BUILDING_TYPE.stopBuilding)
        {
            if (stopBuildingFireImpact != null)
            {
                stopBuildingFireImpact.end();
            }
            // Puts back the materials saved in Update by child index, so the child order of
            // stopBuildingGo must not change in between. It then destroys the instanced died
            // material.
            if (stopBuildingOriginalMaterials.Count > 0)
            {
                for (int i = 0; i < stopBuildingOriginalMaterials.Count; i++)
                    stopBuildingGo.transform.GetChild(i).renderer.sharedMaterial = stopBuildingOriginalMaterials[i];
                Destroy(stopBuildingDiedMaterial);
                stopBuildingDiedMaterial = null;
                stopBuildingOriginalMaterials.Clear();
            }

        }
        else if (buildingType == BUILDING_TYPE.diaobao)
        {
            if (!SO_MobileLayer.checkAIChangeBigger())
            {
                gameObject.SetActiveRecursively(true);
                rotateObj.SetActiveRecursively(false);
                gameObject.active = false;

                pillboxSelfObj.SetActiveRecursively(false);
            }
        }
        else if (buildingType == BUILDING_TYPE.baseBuilding)
        {
            if (!SO_MobileLayer.checkAIChangeBigger())
                baseBuildingGo.active = true;

        }
    }
	/// <summary>
	/// Maps the type index to a kind: for example, 6 gives bigBuilding, a 5 s death stay and
	/// doubled health pixels. Indices with no branch keep nothing and 3 s. findMessage and
	/// handleMessage come last because both depend on buildingType.
	/// </summary>
	public  override void init(SO_Controler controler,int poolIndex,int typeIndex)
	{
		
		commonInit();
        
		this.controler=controler;
		this.poolIndex=poolIndex;
		
		showType=SHOW_TYPE.building;
		type=AI_Style.BUILDING_ARRAY[typeIndex];
		
		this.typeIndex=typeIndex;
	
		gameObject.name="building"+typeIndex+"_"+poolIndex;
		
		
		diedStayedTime=3;
		rotateSpeed=0.3f;
        addPowerPercent = 0.01f;

		if(typeIndex==2)
		{
			buildingType=BUILDING_TYPE.arrowHouse;
			diedStayedTime=6f;
			minHealthPixel = baseMinHealthPixel * 1.5f;
            maxHealthPixel = baseMaxHealthPixel * 1.5f;

		}else if(typeIndex==8)
		{
			buildingType=BUILDING_TYPE.stopPlane;
			diedStayedTime=4f;
            minHealthPixel = baseMinHealthPixel * 1.5f;
            maxHealthPixel = baseMaxHealthPixel * 1.5f;
		}
		else if(typeIndex==1 || typeIndex==3 || typeIndex==4)
		{
			buildingType=BUILDING_TYPE.diaobao;	
			diedStayedTime=4f;
            minHealthPixel = baseMinHealthPixel * 1.5f;
            maxHealthPixel = baseMaxHealthPixel * 1.5f;

			// handleMessage later divides by this 1.3 scale, so the pillbox damage model keeps its
			// prefab size.
			if(SO_MobileLayer.checkAIChangeBigger())
				transform.localScale*=1.3f;
		}else if(typeIndex==6)
		{
			buildingType=BUILDING_TYPE.bigBuilding;
			diedStayedTime=5f;
			minHealthPixel = baseMinHealthPixel * 2f;
            maxHealthPixel = baseMaxHealthPixel * 2f;

		}else if(typeIndex==7)
		{
			buildingType=BUILDING_TYPE.stopBuilding;
			diedStayedTime=6f;
			minHealthPixel = baseMinHealthPixel * 2f;
            maxHealthPixel = baseMaxHealthPixel * 2f;

		}else if(typeIndex==9)
		{
			buildingType=BUILDING_TYPE.baseBuilding;
			minHealthPixel = baseMinHealthPixel * 2f;
            maxHealthPixel = baseMaxHealthPixel * 2f;

		}
		
		findMessage();
		handleMessage();

	
	}
    /// <summary>
    /// Hides the damaged models again on respawn and turns a stop building back to its fixed yaw.
    /// </summary>
    public override void liveInit()
    {
        if (buildingType == BUILDING_TYPE.arrowHouse)
        {
            arrowHouseDamageGo.active = false;

        }
        else if (buildingType == BUILDING_TYPE.diaobao)
        {
            pillboxDamageObj.SetActiveRecursively(false);
        }
        else if (buildingType == BUILDING_TYPE.stopBuilding)
        {
            gameObject.transform.eulerAngles = new Vector3(0, 232.1323f, 0);

        }
    }
	/// <summary>
	/// Returns the turret's rotation when there is one, otherwise identity.
	/// </summary>
	public  override Quaternion nowRotateion()
	{
		if(rotateObj!=null)
		{
			return rotateObj.transform.rotation;
		}
        return Quaternion.identity;
	}
    public override void reduceHealth()
    {
        if (buildingType != BUILDING_TYPE.arrowHouse && buildingType != BUILDING_TYPE.stopBuilding)
        {
            // Example: allHealth 100 and nowHealth 70 give 0.3, which meets firePercent, so smoke
            // starts once.
            if ((allHealth - nowHealth) / allHealth >= firePercent)
            {
                if (!isFired)
                {
                    for (int i = 0; i < fireList.Count; i++)
                    {
                        AI_Impact temp = null;
                        if (!SO_MobileLayer.checkAISmokeNotHave())
                        {
                            // Only stopPlane and diaobao get smoke. Other kinds pass this block
                            // with null and still set isFired.
                            if (buildingType == BUILDING_TYPE.stopPlane || buildingType == BUILDING_TYPE.diaobao)
                            {
                                temp = SO_Pool.instance.myImpactPool.useTankSmokeEffect();
                            }
                            if (temp != null)
                            {
                                fireParticleList.Add(temp);
                                temp.transform.position = fireList[i].transform.position;
                            }
                        }
                    }

                    isFired = true;
                    for (int i = 0; i < fireParticleList.Count; i++)
                    {
                        fireParticleList[i].play();
                    }
                }
            }

        }
    }
    /// <summary>
    /// Turns the turret, or the archer of an arrow house, toward qua. When the yaw differs by at
    /// most 1 degree, it snaps and returns true. Slerp moves rotateSpeed*deltaTime of the way each
    /// frame, about 0.005 at 0.3 and 60 fps.
    /// </summary>
    public override bool rotate(Quaternion qua)
    {

        if (rotateObj != null)
        {
            if (!SO_MobileLayer.checkAIRotateSpeedUp())
            {
                rotateObj.transform.rotation = Quaternion.Slerp(rotateObj.transform.rotation, qua, rotateSpeed * Time.deltaTime);
            }
            else
            {
                rotateObj.transform.rotation = qua;
            }

            if (Mathf.Abs(rotateObj.transform.eulerAngles.y - qua.eulerAngles.y) <= 1)
            {
                rotateObj.transform.rotation = qua;
                return true;
            }
        }
        // When the turret has already aligned and returned, the archer is not turned on that
        // frame.
        if (buildingType == BUILDING_TYPE.arrowHouse && grounp_AI.coreAI.shotAimObj != null)
        {
            if (!SO_MobileLayer.checkAIRotateSpeedUp())
                arrowHousePersonGo.transform.rotation = Quaternion.Slerp(arrowHousePersonGo.transform.rotation, qua, rotateSpeed * Time.deltaTime);
            else
                arrowHousePersonGo.transform.rotation = qua;
            if (Mathf.Abs(arrowHousePersonGo.transform.eulerAngles.y - qua.eulerAngles.y) <= 1)
            {
                arrowHousePersonGo.transform.rotation = qua;
                return true;
            }

        }
        return false;
    }

	/// <summary>
	/// The turret follows a lerp driven by the caller's percent. The archer instead faces the aim
	/// target directly on the horizontal plane.
	/// </summary>
	public override void rotate(Quaternion start,Quaternion end,float percent)
	{		
		if(rotateObj!=null)
		{
			if(!SO_MobileLayer.checkAIRotateSpeedUp())
				rotateObj.transform.rotation=Quaternion.Lerp(start,end,percent);
			else
				rotateObj.transform.rotation=end;
		}
		if(buildingType==BUILDING_TYPE.arrowHouse && grounp_AI.coreAI.shotAimObj!=null)
		{
			arrowHousePersonGo.transform.rotation=Quaternion.LookRotation(new Vector3(grounp_AI.coreAI.shotAimObj.transform.position.x-arrowHousePersonGo.transform.position.x,0,
			grounp_AI.coreAI.shotAimObj.transform.position.z-arrowHousePersonGo.transform.position.z));
			
		}
    }
	public override void rotateRightNow(Quaternion qua)
	{
		if(rotateObj!=null)
		{
			rotateObj.transform.rotation=qua;
		}
		
	}
	
	/// <summary>
	/// Runs by Invoke 4 s after useStayExplosionStageExplosionEffect spawns the effect.
	/// </summary>
	public void stayExplosionStageImpactOver()
	{
		stayExplosionStageImpact.gameObject.SetActiveRecursively(false);
	}
	
	void Update () 
	{
		if(isDied && gameObject.active)
		{
            if (damageParticleIndex <= explosionAIEffectList.Count)
            {
                // Only one explosion plays per frame, each after (index−1)×0.4 s: the first after
                // > 0, the second after > 0.4, the third after > 0.8.
                if(Time.time-diedStartTime>(damageParticleIndex-1)*0.4f)
                {
                    explosionAIEffectList[damageParticleIndex - 1].play();
                    damageParticleIndex++;
                }
              
            }
			if(buildingType==BUILDING_TYPE.stopBuilding)
			{
				// The fade runs during the first half of diedStayedTime, which is 3 s for a stop
				// building with its 6 s stay.
				if(Time.time-diedStartTime<diedStayedTime/2)
				{
					if(stopBuildingDiedMaterial==null)
					{
						for(int i=0;i<stopBuildingGo.transform.childCount;i++)
							stopBuildingOriginalMaterials.Add(stopBuildingGo.transform.GetChild(i).renderer.sharedMaterial);
						// Reading .material creates an instance for child 0, which is then shared
						// to every child. haveDied destroys it.
						stopBuildingDiedMaterial=stopBuildingGo.transform.GetChild(0).renderer.material;
					
					    stopBuildingDiedMaterial.shader=Shader.Find("Diffuse");
					    for(int i=0;i<stopBuildingGo.transform.childCount;i++)
					    {
						    stopBuildingGo.transform.GetChild(i).renderer.sharedMaterial=stopBuildingDiedMaterial;
					    }
					}
					
					// Brightness falls linearly from 1 to 0.3. At 1.5 s of 3, it is 1−0.5×0.7 =
					// 0.65.
					stopBuildingDiedMaterial.color= new Color(1-(Time.time-diedStartTime)/(diedStayedTime/2)*0.7f,1-(Time.time-diedStartTime)/(diedStayedTime/2)*0.7f,1-(Time.time-diedStartTime)/(diedStayedTime/2)*0.7f,1.0f);
				}
			}
			
		}
    }
	
	public void  useStayExplosionStageExplosionEffect()
	{
		// The effect is raised by 30% of the house's bounding height.
		float addscale=arrowHouseHouseGo.renderer.bounds.size.y*0.3f;
		stayExplosionStageImpact=SO_Pool.instance.myImpactPool.useStayExplosionStageExplosionEffect(transform.position+new Vector3(0,addscale,0),SHOW_TYPE.arrowHouse);
		Invoke("stayExplosionStageImpactOver",4f);
	}
}
