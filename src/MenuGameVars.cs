/*
 * Holds menu and game settings in static fields shared across scenes and scripts, and moves the
 * player-facing ones to and from PlayerPrefs. SaveVars writes the current values. LoadVars reads
 * only keys that exist, so missing ones keep their field defaults, and then copies the loaded
 * values into the BAK fields. Booleans are stored as 1 or 0.
 */
using UnityEngine;

[System.Serializable]
public class MenuGameVars : MonoBehaviour
{
	public static string RegName;
	public static int ResetScreenX;
	public static int ResetScreenY;
	public static bool RegisterCheckCalled;
	public static string DemoSplashScreen;
	public static bool oQuitQuick;
	public static bool oVeryFirstStartForManual;
	public static bool yetLoadedMenuGameVars;
	public static int iMenuQuality = 3;
	public static bool oMenuSound = true;
	public static int iMenuLevel;
	public static int iMenuScene;
	public static int iMenuPlayers;
	public static int iMenuOppSkill;
	public static int iMenuBAKQuality = 3;
	public static bool oMenuBAKSound = true;
	public static int iMenuBAKLevel;
	public static int iMenuBAKScene;
	public static int iMenuBAKPlayers;
	public static int iMenuBAKOppSkill;
	public static int iMenuBAKTouchSteuerung;
	public static int iMenuTouchSteuerung;
	public static bool oMenuBAKDoveScale;
	public static int iLanguage;
	public static bool oHasSavedGame;
	public static int nativeScreenX;
	public static int nativeScreenY;
	public static int[] hiscore;
	public static string titleOfGame;
	public static bool objectInRangeDone;
	public static bool oTrauerbalken;
	public static bool oDoveScale;
	/// <summary>
	/// Camera fits found by InOutRange, stored as an orthographic size or z position; a value below
	/// 0.1 counts as not yet found, and iScreenX and iScreenY hold the screen size the fits belong
	/// to.
	/// </summary>
	public static float fCameraPosOrOrthoMenu;
	public static float fCameraPosOrOrthoGame;
	public static int iScreenX;
	public static int iScreenY;
	public static float nativeAspect = 1.0f;
	public static float MenuCameraDist = 8.4f;
	public static float MenuCameraAspect = 1.0f;
	public static int iTrainingStation = 1;
	public static float fTrauerbalkenRectx;
	public static float fTrauerbalkenRecty;
	public static float fTrauerbalkenRectw = 1;
	public static float fTrauerbalkenRecth = 1;
	public static bool isMobile;
	public static bool isWeb;
	public static bool oTouchedBack;
	public static bool oUpdateAvailable;
	public static bool oDemo;
	public static string sUpdateLink;
	public static int iVersion = 1120;
	public static string sVersion = "V 1.12";
	public virtual void SaveVars()
	{
		int a;
		PlayerPrefs.SetInt("iMenuLevel", iMenuLevel);
		PlayerPrefs.SetInt("iMenuScene", iMenuScene);
		PlayerPrefs.SetInt("iMenuPlayers", iMenuPlayers);
		PlayerPrefs.SetInt("iMenuOppSkill", iMenuOppSkill);
		PlayerPrefs.SetInt("iMenuQuality", iMenuQuality);
		if (oMenuSound)
			a = 1;
		else
			a = 0;
		PlayerPrefs.SetInt("oMenuSound", a);
		PlayerPrefs.SetInt("ScreenX", Screen.width);
		// Full screen is encoded by storing the height negated, e.g. a 1920×1080 full screen saves
		// ScreenY as -1080.
		if (Screen.fullScreen)
			PlayerPrefs.SetInt("ScreenY", -Screen.height);
		else
			PlayerPrefs.SetInt("ScreenY", Screen.height);
		PlayerPrefs.SetInt("iTrainingStation", iTrainingStation);
		if (oDoveScale)
			a = 1;
		else
			a = 0;
		PlayerPrefs.SetInt("oDoveScale", a);
	}

	public virtual void LoadVars()
	{
		int a;
		if (PlayerPrefs.HasKey("iMenuLevel"))
			iMenuLevel = PlayerPrefs.GetInt("iMenuLevel");
		if (PlayerPrefs.HasKey("iMenuScene"))
			iMenuScene = PlayerPrefs.GetInt("iMenuScene");
		if (PlayerPrefs.HasKey("iMenuPlayers"))
			iMenuPlayers = PlayerPrefs.GetInt("iMenuPlayers");
		if (PlayerPrefs.HasKey("iMenuOppSkill"))
			iMenuOppSkill = PlayerPrefs.GetInt("iMenuOppSkill");
		if (PlayerPrefs.HasKey("iMenuQuality"))
			iMenuQuality = PlayerPrefs.GetInt("iMenuQuality");
		// When their keys are missing, sound defaults to on and oDoveScale and oHasSavedGame
		// default to off; only a stored 1 counts as true.
		if (PlayerPrefs.HasKey("oMenuSound"))
			a = PlayerPrefs.GetInt("oMenuSound");
		else
			a = 1;
		if (a == 1)
			oMenuSound = true;
		else
			oMenuSound = false;
		if (PlayerPrefs.HasKey("oDoveScale"))
			a = PlayerPrefs.GetInt("oDoveScale");
		else
			a = 0;
		if (a == 1)
			oDoveScale = true;
		else
			oDoveScale = false;
		if (PlayerPrefs.HasKey("oHasSavedGame"))
			a = PlayerPrefs.GetInt("oHasSavedGame");
		else
			a = 0;
		if (a == 1)
			oHasSavedGame = true;
		else
			oHasSavedGame = false;
		// LoadScreenX falls back to 0 when no size was saved, while LoadScreenY keeps its previous
		// value in that case.
		Global_Menu.LoadScreenX = 0;
		if (PlayerPrefs.HasKey("ScreenX"))
			Global_Menu.LoadScreenX = PlayerPrefs.GetInt("ScreenX");
		if (PlayerPrefs.HasKey("ScreenY"))
			Global_Menu.LoadScreenY = PlayerPrefs.GetInt("ScreenY");
		if (PlayerPrefs.HasKey("iTrainingStation"))
			iTrainingStation = PlayerPrefs.GetInt("iTrainingStation");
		// A scene of -1 clears the saved-game flag, even when the flag was stored as set.
		if (iMenuScene == -1)
			oHasSavedGame = false;
		// The loaded values are kept as a snapshot in the BAK fields.
		iMenuBAKLevel = iMenuLevel;
		iMenuBAKScene = iMenuScene;
		iMenuBAKPlayers = iMenuPlayers;
		iMenuBAKOppSkill = iMenuOppSkill;
		iMenuBAKQuality = iMenuQuality;
		oMenuBAKDoveScale = oDoveScale;
		oMenuBAKSound = oMenuSound;
	}
}
