/*
 * At start, it adds a GroupProduct to every direct child that has a GroupCreate. It then links
 * that GroupCreate and the scene object named "PlaneParent", which is looked up once for each such
 * child.
 */
using UnityEngine;


public class GroupAll : MonoBehaviour
{
    private void Start()
    {
        for (int i = 0; i < base.transform.childCount; i++)
        {
            GroupCreate component =
                base.transform.GetChild(i).GetComponent<GroupCreate>();
            if (component != null)
            {
                GroupProduct newComponent =
                    base.transform.GetChild(i).gameObject.AddComponent<GroupProduct>();
                newComponent.grounpCreate = component;
                newComponent.warplane =
                    GameObject.Find("PlaneParent");
            }
        }

    }

    private void Update()
    {
    }
}
