/*
 * Routes trigger contacts to the controller's pick-up and target-place systems. Entering and
 * staying both call enter, so both checks run on every overlapping frame; leaving runs only the
 * aim-place exit check.
 */
using UnityEngine;

public class WarplaneTrigger : MonoBehaviour
{
	public SO_Controler controler;
	
	public void enter (GameObject obj)
	{
		if (controler.so_pickUp.checkCanPickUp (obj)) {
			controler.so_pickUp.pickUp (obj);
		}
		if (controler.so_targetPlace.checkCanReachAimPlace (obj)) {
			controler.so_targetPlace.reachAimPlace (obj);
		}
	}
	
	public void exit (GameObject obj)
	{
		if (controler.so_targetPlace.checkCanExitReachAimPlace (obj)) {
			controler.so_targetPlace.exitAimPlace (obj);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		enter (other.gameObject);
	}
	
	void OnTriggerExit (Collider other)
	{
		exit (other.gameObject);
	}
	
	void OnTriggerStay (Collider other)
	{
		enter (other.gameObject);
	}
}
