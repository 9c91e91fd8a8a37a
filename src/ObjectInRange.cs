/*
 * Moves its object along z until exactly one of two marker objects is visible, then stores that z
 * in MenuGameVars. Once the search is done, later Awake calls reuse the stored z; before that,
 * Reset starts from CamPosDefault with both markers active. Update steps forward by CamStepIn
 * while both markers are seen and back by CamStepOut while neither is. When only one is seen it
 * hides both markers and disables itself. Setting sleep stops the search.
 */
using System;

using UnityEngine;

[System.Serializable]
public class ObjectInRange : MonoBehaviour
{
	public GameObject InRange;
	public GameObject OutRange;
	public float CamPosDefault = -4.25f;
	public float CamStepIn = 0.3f;
	public float CamStepOut = 0.5f;
	public bool sleep = false;

	public virtual void Awake ()
	{
		if(MenuGameVars.objectInRangeDone)
		{
			Vector3 pos = transform.position;
			pos.z = MenuGameVars.MenuCameraDist;
			transform.position = pos;
			enabled = false;
		}
		else Reset();
	}

	public virtual void Reset ()
	{
		if(!sleep)
		{
			MenuGameVars.objectInRangeDone = false;
			Vector3 pos = transform.position;
			pos.z = CamPosDefault;
			transform.position = pos;
			InRange.active = true;
			OutRange.active = true;
			enabled = true;
		}
	}

	public virtual void Update ()
	{
		if(sleep)
		{
			enabled = false;
			return;
		}

		if(InRange.renderer.isVisible && OutRange.renderer.isVisible)
		{
			Vector3 pos = transform.position;
			pos.z += CamStepIn;
			transform.position = pos;
		}
		else if(!InRange.renderer.isVisible && !OutRange.renderer.isVisible )
		{
			Vector3 pos = transform.position;
			pos.z -= CamStepOut;
			transform.position = pos;
		}
		else
		{
			InRange.active = false;
			OutRange.active = false;
			enabled = false;
			
			MenuGameVars.objectInRangeDone = true;
			MenuGameVars.MenuCameraDist = transform.position.z;
		}
	}
}
