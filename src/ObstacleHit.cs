/*
 * Turns an impact flag into effects. When something sets isHit, the next Update spawns smoke and a
 * burst of spinning debris at the einschlag point, then plays the impact sound.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleHit : MonoBehaviour 
{
	public ObstacleHit()
	{
		amountOfDebries = 8;
	}

	public virtual void Update()
	{
		if(isHit)
		{
			//Smoke
			Instantiate(SmokeParticle, einschlag.position, Quaternion.identity);
			// The flag is cleared right away, so each setting of isHit produces one burst.
			isHit = false;
			//Debries
			GameObject debrie= null;
			for(int i = 0; i < amountOfDebries;i++)
			{
				debrie = (GameObject)Instantiate(Debries, einschlag.position, Quaternion.identity);
				// Integer Random.Range excludes its maximum. The sideways force is therefore -250
				// to 249, and the z component is always negative, from -150 to -51.
				debrie.rigidbody.AddRelativeForce(Random.Range(-250,250),Random.Range(-15,250),Random.Range(-150,-50));
				debrie.rigidbody.AddRelativeTorque(Random.Range(1500,5000),Random.Range(1500,5000),0);
			}
			//Sound
			if( (EinschlagSound)  && (MenuGameVars.oMenuSound) ) audio.PlayOneShot(EinschlagSound);
		}
	}


	public ParticleEmitter SmokeParticle;
	public GameObject Debries;
	public Transform einschlag;
	public int amountOfDebries;
	public AudioClip EinschlagSound;
	public bool isHit;
	public virtual void Main() {}
}
