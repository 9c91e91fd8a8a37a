/*
 * Shows a German or English pre-demo screen explaining the demo's limits, with a play and a quit
 * button that stay disabled until SecsToEndButton seconds after Start. Awake sizes the window,
 * stores the font sizes and picks the language text; Start and any window size change call
 * Recalculate, which scales the f array and fOffset that OnGUI draws from. Play loads SceneDemo. A
 * quit before the delay is cancelled, and after it is redirected to DemoSplashScreen when that
 * name is set.
 */
using UnityEngine;

[System.Serializable]
public class SplashPreview : MonoBehaviour
{
	// ---------- Settings
	
	public int ScreenX = 640;			// Standard Settings
	public int ScreenY = 480;
	
	public int CalcScreenX = 640;		// Bildschirm-Auflösung die berechnet wird
	public int CalcScreenY = 480;
	
	/// <summary>
	/// Turned into an absolute time in Start; gates both buttons and the quit cancellation.
	/// </summary>
	public float SecsToEndButton = 0.5f;		// Nach wieviel Sekunden wird der Schliessen-Button angezeigt
	
	public GUIStyle textStyle;			// Schrift
	public GUIStyle textStyleCenter;	// Zentriert
	public GUIStyle textStyleButton;	// Für eine Schaltfläche
	
	/// <summary>
	/// Scene loaded by the play button.
	/// </summary>
	public string SceneDemo;
	public string AppName;
	
	public GUITexture Background = null;
	
	/// <summary>
	/// Scene loaded instead of quitting once the delay has passed; an empty string lets the quit
	/// through.
	/// </summary>
	public string DemoSplashScreen;
	
	// ---------- Private
	
	private float factor;
	/// <summary>
	/// Design-unit layout values, rewritten and scaled on each Recalculate; f[8] serves both as the
	/// text box height and as the play button width.
	/// </summary>
	private float[] f = new float[15];
	private float[] fs = new float[3];
	
	private Vector2 factorDef;
	private Vector2 fOffset;
	
	private int SceenXTemp;
	private int SceenYTemp;
	
	private string sText;
	
	private bool oLang;

	
	// ---------- Awake
	
	public void Awake()
	{
		// -1 never matches a real window size, so the layout counts as stale until Recalculate
		// runs.
		SceenXTemp = -1;
		SceenYTemp = -1;
		
		// Zeit fließt normal
		Time.timeScale = 1;
		
		// ScreenX by ScreenY is used only when the desktop has at least 10 by 30 pixels to spare;
		// otherwise CalcScreenX by CalcScreenY.
		if(Screen.currentResolution.width < ScreenX+10 || Screen.currentResolution.height < ScreenY+30)
			Screen.SetResolution(CalcScreenX,CalcScreenY,false);
		else
			Screen.SetResolution(ScreenX,ScreenY,false);
		
		Screen.showCursor = true;
		
		// Captured before Recalculate scales the styles, so scaling always starts from the
		// inspector sizes.
		fs[0] = textStyleCenter.fontSize;
		fs[1] = textStyle.fontSize;
		fs[2] = textStyleButton.fontSize;
		
		if(Application.systemLanguage.ToString()=="German")
		{
			oLang = true;
			
			sText = "Die teilweise eingeschränkte Demo soll Ihnen die Möglichkeit geben,\n" +
					"sich einen Überblick über den Umfang und die Leistung des Spiels\n" +
					"machen zu können.\n\n" +
					"Im Gegensatz zur uneingeschränkten Vollversion endet ein Spiel in\n" +
					"der Demo nach der vierten von acht Stationen. Im Übungsmodus\n" +
					"allerdings können Sie auch die letzten vier Stationen spielen.\n\n" +
					"Dadurch können Sie das komplette Spiel intensiv testen!\n\n" +
					"Ich hoffe, Sie haben Spaß an All-Time Skeet und seiner realistischen\n" +
					"Physik. Wenn Ihnen die Demo gefällt, würde ich mich freuen, wenn\n" +
					"Sie das Spiel kaufen würden.";
		}
		else
		{
			oLang = false;
			
			sText = "The partially restricted demo should give you the opportunity to\n" +
					"have a look at the complexity and the power of the game.\n\n" +
					"Unlike the unrestricted full version, a game in the demo ends after\n" +
					"the fourth of eight stations. However, in practice mode you can also\n" +
					"play the last four stations.\n\n" +
					"This allows you to test the complete game intensely!\n\n" +
					"I hope you have fun with All-Time Skeet and its realistic physics.\n\n" +
					"If you like the demo, buy the full-version, please.";
		}
	}
	
	// ---------- Start
	
	public void Start()
	{
		// From here on this is an absolute time compared with Time.time.
		SecsToEndButton += Time.time;

		// Richtige Grösse berechnen
		Recalculate();
	
	}
	
	// ---------- Update
	
	public void Update()
	{
		// Wenn Bildschirmauflösung geändert wird
		if(SceenXTemp!=Screen.width || SceenYTemp!=Screen.height)
		{
			// Richtige Grösse berechnen
			Recalculate();
		}
	}
	
