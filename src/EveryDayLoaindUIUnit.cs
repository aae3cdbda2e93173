/*
 * Holds one inspector reference to a background object and has no behaviour.
 */
using UnityEngine;

public class EveryDayLoaindUIUnit : MonoBehaviour {

    public GameObject backgroundUI;

}
