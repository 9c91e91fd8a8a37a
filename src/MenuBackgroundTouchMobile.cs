/*
 * On mobile, touching the menu background sets the flag that makes MobileTouch send OnMouseExit to
 * all active buttons; elsewhere the component removes itself.
 */
using UnityEngine;

[System.Serializable]
public class MenuBackgroundTouchMobile : MonoBehaviour
{
	public virtual void Start ()
	{
		if(!MenuGameVars.isMobile)
		{
			Destroy(this);
		}
	}
	
	public virtual void OnMouseEnter ()
	{
		MenuGameVars.oTouchedBack = true;
	}
}
