/*
 * Publishes the last component to run Awake through a static field; init does nothing.
 */
using UnityEngine;

public class EnvironmentUI : MonoBehaviour {

    public static EnvironmentUI instance;

    void Awake()
    {
        instance = this;
    }

    public void init()
    {
    }
}
