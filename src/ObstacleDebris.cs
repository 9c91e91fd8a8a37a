/*
 * Plays the landing sound once, when the debris first reaches height 0 with sound on and time
 * scale below 15, and destroys the object once it sinks below -4.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleDebris : MonoBehaviour 
{
	private bool hitGround;

	public virtual void Update()
	{
		//Sound
		if(transform.position.y <= 0 && !hitGround)
		{
			if( (MenuGameVars.oMenuSound) && ( (Time.timeScale < 15) ) ) audio.Play();
			hitGround = true;
		}
		//Instanz löschen
		if(transform.position.y < -4) Destroy(gameObject);
	}


	public virtual void Main() {}
}
