/*
 * Holds the fire, smoke, light and splash objects of a ship explosion; it has no logic.
 */
using UnityEngine;

public class ShipExplosionInfoUnit : MonoBehaviour
{
    public GameObject fire;

    public GameObject smoke;

    public GameObject shineLight;

    public GameObject splash;
}
