/*
 * Data-only component holding three inspector-assigned object references: shinePanel, smoke and
 * splash.
 */
using UnityEngine;

public class LineDejectileParticleUnit : MonoBehaviour {
	
	public GameObject shinePanel;
	
	public GameObject smoke;
	
	public GameObject splash;
}
