/*
 * Turns the first touch into mouse messages for menu objects on mobile. A touch that starts or
 * moves over a collider first sends OnMouseExit to every active button in myButtons, then
 * OnMouseEnter and OnMouseDown to the collider hit. A touch that ends over a collider sends it
 * OnMouseUp. When the last touch lifts, or MenuBackgroundTouchMobile reports a background touch,
 * all active buttons get OnMouseExit so no highlight is left behind.
 */
using UnityEngine;

[System.Serializable]
public class MobileTouch : MonoBehaviour
{
	public GameObject[] myButtons;
	private int amountMyButtons;
	private int touchbak;
	private GameObject dummy;
	public virtual void Start ()
	{
		if(!MenuGameVars.isMobile)
		{
			Destroy(this);
		}
		amountMyButtons = myButtons.Length;
	}
	
	public virtual void Update ()
	{
		Touch touch;
		Ray ray;
		RaycastHit hit;
		int a;
		if (Input.touchCount > 0)
		{
			touch = Input.GetTouch(0);
			ray = Camera.main.ScreenPointToRay(touch.position);
			hit = new RaycastHit();
			if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
			{
				for(a = 0; a < amountMyButtons; a++)
				{
					dummy = myButtons[a];
					if(dummy.gameObject.active)
						dummy.SendMessage("OnMouseExit" , SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("OnMouseEnter" , SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("OnMouseDown" , SendMessageOptions.DontRequireReceiver);
			}
			else if (touch.phase == TouchPhase.Moved && Physics.Raycast(ray, out hit))
			{
				for(a = 0; a < amountMyButtons; a++)
				{
					dummy = myButtons[a];
					if(dummy.gameObject.active)
						dummy.SendMessage("OnMouseExit" , SendMessageOptions.DontRequireReceiver);
				}
				hit.collider.SendMessage("OnMouseEnter" , SendMessageOptions.DontRequireReceiver);
				hit.collider.SendMessage("OnMouseDown" , SendMessageOptions.DontRequireReceiver);
			}
			else if (touch.phase == TouchPhase.Ended && Physics.Raycast(ray, out hit))
			{
				hit.collider.SendMessage("OnMouseUp" , SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(touchbak > 0)
		{
			for(a = 0; a < amountMyButtons; a++)
			{
				dummy = myButtons[a];
				if(dummy.gameObject.active)
					dummy.SendMessage("OnMouseExit" , SendMessageOptions.DontRequireReceiver);
			}
		}
		// The flag is consumed here so each background touch clears the buttons once.
		if (MenuGameVars.oTouchedBack)
		{
			MenuGameVars.oTouchedBack = false;
			for(a = 0; a < amountMyButtons; a++)
			{
				dummy = myButtons[a];
				if(dummy.gameObject.active)
					dummy.SendMessage("OnMouseExit" , SendMessageOptions.DontRequireReceiver);
			}
		}
		touchbak = Input.touchCount;
	}
}
