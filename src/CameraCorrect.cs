/*
 * Sets the orthographic size to 10 at 16:9 and shrinks it for wider screens.
 */
using UnityEngine;

public class CameraCorrect : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        camera.orthographicSize = 1280f / (((float)Screen.width / ((float)Screen.height/720f))) * 10f;

	}
}
