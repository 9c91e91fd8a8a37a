/*
 * Shows the chosen opponent's picture only while menu 2 is open in the duel scene and hides the
 * renderer otherwise. The material changes only when iMenuPlayers changes, and PreviewPicMat needs
 * an entry for every value it can take.
 */
using System;

using UnityEngine;

[System.Serializable]
public class PreviewPic : MonoBehaviour
{
	public Material[] PreviewPicMat;
	private int actualMat = -1;

	public virtual void Update ()
	{
		DoPreviewPic();
	}

	public virtual void DoPreviewPic ()
	{
		if(Global_Menu.iMenu == 2 && MenuGameVars.iMenuScene == 1)
		{
			if(actualMat != MenuGameVars.iMenuPlayers)
			{
				renderer.material = PreviewPicMat[MenuGameVars.iMenuPlayers];
				actualMat = MenuGameVars.iMenuPlayers;
			}
			
			if(!renderer.enabled) renderer.enabled = true;
		}
		else if(renderer.enabled) renderer.enabled = false;
	}
}
