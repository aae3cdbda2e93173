/*
 * In Awake, disables a UIStretch on the same GameObject when one is present.
 */
using UnityEngine;

public class StretchNoEffect : MonoBehaviour
{
    public StretchNoEffect()
    {
    }

    private void Awake()
    {
        UIStretch component = base.gameObject.GetComponent<UIStretch>();
        if (component != null)
        {
            component.enabled = false;
        }
    }
}
