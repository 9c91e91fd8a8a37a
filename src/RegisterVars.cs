/*
 * Values that Register sets just before loading the game or demo scene, read by later scenes; they
 * last only while the process runs.
 */
using System;
using UnityEngine;

[Serializable]
public class RegisterVars : MonoBehaviour
{
	[NonSerialized]
	public static string DemoSplashScreen;

	[NonSerialized]
	public static string RegName;

	[NonSerialized]
	public static bool ContinueDemo;

	[NonSerialized]
	public static bool Checked;

	[NonSerialized]
	public static int ResetScreenX;

	[NonSerialized]
	public static int ResetScreenY;
}
