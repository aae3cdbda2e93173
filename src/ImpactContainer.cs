/*
 * Pools visual effects for destroyed enemies, with 23 kinds stored in aiEffectArray and addressed
 * by the private index fields. init sizes some pools from the level's AI creation counts and from
 * mobile-layer checks, then instantiates each prefab that many times, strips parts on lower
 * settings, parents the copies and deactivates them. The use methods hand out pooled instances in
 * rotation through getCommonAIEffect. The stage variants also choose a kind, play a sound,
 * position the effect and start it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class ImpactContainer : MonoBehaviour
{
    /// <summary>
    /// Every index field below must stay under this length.
    /// </summary>
    public const int AI_EFFECT_TYPE_COUNT = 23;
    /// <summary>
    /// Each of these fields is a slot in aiEffectArray. The hex values are ordinary indices: 0x16
    /// is 22, 0x15 is 21, 0x13 is 19, 0x12 is 18, 0x11 is 17 and 0x10 is 16.
    /// </summary>
    private int ARROW_HOUSE_EXPLOSION = 13;
    private int ARROW_HOUSE_FIRE = 8;
    public AIEffectObj[] aiEffectArray = new AIEffectObj[23];
    public Transform aiEffectParent;
    private int BASE_BUILDING_EXPLOSION = 0x16;
    private int BIG_BUILDING_EXPLOSION = 10;
    private int HOUSE_EXPLOSION = 12;
    private int HOUSE_FIRE = 1;
    private int PLANE_DROP_EXPLOSION = 5;
    private int PLANE_DROP_EXPLOSION_WATER = 6;
    private int PLANE_EXPLOSION = 3;
    private int PLANE_SMOKE = 0;
    private int SHIP_BIG_SMOKE = 0x15;
    private int SHIP_FOUR_EXPLOSION = 20;
    private int SHIP_ONE_EXPLOSION = 0x11;
    private int SHIP_SMOKE = 4;
    private int SHIP_THREE_EXPLOSION = 0x13;
    private int SHIP_TWO_EXPLOSION = 0x12;
    private int SMALL_STAGE_EXPLOSION = 7;
    private int STATION_CHANG_EXPLOSION = 15;
    private int STATION_JING_EXPLOSION = 0x10;
    private int STATION_YUAN_EXPLOSION = 14;
    private int STOP_BUILDING_FIRE = 11;
    private int TANK_EXPLOSION = 2;
    private int TANK_SMOKE = 9;

    /// <summary>
    /// The pool is handed out in rotation. The method returns the slot at index, moves index
    /// forward and wraps it to 0 once it reaches count. With count 2 the order is 0, 1, 0, 1, so a
    /// still-playing instance can be handed out again. If init sized a kind to 0, its list is empty
    /// and this lookup throws.
    /// </summary>
    public AI_Impact getCommonAIEffect(int arrayIndex)
    {
        AIEffectObj effectObj = this.aiEffectArray[arrayIndex];
        AI_Impact impact = this.aiEffectArray[arrayIndex].listObj[effectObj.index++];
        if (this.aiEffectArray[arrayIndex].index >= this.aiEffectArray[arrayIndex].count)
        {
            this.aiEffectArray[arrayIndex].index = 0;
        }
        return impact;
    }

    /// <summary>
    /// Each call appends more instances and never clears listObj, so run it once per container.
    /// </summary>
    public void init()
    {
        AI_ContainerCreatorCvsReader.AICreateDetail aiCreateList = AI_ContainerCreatorCvsReader.instance.AiCreateList;
        int planeCount = 0;
        for (int i = 0; i < aiCreateList.planeListCount.Count; i++)
        {
            planeCount += aiCreateList.planeListCount[i];
        }

        // With no planes in the level, all four plane pools are emptied. The use methods for those
        // kinds then throw.
        if (planeCount == 0)
        {
            this.aiEffectArray[this.PLANE_EXPLOSION].count = this.aiEffectArray[this.PLANE_SMOKE].count = this.aiEffectArray[this.PLANE_DROP_EXPLOSION_WATER].count = this.aiEffectArray[this.PLANE_DROP_EXPLOSION].count = 0;
        }
        else
        {
            // Example: 10 planes give int(4.0) + 1 = 5 smoke instances, and 3 planes give int(1.2)
            // + 1 = 2.
            this.aiEffectArray[this.PLANE_SMOKE].count = ((int) (planeCount * 0.4f)) + 1;
            this.aiEffectArray[this.PLANE_EXPLOSION].count = this.aiEffectArray[this.PLANE_DROP_EXPLOSION_WATER].count = this.aiEffectArray[this.PLANE_DROP_EXPLOSION].count = 2;
        }

        // shipListCount must have at least four entries.
        int shipOneCount = aiCreateList.shipListCount[0];
        int shipTwoCount = aiCreateList.shipListCount[1];
        int shipThreeCount = aiCreateList.shipListCount[2];
        int shipFourCount = aiCreateList.shipListCount[3];
        // Only ship types one and two feed the smoke pools. Example: 3 + 2 = 5 ships give int(2.0)
        // + 1 = 3 smoke and 4 big smoke.
        this.aiEffectArray[this.SHIP_SMOKE].count = ((int) ((shipOneCount + shipTwoCount) * 0.4f)) + 1;
        this.aiEffectArray[this.SHIP_BIG_SMOKE].count = ((int) ((shipOneCount + shipTwoCount) * 0.4f)) + 2;
        // A ship explosion count is set only when that type is present. Otherwise the count keeps
        // its inspector value.
        if (shipOneCount != 0)
        {
            this.aiEffectArray[this.SHIP_ONE_EXPLOSION].count = 4;
        }

        if (shipTwoCount != 0)
        {
            this.aiEffectArray[this.SHIP_TWO_EXPLOSION].count = 4;
        }

        if (shipThreeCount != 0)
        {
            this.aiEffectArray[this.SHIP_THREE_EXPLOSION].count = 2;
        }

        if (shipFourCount != 0)
        {
            this.aiEffectArray[this.SHIP_FOUR_EXPLOSION].count = 1;
        }

        // These checks run after the counts above, so they override them.
        if (SO_MobileLayer.checkAISmokeNotHave())
        {
            this.aiEffectArray[this.PLANE_SMOKE].count = this.aiEffectArray[this.TANK_SMOKE].count = this.aiEffectArray[this.SHIP_BIG_SMOKE].count = this.aiEffectArray[this.SHIP_SMOKE].count = 0;
        }

        if (SO_MobileLayer.checkStageAddExtraFire())
        {
            this.aiEffectArray[this.HOUSE_EXPLOSION].count = this.aiEffectArray[this.ARROW_HOUSE_EXPLOSION].count = 0;
        }

        if (SO_MobileLayer.checkStageDeleteAll())
        {
            this.aiEffectArray[this.SMALL_STAGE_EXPLOSION].count = this.aiEffectArray[this.STATION_CHANG_EXPLOSION].count = this.aiEffectArray[this.STATION_JING_EXPLOSION].count = this.aiEffectArray[this.STATION_YUAN_EXPLOSION].count = 0;
        }

        // Stripping happens before parenting. Each copy receives an AI_Impact that is initialised
        // and then deactivated along with its children.
        for (int j = 0; j < this.aiEffectArray.Length; j++)
        {
            for (int k = 0; k < this.aiEffectArray[j].count; k++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(this.aiEffectArray[j].baseObj) as GameObject;
                this.setEffectDueToMobile(gameObject, j);
                gameObject.transform.parent = this.aiEffectParent;
                AI_Impact impact = gameObject.AddComponent<AI_Impact>();
                impact.init();
                this.aiEffectArray[j].listObj.Add(impact);
                gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// On the stage-no-smoke setting this removes parts. For the listed building and plane kinds it
    /// destroys the first child. For ship, tank and plane-drop explosions it destroys the smoke and
    /// the light's Animation, then adds an ArmamentCycle with a 0.6 s lifetime to that light. For
    /// the water drop it destroys the circle. The splash check can then remove splash from
    /// plane-drop and ship explosions.
    /// </summary>
    public void setEffectDueToMobile(GameObject obj, int index)
    {
        if (SO_MobileLayer.checkStageExplosionNotHaveSmoke())
        {
            if (((((((((((index == this.HOUSE_FIRE) || (index == this.SMALL_STAGE_EXPLOSION)) || (index == this.ARROW_HOUSE_FIRE)) || (index == this.STATION_YUAN_EXPLOSION)) || (index == this.STATION_CHANG_EXPLOSION)) || (index == this.STATION_JING_EXPLOSION)) || (index == this.BASE_BUILDING_EXPLOSION)) || (index == this.PLANE_EXPLOSION)) || (index == this.PLANE_EXPLOSION)) || (index == this.BASE_BUILDING_EXPLOSION)))
            {
                UnityEngine.Object.DestroyImmediate(obj.transform.GetChild(0).gameObject);
            }
            else if (((index == this.SHIP_ONE_EXPLOSION) || (index == this.SHIP_TWO_EXPLOSION)) || ((index == this.SHIP_THREE_EXPLOSION) || (index == this.SHIP_FOUR_EXPLOSION)))
            {
                ShipExplosionInfoUnit component = obj.GetComponent<ShipExplosionInfoUnit>();
                UnityEngine.Object.DestroyImmediate(component.smoke);
                UnityEngine.Object.DestroyImmediate(component.shineLight.animation);
                ArmamentCycle shipCycle = component.shineLight.AddComponent<ArmamentCycle>();
                shipCycle.lifeTime = 0.6f;
            }
            else if (index == this.TANK_EXPLOSION)
            {
                TankExplosionInfoUnit tankUnit = obj.GetComponent<TankExplosionInfoUnit>();
                UnityEngine.Object.DestroyImmediate(tankUnit.smoke);
                UnityEngine.Object.DestroyImmediate(tankUnit.shineLight.animation);
                ArmamentCycle tankCycle = tankUnit.shineLight.AddComponent<ArmamentCycle>();
                tankCycle.lifeTime = 0.6f;
            }
            else if (index == this.PLANE_DROP_EXPLOSION)
            {
                WarplaneDropExplosionInfoUnit dropUnit = obj.GetComponent<WarplaneDropExplosionInfoUnit>();
                UnityEngine.Object.DestroyImmediate(dropUnit.smoke);
                UnityEngine.Object.DestroyImmediate(dropUnit.shineLight.animation);
                ArmamentCycle dropCycle = dropUnit.shineLight.AddComponent<ArmamentCycle>();
                dropCycle.lifeTime = 0.6f;
            }
            else if (index == this.PLANE_DROP_EXPLOSION_WATER)
            {
                WarplaneDropExplosionWaterInfoUnit waterUnit = obj.GetComponent<WarplaneDropExplosionWaterInfoUnit>();
                UnityEngine.Object.DestroyImmediate(waterUnit.circle);
            }
        }

        if (SO_MobileLayer.checkParticleNotHaveSplash())
        {
            if (index == this.PLANE_DROP_EXPLOSION)
            {
                WarplaneDropExplosionInfoUnit dropSplashUnit = obj.GetComponent<WarplaneDropExplosionInfoUnit>();
                UnityEngine.Object.DestroyImmediate(dropSplashUnit.splash);
                // Returning here skips the ship check, which cannot match a plane-drop index
                // anyway.
                return;
            }

            if (((index == this.SHIP_ONE_EXPLOSION) || (index == this.SHIP_TWO_EXPLOSION)) || ((index == this.SHIP_THREE_EXPLOSION) || (index == this.SHIP_FOUR_EXPLOSION)))
            {
                ShipExplosionInfoUnit shipSplashUnit = obj.GetComponent<ShipExplosionInfoUnit>();
                UnityEngine.Object.DestroyImmediate(shipSplashUnit.splash);
            }
        }
    }

    public AI_Impact useBaseBuildingExplosion()
    {
        return this.getCommonAIEffect(this.BASE_BUILDING_EXPLOSION);
    }

    public AI_Impact useBigBuildingExplosion()
    {
        return this.getCommonAIEffect(this.BIG_BUILDING_EXPLOSION);
    }

    public AI_Impact useHouseFireEffect()
    {
        return this.getCommonAIEffect(this.HOUSE_FIRE);
    }

    public AI_Impact usePlaneDropExplosion()
    {
        return this.getCommonAIEffect(this.PLANE_DROP_EXPLOSION);
    }

    public AI_Impact usePlaneDropExplosionWater()
    {
        return this.getCommonAIEffect(this.PLANE_DROP_EXPLOSION_WATER);
    }

    public AI_Impact usePlaneExplosion()
    {
        return this.getCommonAIEffect(this.PLANE_EXPLOSION);
    }

    public AI_Impact usePlaneSmokeEffect()
    {
        return this.getCommonAIEffect(this.PLANE_SMOKE);
    }

    public AI_Impact useShipBigSmoke()
    {
        return this.getCommonAIEffect(this.SHIP_BIG_SMOKE);
    }

    public AI_Impact useShipFourExplosion()
    {
        return this.getCommonAIEffect(this.SHIP_FOUR_EXPLOSION);
    }

    public AI_Impact useShipOneExplosion()
    {
        return this.getCommonAIEffect(this.SHIP_ONE_EXPLOSION);
    }

    public AI_Impact useShipSmoke()
    {
        return this.getCommonAIEffect(this.SHIP_SMOKE);
    }

    public AI_Impact useShipThreeExplosion()
    {
        return this.getCommonAIEffect(this.SHIP_THREE_EXPLOSION);
    }

    public AI_Impact useShipTwoExplosion()
    {
        return this.getCommonAIEffect(this.SHIP_TWO_EXPLOSION);
    }

    /// <summary>
    /// This overload uses percent 0 and an empty name. With an empty name, a station falls through
    /// to the CHANG explosion.
    /// </summary>
    public AI_Impact useStageExplosionEffect(Vector3 position, Base_AI.SHOW_TYPE type)
    {
        return this.useStageExplosionEffect(position, type, 0f);
    }

    public AI_Impact useStageExplosionEffect(Vector3 position, Base_AI.SHOW_TYPE type, float percent)
    {
        return this.useStageExplosionEffect(position, type, percent, string.Empty);
    }

    public AI_Impact useStageExplosionEffect(Vector3 position, Base_AI.SHOW_TYPE type, float percent, string name)
    {
        AI_Impact commonAIEffect = null;
        // Any show type other than box, house, arrowHouse or station plays no sound and returns
        // null.
        switch (type)
        {
            case Base_AI.SHOW_TYPE.box:
                // The volume call receives the distance from the effect to the player's plane
                // parent.
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_SMALL_BUILDING_EXPLOSION, Vector3.Distance(position, SO_Plane.instance.planeParent.transform.position));
                commonAIEffect = this.getCommonAIEffect(this.SMALL_STAGE_EXPLOSION);
                tinyBoxExplosion explosion = commonAIEffect.GetComponent<tinyBoxExplosion>();
                // percent scales the box effect linearly. Example: 0.5 gives fire size 37.5, speed
                // 22.5 and smoke size 30. The smoke check matters because a mobile setting may
                // have destroyed the smoke.
                explosion.fire.startSize = 25f + (25f * percent);
                explosion.fire.startSpeed = 15f + (15f * percent);
                if (explosion.smoke != null)
                {
                    explosion.smoke.startSize = 20f + (20f * percent);
                }
                break;

            case Base_AI.SHOW_TYPE.house:
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_BIG_BUILDING_EXPLOSION, Vector3.Distance(position, SO_Plane.instance.planeParent.transform.position));
                commonAIEffect = this.getCommonAIEffect(this.HOUSE_FIRE);
                break;

            case Base_AI.SHOW_TYPE.arrowHouse:
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_SMALL_BUILDING_EXPLOSION, Vector3.Distance(position, SO_Plane.instance.planeParent.transform.position));
                commonAIEffect = this.getCommonAIEffect(this.ARROW_HOUSE_FIRE);
                break;

            case Base_AI.SHOW_TYPE.station:
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_BIG_BUILDING_EXPLOSION, Vector3.Distance(position, SO_Plane.instance.planeParent.transform.position));
                // The name is tested in order: a name containing "yuanyouguang1" gives YUAN,
                // otherwise one containing "youzhan" gives JING, and anything else gives CHANG.
                if (!name.Contains("yuanyouguang1"))
                {
                    if (name.Contains("youzhan"))
                    {
                        commonAIEffect = this.getCommonAIEffect(this.STATION_JING_EXPLOSION);
                    }
                    else
                    {
                        commonAIEffect = this.getCommonAIEffect(this.STATION_CHANG_EXPLOSION);
                    }
                }
                else
                {
                    commonAIEffect = this.getCommonAIEffect(this.STATION_YUAN_EXPLOSION);
                }
                break;
        }

        if (commonAIEffect != null)
        {
            commonAIEffect.transform.position = position;
            commonAIEffect.play();
        }

        return commonAIEffect;
    }

    /// <summary>
    /// Unlike useStageExplosionEffect, this plays no sound and handles only house and arrowHouse,
    /// returning null for any other type.
    /// </summary>
    public AI_Impact useStayExplosionStageExplosionEffect(Vector3 position, Base_AI.SHOW_TYPE type)
    {
        AI_Impact commonAIEffect = null;
        switch (type)
        {
            case Base_AI.SHOW_TYPE.house:
                commonAIEffect = this.getCommonAIEffect(this.HOUSE_EXPLOSION);
                break;

            case Base_AI.SHOW_TYPE.arrowHouse:
                commonAIEffect = this.getCommonAIEffect(this.ARROW_HOUSE_EXPLOSION);
                break;
        }

        if (commonAIEffect != null)
        {
            commonAIEffect.transform.position = position;
            commonAIEffect.play();
        }

        return commonAIEffect;
    }

    public AI_Impact useStopBuildingFire()
    {
        return this.getCommonAIEffect(this.STOP_BUILDING_FIRE);
    }

    public AI_Impact useTankExplosion()
    {
        return this.getCommonAIEffect(this.TANK_EXPLOSION);
    }

    public AI_Impact useTankSmokeEffect()
    {
        return this.getCommonAIEffect(this.TANK_SMOKE);
    }

    /// <summary>
    /// baseObj is the prefab to copy, count is the pool size (10 unless changed), index is the next
    /// slot to hand out and listObj holds the instances.
    /// </summary>
    [Serializable]
    public class AIEffectObj
    {
        public GameObject baseObj;
        public int count = 10;
        public int index;
        public List<AI_Impact> listObj = new List<AI_Impact>();
    }
}
