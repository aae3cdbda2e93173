/*
 * While isUse is true, it clones boundsGo and names the clone after the group. It tints the
 * clone's material with a random translucent colour. Then, every frame, it centres the clone on
 * the group's coreAI and scales it to twice myGroupFight.attackDistance.
 */
using UnityEngine;

public class GroupBounds_AI : MonoBehaviour
{
    [UnityEngine.Serialization.FormerlySerializedAs("bounds")]
    public GameObject boundsGo;

    public Group_AI grounpAI;

    private bool isUse;

    private void Start()
    {
        if (this.isUse)
        {
            this.boundsGo = Object.Instantiate(this.boundsGo) as GameObject;
            this.boundsGo.name = this.grounpAI.name;
            Material material = this.boundsGo.renderer.material;
            // Each RGB channel is drawn from 1 to 200 and divided by 255, giving about 0.004 to
            // 0.78. Alpha is fixed at 150/255, about 0.59.
            Color color = new Color(Random.Range(1f, 200f)/255f,
                Random.Range(1f, 200f)/255f, Random.Range(1f, 200f)/255f,
                150f/255f);
            material.SetColor("_BaseColor", color);
            material.SetColor("_ReflectionColor", color);
        }

    }

    private void Update()
    {
        if (this.isUse && (this.grounpAI.coreAI != null))
        {
            this.boundsGo.transform.position = this.grounpAI.coreAI.transform.position;
            // The scale is twice attackDistance on every axis, so a unit-size bounds mesh matches
            // the attack radius.
            this.boundsGo.transform.localScale = new Vector3(this.grounpAI.myGroupFight.attackDistance*2,
                this.grounpAI.myGroupFight.attackDistance*2,
                this.grounpAI.myGroupFight.attackDistance*2);
        }

    }
}
