/*
 * A SO_Weapon subtype that adds no members; all its behaviour is inherited.
 */
using UnityEngine;

public class SO_SpeedUp : SO_Weapon {

}
