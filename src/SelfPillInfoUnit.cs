/*
 * Holds two object references, inner and shine, with no behaviour of its own.
 */
using UnityEngine;

public class SelfPillInfoUnit : MonoBehaviour
{
    public GameObject inner;

    public GameObject shine;
}
