/*
 * Drives a radar display: each frame the empty checkInRadar runs and the plane-direction marker
 * turns against the plane's yaw. Two factory methods clone hidden enemy and friendly template
 * markers, placing each clone under the template's own parent and at its position.
 */
using UnityEngine;

public class SO_Radiu : MonoBehaviour {

	public SO_Controler controler;

	public GameObject radarPlaneDir;
	public GameObject radarBoundDir;

	public GameObject radarFriendlyTarget;
	public GameObject radarEnemyTarget;



	public void checkInRadar(){
	}

	public GameObject getEnemyRadarAim(){
		// The template is switched on only while it is copied, so the clone starts active while
		// the template itself stays hidden afterwards.
		radarEnemyTarget.gameObject.active = true;

		GameObject newEnemy = Instantiate (radarEnemyTarget) as GameObject;
		newEnemy.transform.parent = radarEnemyTarget.transform.parent;
		newEnemy.transform.position = radarEnemyTarget.transform.position;

		radarEnemyTarget.gameObject.active = false;


		return newEnemy;
	}

	public GameObject getFriendlyRadarAim(){
		radarFriendlyTarget.gameObject.active = true;

		GameObject newFriendly = Instantiate (radarFriendlyTarget) as GameObject;
		newFriendly.transform.parent = radarFriendlyTarget.transform.parent;
		newFriendly.transform.position = radarFriendlyTarget.transform.position;

		radarFriendlyTarget.gameObject.active = false;


		return newFriendly;
	}




	public void setRoate(){
		// Keeps the marker's x and y and sets its z roll to the negated yaw of the plane's parent,
		// so a yaw of 30 gives a roll of -30.
		radarPlaneDir.transform.localEulerAngles = new Vector3 (radarPlaneDir.transform.localEulerAngles.x , radarPlaneDir.transform.localEulerAngles.y ,-controler.so_plane.planeParent.transform.localEulerAngles.y);
	}


	void Update () {
		checkInRadar ();
		setRoate ();
	}
}
