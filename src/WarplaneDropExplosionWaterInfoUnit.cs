/*
 * Holds two GameObject references assigned in the inspector and has no behavior of its own.
 */
using UnityEngine;

public class WarplaneDropExplosionWaterInfoUnit : MonoBehaviour
{
    public GameObject middle;
    public GameObject circle;
}
