/*
 * Holds four GameObject references assigned in the inspector and has no behavior of its own.
 */
using UnityEngine;

public class WarplaneDropExplosionInfoUnit : MonoBehaviour
{
    public GameObject shineLight;
    public GameObject splash;
    public GameObject fire;
    public GameObject smoke;
}
