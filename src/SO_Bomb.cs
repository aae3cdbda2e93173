/*
 * A weapon subclass that adds a tilt-angle field; its shot and frame methods do nothing.
 */
using UnityEngine;

public class SO_Bomb : SO_Weapon
{
    public float titlAngle;

    public SO_Bomb()
    {
    }

    public void shotBomb()
    {
    }

    public void startShotBomb(Vector3 velDir, Vector3 startPosition, Vector3 dirVec)
    {
    }

    private void Update()
    {
    }
}
