/*
 * Stretches the GUITexture's pixel inset to the screen size whenever the screen size changes.
 * screenSize starts at zero, so the first Update with a background always applies the size. Rect
 * is a struct, so each change must be copied back into pixelInset.
 */
using System;

using UnityEngine;

[System.Serializable]
public class StretchBackground : MonoBehaviour
{
	public GUITexture backgroundTexture;
	
	private Vector2 screenSize;
	private bool oHasBackground = false;
	
	public virtual void Awake ()
	{
		if(backgroundTexture) oHasBackground = true;
		else oHasBackground = false;
	}
	
	public virtual void Update ()
	{
		if(oHasBackground) if(screenSize.x != Screen.width || screenSize.y != Screen.height)
		{
			screenSize.x = Screen.width;
			screenSize.y = Screen.height;
			
			Rect inset = backgroundTexture.pixelInset;
			inset.width = Screen.width;
			backgroundTexture.pixelInset = inset;
			inset = backgroundTexture.pixelInset;
			inset.height = Screen.height;
			backgroundTexture.pixelInset = inset;
		}
	}
}
