/*
 * Blends the renderer's material from ColorStart toward ColorEnd over fade seconds after Start; a
 * fade of zero or less never touches the material.
 */
using UnityEngine;

/// <summary>
/// Farbe als Schrotkugel.
/// </summary>

[System.Serializable]
public class SchrotColor : MonoBehaviour {

	public float fade = 0.5f;
	public Material ColorStart;
	public Material ColorEnd;
	
	private float lTimer;

	void Start () {
		lTimer = Time.time;
	}

	void Update () {
	
		if(fade > 0) {
			float lerp;
			
			if(Time.time - lTimer < 0.1f)
				lerp = 1;
			else {
				lerp = (Time.time - lTimer) / fade;
				if(lerp > 1)
					lerp = 1;
			}
		
			renderer.material.Lerp(ColorStart, ColorEnd, lerp);
		}
		
	}
	
	void Main () {
		
	}
	
}
