using UnityEngine;

/// <summary>
/// A pooled unit effect (explosion, smoke, fire). play shows it and restarts its particles and
/// animations, end stops and hides it. An effect with no looping particles hides itself after its
/// longest particle lifetime, since one-shot users never call end.
/// </summary>
public class AI_Impact : MonoBehaviour
{
	public ParticleSystem[] particleArray;
	public Animation[] animationArray;
	public float lifeTime;

	public void init()
	{
		particleArray = GetComponentsInChildren<ParticleSystem>(true);
		animationArray = GetComponentsInChildren<Animation>(true);
		lifeTime = 0;
		for (int i = 0; i < particleArray.Length; i++)
		{
			if (particleArray[i].loop)
			{
				lifeTime = 0;
				break;
			}
			if (particleArray[i].startLifetime > lifeTime)
			{
				lifeTime = particleArray[i].startLifetime;
			}
		}
	}

	public void play()
	{
		CancelInvoke("end");
		gameObject.SetActiveRecursively(true);
		for (int i = 0; i < particleArray.Length; i++)
		{
			particleArray[i].Clear();
			particleArray[i].Play();
		}
		for (int i = 0; i < animationArray.Length; i++)
		{
			animationArray[i].Play();
		}
		if (lifeTime > 0)
		{
			Invoke("end", lifeTime);
		}
	}

	public void end()
	{
		CancelInvoke("end");
		for (int i = 0; i < particleArray.Length; i++)
		{
			particleArray[i].Stop();
		}
		gameObject.SetActiveRecursively(false);
	}
}
