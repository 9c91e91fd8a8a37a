/*
 * Shows frames per second at the top left, taking a fresh 1/deltaTime sample at most once every
 * Refresh seconds.
 */
using UnityEngine;

public class ShowFrames : MonoBehaviour {
	
	private int FPS = -1;
	public float Refresh = 0.25f;
	
	private float merkerUpdate;
	
	
	public void OnGUI() {

		if(merkerUpdate + Refresh < Time.time){
			FPS = Mathf.FloorToInt(1f / Time.deltaTime);
			merkerUpdate = Time.time;
		}
	
		GUI.Label( new Rect (10, 10, 150, 20), "FPS: " + FPS);
	}

}