	/// <summary>
	/// Same fit-and-centre scaling; an 800x480 window with the default 640x480 design has the wider
	/// aspect, so factor = 480/480 = 1 and fOffset.x = (800 - 640)/2 = 80.
	/// </summary>
	public void Recalculate()
	{
		SceenXTemp = Screen.width;
		SceenYTemp = Screen.height;
		
		// Aktuelle Bildschirm-Einstellungen
		factorDef.x = Screen.width;
		// The value is already a float before dividing, so the division keeps the fraction.
		factorDef.x /= Screen.height;
		factorDef.y = CalcScreenX;
		factorDef.y /= CalcScreenY;
		
		fOffset = new Vector2(0,0);
		
		// Berechne den weniger benötigten Faktor
		if(factorDef.x<factorDef.y)
		{
			factor = Screen.width;
			factor /= CalcScreenX;
			// vertikale Zentrierung berechnen
			fOffset.y = Screen.height;
			fOffset.y -= (CalcScreenY*factor);
			fOffset.y /= 2;
		}
		else
		{
			factor = Screen.height;
			factor /= CalcScreenY;
			// horizontale Zentrierung berechnen
			fOffset.x = Screen.width;
			fOffset.x -= (CalcScreenX*factor);
			fOffset.x /= 2;
		}
		
		// Positions and sizes in design units, reset before scaling so repeated calls never
		// compound.
		f[0] = 2;
		f[1] = 3;
		f[2] = 636;
		f[3] = 46;
		f[4] = 240;
		f[5] = 40;
		f[6] = 80;
		f[7] = 560;
		f[8] = 280;
		f[9] = 42;
		f[10] = 82;
		f[11] = 556;
		f[12] = 276;
		f[13] = 390;
		f[14] = 360;
		
		// Position und Grösse anpassen
		for(int i=0;i<15;i++)
			f[i] *= factor;
		
		// Schriftgröße
		textStyleCenter.fontSize = (int)(fs[0]*factor);
		textStyle.fontSize = (int)(fs[1]*factor);
		textStyleButton.fontSize = (int)(fs[2]*factor);
		
		// Stretches the optional background to the whole window, not just the scaled design area.
		if(Background)
		{
			Rect inset = Background.pixelInset;
			inset.width = Screen.width;
			inset.height = Screen.height;
			Background.pixelInset = inset;
		}
	}
	
	// ---------- OnGUI
	
	public void OnGUI()
	{
		// ---------- Top
		
		GUI.Box(new Rect(f[0]+fOffset.x,f[1]+fOffset.y,f[2],f[3]),string.Empty);
		
		if(oLang)
			GUI.Label(new Rect(0,f[1]+fOffset.y,Screen.width,f[3]), "Danke, dass Sie " + AppName + " spielen",textStyleCenter);
		else
			GUI.Label(new Rect(0,f[1]+fOffset.y,Screen.width,f[3]), "Thank you for playing " + AppName,textStyleCenter);
		
		// ---------- Content
		
		GUI.Box(new Rect(f[5]+fOffset.x,f[6]+fOffset.y,f[7],f[8]),string.Empty);
		
		GUI.Label(new Rect(f[9]+fOffset.x,f[10]+fOffset.y,f[11],f[12]),sText,textStyle);
		
		// ---------- Buttons
		
		if(oLang)
		{
			// Demo spielen
			if(SecsToEndButton<Time.time)
			{
				// Both buttons become clickable together once the delay passes; each has empty
				// text and gets its caption from the label drawn after it.
				if(GUI.Button(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]),string.Empty))
					Application.LoadLevel(SceneDemo);
				GUI.Label(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]), AppName + " Demo spielen", textStyleButton);
				// Spiel Verlassen
				if(GUI.Button(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]),string.Empty))
					Application.Quit();
				GUI.Label(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]), "Beenden", textStyleButton);
			}
			else
			{
				// Before the delay each caption is drawn and a Box laid over it, so neither spot
				// is clickable.
				GUI.Label(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]), AppName + " Demo spielen", textStyleButton);
				GUI.Box(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]),string.Empty);
				GUI.Label(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]), "Beenden", textStyleButton);
				GUI.Box(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]),string.Empty);
			}
		}
		else
		{
			// Demo spielen
			if(SecsToEndButton<Time.time)
			{
				// Mirrors the German branch with English captions.
				if(GUI.Button(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]),string.Empty))
					Application.LoadLevel(SceneDemo);
				GUI.Label(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]), "Play " + AppName + " demo", textStyleButton);
				// Spiel Verlassen
				if(GUI.Button(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]),string.Empty))
					Application.Quit();
				GUI.Label(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]), "Quit", textStyleButton);
			}
			else
			{
				GUI.Label(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]), "Play " + AppName + " demo", textStyleButton);
				GUI.Box(new Rect(f[5]+fOffset.x,f[13]+fOffset.y,f[8],f[5]),string.Empty);
				GUI.Label(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]), "Quit", textStyleButton);
				GUI.Box(new Rect(f[14]+fOffset.x,f[13]+fOffset.y,f[4],f[5]),string.Empty);
			}
		}
	}
	
	public void OnApplicationQuit()
	{
		// Before the delay every quit is cancelled, including the Quit button's and closing the
		// window.
		if(SecsToEndButton>Time.time)
			Application.CancelQuit();
		else if(DemoSplashScreen.Length>0)
		{
			// After the delay a set DemoSplashScreen turns any quit, the Quit button's included,
			// into loading that scene.
			Application.CancelQuit();
			Application.LoadLevel(DemoSplashScreen);
		}	
	}
}
