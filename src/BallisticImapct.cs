/*
 * Subclass of ArmamentImpact that adds nothing beyond a constructor calling base.
 */
using UnityEngine;

public class BallisticImapct : ArmamentImpact
{
    public BallisticImapct() : base() { }
}
