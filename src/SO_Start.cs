/*
 * Caches the cosine and sine of the start object's Y rotation; call init first, once
 * controler.so_scene is set.
 */
using UnityEngine;

public class SO_Start : MonoBehaviour {

	public SO_Controler controler;

	public GameObject sceneObj;
	public GameObject start;

	public float cosStart;
	public float sinStart;

	public void getMathf()
	{
		// sin(90°−y) equals cos(y): y = 30 gives cosStart ≈ 0.866 and sinStart = 0.5.
		cosStart=Mathf.Sin((90-start.transform.localEulerAngles.y)*Mathf.PI/180);
		sinStart=Mathf.Cos((90-start.transform.localEulerAngles.y)*Mathf.PI/180);
	}

	public void init()
	{
		sceneObj = controler.so_scene.mapParentGo;
		start = controler.so_scene.startGo;
		getMathf ();
	}
}
