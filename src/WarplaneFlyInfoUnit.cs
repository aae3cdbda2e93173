/*
 * Holds six GameObject slots that WarplaneFly copies after instantiating a loaded prefab.
 */
using UnityEngine;

public class WarplaneFlyInfoUnit : MonoBehaviour
{
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("planeArray")]
    public GameObject[] warplaneGoArr = new GameObject[6];
}
