/*
 * On start, runs the complex border setup if any child's name contains "complex", and the simple
 * one otherwise.
 */
using UnityEngine;
/// <summary>
/// 配置Border信息.
/// </summary>
public class BorderTool : MonoBehaviour
{

    public BorderToolDifficult boundsToolComplex;
    public BorderToolEasy boundsToolSimple;

    // Use this for initialization
    void Start()
    {
        // Lets the player keep updating while its window is out of focus.
        Application.runInBackground = true;

        bool isComplex = false;
        for (int m = 0; m < transform.childCount; m++)
        {
            if (transform.GetChild(m).name.Contains("complex"))
            {
                isComplex = true;
            }
        }
        if (isComplex)
        {
            boundsToolComplex.boundsInit();
        }
        else
        {
            boundsToolSimple.boundsInit();
        }
    }
}
