/*
 * Exposes setFalse, which deactivates this GameObject together with all of its children.
 */
using UnityEngine;
using System.Xml.Serialization;

public class IncidentAnimation : MonoBehaviour
{
    public void setFalse()
    {
        base.gameObject.SetActiveRecursively(false);
    }
}
