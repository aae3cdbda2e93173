/*
 * Rocket impact type that inherits all behaviour from ArmamentImpact unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RoquetteImpact : ArmamentImpact
{
}
