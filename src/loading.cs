/*
 * Shows a loading message, in German when iLanguage is 1 and in English otherwise, then loads the
 * next scene in build order. The load happens only on the second Update call, so one frame with
 * the message passes first.
 */
using System;

using UnityEngine;

[System.Serializable]
public class loading : MonoBehaviour
{
	public TextMesh Loading;
	public int iCounter = 0;

	public virtual void Awake ()
	{
		if(MenuGameVars.iLanguage == 1) Loading.text = "lade Spiel...";
		else Loading.text = "loading game...";
	}

	public virtual void Update ()
	{
		iCounter++;

		if(iCounter >= 2)
		{
			Application.LoadLevel(Application.loadedLevel+1);
			enabled = true;
		}
	}
}
