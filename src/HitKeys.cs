/*
 * When the escape key is released, returns the menu to page 0 through the Global_Menu on
 * parentScriptObject, unless page 0 or the last page of menuSeiten is already shown.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HitKeys : MonoBehaviour
{
	public Camera parentScriptObject;
	// Update is called once per frame
	public virtual void Update ()
	{
		if( Input.GetKeyUp("escape")) {
			Global_Menu DummyGlobal;
			DummyGlobal = (Global_Menu)parentScriptObject.GetComponent("Global_Menu");
			if(Global_Menu.iMenu != 0 && Global_Menu.iMenu != (((Array)DummyGlobal.menuSeiten).Length - 1))
			{
				DummyGlobal.newMenu(0);
			}
		}
	}
}
