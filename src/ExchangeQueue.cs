/*
 * When the component starts, it sets both assigned materials to render queue 3000.
 */
using UnityEngine;

public class ExchangeQueue :MonoBehaviour 
{
    public Material shadowQueue1;
    public Material shadowQueue2;

    void Start()
    {
        shadowQueue1.renderQueue = 3000;
        shadowQueue2.renderQueue = 3000;
    }
}   
