/*
 * Picks one of two materials at start, plays its sound on first reaching height 0, and destroys
 * the object below -20.
 */
using UnityEngine;

/// <summary>
/// Trümmerstueck beim Zerbrechen der Scheibe.
/// </summary>
[System.Serializable]
public class DiscDebris : MonoBehaviour {
	
	private bool hitGround = false;
	public bool doveFirstMaterial = false;
	public Material[] ColorOrder;
	
	void Start () {
		
		if(doveFirstMaterial)
			renderer.material = ColorOrder[0];
		else
			renderer.material = ColorOrder[1];
		
	}
	
	//update, for destroy
	void Update () {

		// hitGround is set even when the sound is skipped, so the sound is never tried later.
		if(transform.position.y <= 0 && hitGround == false) {
			if(MenuGameVars.oMenuSound && Time.timeScale < 15)
				audio.Play();
			hitGround = true;
		}
	
		if(transform.position.y < -20)
			Destroy(gameObject);
	}

	void Main () {
		
	}
	
}
