using UnityEngine;

public class SO_RayRotate : MonoBehaviour {

	public float speed = 5;



	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second around the local Y axis, independent of frame rate.
		transform.Rotate (new Vector3 (0,Time.deltaTime * speed,0));
	}
}
