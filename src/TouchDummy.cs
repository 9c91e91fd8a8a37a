/*
 * Shows the screen positions of the first two touches as on-screen labels. Update samples Input
 * every frame and sets a position to zero when that touch is absent, and OnGUI draws one line per
 * active touch.
 */
using System;

using UnityEngine;

[System.Serializable]
public class TouchDummy : MonoBehaviour
{
	private Vector2 touchPos0;
	private Vector2 touchPos1;
	private int touchCount;
	
	public virtual void OnGUI ()
	{
		if(touchCount >= 1) GUI.Label(new Rect(5,40,1500,20), "TouchPos[0]: "+touchPos0.x+" / "+touchPos0.y);
		if(touchCount >= 2) GUI.Label(new Rect(5,80,1500,20), "TouchPos[1]: "+touchPos1.x+" / "+touchPos1.y);
	}
	
	public virtual void Update ()
	{
		touchCount = Input.touchCount;
		
		if(touchCount >= 1) touchPos0 = Input.GetTouch(0).position;
		else touchPos0 = new Vector2(0,0);
		
		if(touchCount >= 2) touchPos1 = Input.GetTouch(1).position;
		else touchPos1 = new Vector2(0,0);
	}
}
