/*
 * Waits 3 seconds, then shows a centred button that locks the cursor and loads the next scene in
 * build order, while keeping an optional background texture stretched to the window.
 */
using UnityEngine;

[System.Serializable]
public class SplashScreen : MonoBehaviour
{
	public GUITexture backgroundTexture = null;
	
	private float fTime;
	private bool oHasBackground;
	private Vector2 screenSize;
	
	public void Awake()
	{
		fTime = Time.time+3; // 3 seconds
		
		if(backgroundTexture)
			oHasBackground = true;
		else
			oHasBackground = false;
	}
	
	public void Update()
	{
		if(oHasBackground)
		{
			// Wenn Bildschirmauflösung geändert wird
			if(screenSize.x!=Screen.width || screenSize.y!=Screen.height)
			{
				// screenSize starts at zero, so the first Update stretches the background.
				screenSize.x = Screen.width;
				screenSize.y = Screen.height;
				
				Rect inset = backgroundTexture.pixelInset;
				inset.width = Screen.width;
				inset.height = Screen.height;
				backgroundTexture.pixelInset = inset;
			}
		}
	}
	
	public void OnGUI()
	{
		if(fTime<Time.time)
		{
			if(GUI.Button(new Rect(Screen.width/2-130, Screen.height/1.25f-20, 260, 40), "Hier klicken, um Spiel zu starten"))
			{
				if(!Screen.lockCursor)
					Screen.lockCursor = true;
				
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
	}
}
