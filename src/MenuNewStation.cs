/*
 * Makes a GUI texture follow the mouse pointer and plays a hover or click sound when the menu
 * sound option is on.
 */
using UnityEngine;

[System.Serializable]
public class MenuNewStation : MonoBehaviour 
{
	public virtual void OnGUI()
	{
		Vector2 V2position=Input.mousePosition;
		CursorPic.transform.position=ParentTransform.position;
			// pixelInset is a struct, so each change goes into a copy that is then written back.
			// The offsets place the picture's corner 2 pixels left of and 32 pixels below the
			// pointer.
			Rect inset=CursorPic.pixelInset;
			inset.x=V2position.x-2;
			CursorPic.pixelInset=inset;
			inset=CursorPic.pixelInset;
			inset.y=V2position.y-32;
			CursorPic.pixelInset=inset;
	}


	public virtual void lineEnter()
	{
		if(MenuGameVars.oMenuSound) audio.PlayOneShot(soundMouseEnter);
	}
	
	
	public virtual void lineClick()
	{
		if(MenuGameVars.oMenuSound) audio.PlayOneShot(soundMouseKlick);
	}


	public GUITexture CursorPic;
	public AudioClip soundMouseEnter;
	public AudioClip soundMouseKlick;
	public Transform ParentTransform;
	[System.NonSerialized]
	public static Vector3 posVector;
	[System.NonSerialized]
	public static int iMenu;
	public virtual void Main() {}
}
