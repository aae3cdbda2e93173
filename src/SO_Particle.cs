/*
 * Plays the coin or health pickup particle effect through a static instance set in Awake; each
 * call activates the effect, clears it and restarts it.
 */
using UnityEngine;

public class SO_Particle : MonoBehaviour {
	public ParticleSystem addHealthPar;
	public ParticleSystem addCoinPar;
	public static SO_Particle instance;

	public void addCoin(){
		addCoinPar.gameObject.active = true;
		addCoinPar.Clear();
		addCoinPar.Play();
	}

	public void addHealth(){
		addHealthPar.gameObject.active = true;
		addHealthPar.Clear();
		addHealthPar.Play();
	}

	void Awake(){
		instance = this;
	}
}
