/*
 * A bomb impact that inherits all of ArmamentImpact's behaviour unchanged.
 */
using UnityEngine;

public class BombImpact : ArmamentImpact
{



}
