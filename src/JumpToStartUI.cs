/*
 * On Awake this calls hideFakeLoading, which does nothing, and on Start it initialises the
 * UI_Started singleton.
 */
using UnityEngine;
using System.Xml.Serialization;

public class JumpToStartUI : MonoBehaviour
{
    private void Awake()
    {
        this.hideFakeLoading();
    }

    private void hideFakeLoading()
    {
    }

    private void Start()
    {
        UI_Started.instance.init();
    }
}
