/*
 * Writes MenuGameVars.sVersion into every TextMesh on this object and its children once, at start.
 */
using System;

using UnityEngine;

[System.Serializable]
public class ShowVersion : MonoBehaviour
{
	public virtual void Start ()
	{
		TextMesh[] tms = GetComponentsInChildren<TextMesh>();

		foreach(TextMesh tm in tms)
		{
			tm.text = MenuGameVars.sVersion;
		}
	}
}
