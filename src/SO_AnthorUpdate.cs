/*
 * On start, enables this object's UIAnchor, if any, so it keeps re-anchoring instead of running
 * once.
 */
using UnityEngine;

public class SO_AnthorUpdate : MonoBehaviour {

	void Start () {
        UIAnchor uiAn = gameObject.GetComponent<UIAnchor>();
        if(uiAn != null)
        {
            uiAn.enabled = true;
            uiAn.runOnlyOnce = false;
        }


    }
}
