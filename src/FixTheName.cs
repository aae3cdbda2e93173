using UnityEngine;

/// <summary>
/// Because this runs in edit mode, Update renames the object in the editor too, and Start resets
/// the name to "child".
/// </summary>
[ExecuteInEditMode]
public class FixTheName : MonoBehaviour {

   // 使该变量可设置名字
    public string strName;
    // Use this for initialization
    void Start()
    {
        strName = "child";
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.name = this.strName;
    }
}
