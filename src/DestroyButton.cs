/*
 * Destroys its own GameObject when any enabled condition holds: no update is available, the build
 * is not a demo, or it is a demo with a splash screen; doAtAwake chooses whether the check runs in
 * Awake or Start.
 */
using UnityEngine;
using System;

[Serializable]
public class DestroyButton : MonoBehaviour
{
	public bool destroyNoUpdate;
	public bool destroyNoDemo;
	public bool destroyDemoAndSplash;
	public bool doAtAwake;
	private bool o;
	
	public void Awake ()
	{
		if (doAtAwake) DestroyMe();
	}

	public void Start ()
	{			
		if (!doAtAwake) DestroyMe();
	}
	
	public void DestroyMe()
	{
		if (destroyNoUpdate && !MenuGameVars.oUpdateAvailable) o=true;
		if (destroyNoDemo && !MenuGameVars.oDemo) o=true;
		if (destroyDemoAndSplash && MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length>0) o=true;
		if (o) Destroy(gameObject);
	}
}
