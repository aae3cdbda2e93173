using UnityEngine;

/// <summary>
/// A destructible scene prop under the level's "stage" object (oil tanks, oil wells, houses,
/// boxes). Weapons that hit its collider lower its health; at zero it explodes and is hidden.
/// </summary>
public class Stage_AI : MonoBehaviour
{
	public Base_AI.SHOW_TYPE myType;
	public bool isParent;
	public float health;
	public bool isDied;

	public void init(SO_Controler controler)
	{
		string stageName = gameObject.name;
		if (stageName.Contains("changyouguang") || stageName.Contains("yuanyouguang") || stageName.Contains("youtian"))
		{
			myType = Base_AI.SHOW_TYPE.station;
			health = 300;
		}
		else if (stageName.Contains("g_house"))
		{
			myType = Base_AI.SHOW_TYPE.house;
			health = 200;
		}
		else
		{
			myType = Base_AI.SHOW_TYPE.box;
			health = 100;
		}
		// An animated station (an oil well) is kept out of static batching by SO_Scene.
		isParent = GetComponentsInChildren<Animation>(true).Length > 0;
		isDied = false;
	}

	public void explosion(float damage)
	{
		if (isDied)
			return;
		health -= damage;
		if (health <= 0)
		{
			isDied = true;
			Vector3 position = transform.position;
			SO_Pool.instance.myImpactPool.useStageExplosionEffect(position, myType, 0f, gameObject.name);
			if (myType == Base_AI.SHOW_TYPE.house && !SO_MobileLayer.checkStageAddExtraFire())
			{
				SO_Pool.instance.myImpactPool.useStayExplosionStageExplosionEffect(position, myType);
			}
			gameObject.SetActiveRecursively(false);
		}
	}
}
