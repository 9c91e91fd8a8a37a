/*
 * Shows a German or English thank-you screen with buy, more-games/video, homepage and delayed quit
 * buttons, laid out in CalcScreenX by CalcScreenY design units and scaled to the window. Awake
 * sizes the window, records the inspector font sizes, picks the language by system setting and
 * runs CheckUpdate, which may replace the body text and links from a downloaded or cached text
 * file. Start turns SecsToEndButton into an absolute time and sizes the layout. Update calls
 * Recalculate again whenever the window size changes, and OnGUI draws from the scaled f array and
 * fOffset. Until the quit time passes, OnApplicationQuit cancels quits not started by a link
 * button.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Splash : MonoBehaviour
{
	// ---------- Settings
	
	public int ScreenX = 640;				// Standard Settings
	public int ScreenY = 480;
	
	public int CalcScreenX = 640;			// Bildschirm-Auflösung die berechnet wird
	public int CalcScreenY = 480;
	
	/// <summary>
	/// Start adds Time.time to this, so afterwards it holds the absolute time after which Quit
	/// becomes clickable and quits are no longer cancelled.
	/// </summary>
	public float SecsToEndButton = 3.5f;	// Nach wieviel Sekunden wird der Schliessen-Button angezeigt
	
	public GUIStyle textStyle;				// Schrift
	public GUIStyle textStyleCenter;		// Zentriert
	public GUIStyle textStyleButton;		// Für eine Schaltfläche
	
	/// <summary>
	/// URL of the text file CheckUpdate downloads; with an empty string no download runs, but the
	/// cached copy is still read.
	/// </summary>
	public string Link;
	public string AppName;
	/// <summary>
	/// Only picks the second button's caption; CheckUpdate overwrites it from the file's second
	/// line when that value is not -1.
	/// </summary>
	public bool Video;
	public string LinkMoreOrVideo;
	public string LinkOrder;
	public string LinkHomepage;
	
	public string LinkMoreOrVideoGer;
	public string LinkOrderGer;
	public string LinkHomepageGer;
	
	public GUITexture Background = null;
	
	/// <summary>
	/// -1 turns downloads off, 0 or any other non-positive value downloads on every run, and N &gt;
	/// 0 waits until more than N days have passed since the last recorded attempt.
	/// </summary>
	public int UpdateEveryXDays = 1;
	
	
	// ---------- Private
	
	private float factor;
	/// <summary>
	/// Layout values in design units, rewritten and then multiplied by factor on every Recalculate
	/// so repeated scaling never compounds.
	/// </summary>
	private float[] f = new float[21];
	/// <summary>
	/// Font sizes as set in the inspector, kept so each Recalculate scales from the originals
	/// rather than from an already scaled size.
	/// </summary>
	private float[] fs = new float[3];
	
	private Vector2 factorDef;
	private Vector2 fOffset;
	
	/// <summary>
	/// Window size the layout was last computed for; Update compares against it.
	/// </summary>
	private int SceenXTemp;
	private int SceenYTemp;
	
	private string sText;
	
	/// <summary>
	/// True for a German system language; selects captions, links and which block of the cached
	/// text is shown.
	/// </summary>
	private bool oLang;
	
	/// <summary>
	/// Set by the link buttons so OnApplicationQuit lets those quits through even before the quit
	/// delay ends.
	/// </summary>
	private bool oQuickQuit;
	

	// ---------- Awake
	
	public void Awake()
	{
		// -1 never equals a real window size, so the layout counts as stale until Recalculate
		// runs.
		SceenXTemp = -1;
		SceenYTemp = -1;
		
		// Zeit fließt normal
		Time.timeScale = 1;
		
		// Uses ScreenX by ScreenY in a window only when the desktop is at least 10 pixels wider
		// and 30 taller; otherwise falls back to CalcScreenX by CalcScreenY.
		if(Screen.currentResolution.width < ScreenX+10 || Screen.currentResolution.height < ScreenY+30)
			Screen.SetResolution(CalcScreenX,CalcScreenY,false);
		else
			Screen.SetResolution(ScreenX,ScreenY,false);
		
		Screen.showCursor = true;
		
		// Must run before any Recalculate, which overwrites these styles' fontSize.
		fs[0] = textStyleCenter.fontSize;
		fs[1] = textStyle.fontSize;
		fs[2] = textStyleButton.fontSize;
		
		// The text set here is only the fallback; CheckUpdate below replaces it when a downloaded
		// or cached file can be parsed.
		if(Application.systemLanguage.ToString()=="German")
		{
			oLang = true;
			
			sText = "Ich hoffe, Sie haben Spaß an der Demoversion. Das Erstellen\n" +
					"von " + AppName + " hat mir viel Spaß gemacht, aber es hat auch\n" +
					"eine Menge Zeit benötigt.\n\n" +
					"Daher würde ich mich freuen, wenn Sie, sofern Ihnen das Spiel\n" +
					"gefällt, meine Arbeit honorieren und das Spiel kaufen würden.\n\n" +
					"Ich denke, 9,95 Euro ist ein fairer Preis.\n\n" +
					"Bei Fragen schreiben Sie bitte eine E-mail an: info@studio.example";
		}
		else
		{
			oLang = false;
			
			sText = "I hope you enjoy playing the demo version. Creating "+AppName+"\n" +
					"was fun, but it also required a lot of time.\n\n" +
					"Therefore - if you like the game - I would be glad if you could\n" +
					"honor my work and buy the game.\n\n" +
					"I think 9.95 euro is a fair price.\n\n" +
					"If you have any questions please write an e-mail to : info@studio.example";
		}
		
		// Runs after oLang is set because the parser uses it to choose the German or the English
		// block.
		CheckUpdate();
	}
	
	// ---------- Start
	
	public void Start()
	{
		// For example, Start at 0.2 s with the default 3.5 gives 3.7 s as the moment Quit unlocks.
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
	/// Fits the design area into the window by the smaller scale and centres it on the other axis.
	/// With the default 640x480 design, a 1280x720 window has aspect 1.78 against 1.33, so factor =
	/// 720/480 = 1.5 and fOffset.x = (1280 - 960)/2 = 160; a 640x960 window has 0.67 &lt; 1.33, so
	/// factor = 1 and fOffset.y = (960 - 480)/2 = 240.
	/// </summary>
	public void Recalculate()
	{
		SceenXTemp = Screen.width;
		SceenYTemp = Screen.height;
		
		// Aktuelle Bildschirm-Einstellungen
		factorDef.x = Screen.width;
		// Assigning before dividing makes this a float division instead of an integer one.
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
		
		// Design-unit x, y, width and height values that OnGUI combines into the rects of each
		// box, label and button.
		f[0] = 2;
		f[1] = 3;
		f[2] = 636;
		f[3] = 46;
		f[4] = 240;
		f[5] = 40;
		f[6] = 80;
		f[7] = 560;
		f[8] = 216;
		f[9] = 42;
		f[10] = 82;
		f[11] = 556;
		f[12] = 214;
		f[13] = 390;
		f[14] = 360;
		f[15] = 340;
		f[16] = 400;
		f[17] = 210;
		f[18] = 150;
		f[19] = 220;
		f[20] = 440; 
		
		// Position und Grösse anpassen
		for(int i=0;i<21;i++)
			f[i] *= factor;
		
		// Schriftgröße
		textStyleCenter.fontSize = (int)(fs[0]*factor);
		// The cast truncates: size 14 at factor 1.5 gives 21, at 1.1 gives 15.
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
		
		// The title label spans the full window width from x = 0, so textStyleCenter centres it on
		// the window.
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
			// Kaufen
			if(GUI.Button(new Rect(f[5]+fOffset.x,f[15]+fOffset.y,f[7],f[5]),string.Empty))
			{
				Application.OpenURL(LinkOrderGer);
				// Set before Application.Quit so OnApplicationQuit lets this quit through even
				// while the quit delay is running.
				oQuickQuit = true;
				Application.Quit();
			}
			// The button itself has empty text; this label in the same rect, drawn after it, shows
			// the styled caption on top.
			GUI.Label(new Rect(f[5]+fOffset.x,f[15]+fOffset.y,f[7],f[5]), AppName + " jetzt kaufen", textStyleButton);
			
			// Weitere Spiele
			if(GUI.Button(new Rect(f[5]+fOffset.x,f[16]+fOffset.y,f[18],f[5]),string.Empty))
			{
				Application.OpenURL(LinkMoreOrVideoGer);
				oQuickQuit = true;
				Application.Quit();
			}
			// Video changes only the caption; the same link field is opened either way.
			if(Video)
				GUI.Label(new Rect(f[5]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Video ansehen", textStyleButton);
			else
				GUI.Label(new Rect(f[5]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Weitere Spiele", textStyleButton);
			
			// Homepage
			if(GUI.Button(new Rect(f[17]+fOffset.x,f[16]+fOffset.y,f[19],f[5]),string.Empty))
			{
				Application.OpenURL(LinkHomepageGer);
				oQuickQuit = true;
				Application.Quit();
			}
			GUI.Label(new Rect(f[17]+fOffset.x,f[16]+fOffset.y,f[19],f[5]), "Homepage besuchen", textStyleButton);
			
			// Spiel Verlassen
			if(SecsToEndButton<Time.time)
			{
				// No oQuickQuit is needed here because SecsToEndButton has already passed, so
				// OnApplicationQuit does not cancel.
				if(GUI.Button(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]),string.Empty))
					Application.Quit();
				GUI.Label(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Beenden", textStyleButton);
			}
			else
			{
				// Before the delay the caption is drawn and a Box laid over it instead of a
				// button, so nothing there is clickable.
				GUI.Label(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Beenden", textStyleButton);
				GUI.Box(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]),string.Empty);
			}
		}
		else
		{
			// Kaufen
			if(GUI.Button(new Rect(f[5]+fOffset.x,f[15]+fOffset.y,f[7],f[5]),string.Empty))
			{
				// Same layout as the German branch, using the English links and captions.
				Application.OpenURL(LinkOrder);
				oQuickQuit = true;
				Application.Quit();
			}
			GUI.Label(new Rect(f[5]+fOffset.x,f[15]+fOffset.y,f[7],f[5]), "Buy " + AppName + " now", textStyleButton);
			
			// Weitere Spiele
			if(GUI.Button(new Rect(f[5]+fOffset.x,f[16]+fOffset.y,f[18],f[5]),string.Empty))
			{
				Application.OpenURL(LinkMoreOrVideo);
				oQuickQuit = true;
				Application.Quit();
			}
			if(Video)
				GUI.Label(new Rect(f[5]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Watch Video", textStyleButton);
			else
				GUI.Label(new Rect(f[5]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Other games", textStyleButton);
			
			// Homepage
			if(GUI.Button(new Rect(f[17]+fOffset.x,f[16]+fOffset.y,f[19],f[5]),string.Empty))
			{
				Application.OpenURL(LinkHomepage);
				oQuickQuit = true;
				Application.Quit();
			}
			GUI.Label(new Rect(f[17]+fOffset.x,f[16]+fOffset.y,f[19],f[5]), "Visit Homepage", textStyleButton);
			
			// Spiel Verlassen
			if(SecsToEndButton<Time.time)
			{
				if(GUI.Button(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]),string.Empty))
					Application.Quit();
				GUI.Label(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Quit", textStyleButton);
			}
			else
			{
				GUI.Label(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]), "Quit", textStyleButton);
				GUI.Box(new Rect(f[20]+fOffset.x,f[16]+fOffset.y,f[18],f[5]),string.Empty);
			}
		}
	}
	
	/// <summary>
	/// Decides whether a download is due, fetches Link while blocking the frame, and parses the
	/// downloaded text or, failing that, the cached copy under TxtSplashPrev into sText, the six
	/// links and Video.
	/// </summary>
	public void CheckUpdate()
	{
		string temp = null;
		
		// Date packed as yyyymmdd so later dates give larger numbers. The days between the stored
		// date and today are compared with UpdateEveryXDays.
		int iDate = DateTime.Now.Year*10000 + DateTime.Now.Month*100 + DateTime.Now.Day;
		int iLastDate = 0;
		
		// A missing key gives -1, which skips the day check and forces a download.
		if(PlayerPrefs.HasKey("LastSplashPrev"))
			iLastDate = PlayerPrefs.GetInt("LastSplashPrev");
		else
			iLastDate = -1;
		
		bool oUpdate = true;
		bool oFresh = false;
		
		if(UpdateEveryXDays==-1)
			oUpdate = false;
		else if(iLastDate>-1 && UpdateEveryXDays>0)
		{
			// With UpdateEveryXDays = 1, a download made today or yesterday gives 0 or 1 days and
			// is skipped; two days later it runs again.
			iLastDate = (DateTime.Today - new DateTime(iLastDate/10000, iLastDate/100%100, iLastDate%100)).Days;
			if(iLastDate<=UpdateEveryXDays)
				oUpdate = false;
		}
		
		// Stored when a download is due, whether or not it succeeds.
		if(oUpdate) PlayerPrefs.SetInt("LastSplashPrev",iDate);
		
		int Lang = 0;
		int Words = 0;
		
		int iVideo = -1;
		
		// The cached text is still read below whenever nothing fresh was parsed here.
		if(Link.Length>0 && oUpdate)
		{
			string sURL = Link;
			
			WWW www = new WWW(sURL);
			
			// on Progress: sleeps meanwhile, and gives up on a server that has not answered in
			// 10 s, so the cached copy is used
			
			DateTime lStart = DateTime.Now;
			while(true)
			{
				// isDone is checked again afterwards because this loop also exits on the timeout
				// with the request unfinished.
				if(www.isDone || (DateTime.Now - lStart).TotalSeconds >= 10)
					break;
				System.Threading.Thread.Sleep(10);
			}
			
			// Done
			
			// check for errors
			if(www.isDone && string.IsNullOrEmpty(www.error))
			{
				temp = www.text;
				
				if(www.text.Length>0)
				{
					string[] lines = temp.Split("\n"[0]);
					
					// Set before parsing, so a non-numeric first or second line makes int.Parse
					// throw out of CheckUpdate and the cached copy is not read on this run.
					oFresh = true;
					
					Words = int.Parse(lines[0]);
					iVideo = int.Parse(lines[1]);
					
					if(oLang)
						Lang = lines.Length;
					else
					{
						Lang = Words;
						Words = 8;
					}

					// Stored only after both header lines parsed, so a file that fails there does
					// not replace the cache.
					PlayerPrefs.SetString("TxtSplashPrev",www.text);
					
					sText = string.Empty;
					
					for(int i=Words;i<Lang;i++)
						sText += lines[i] + "\n";
					
					
					if(iVideo>-1)
					{
						LinkMoreOrVideo = lines[2];
						LinkOrder = lines[3];
						LinkHomepage = lines[4];
	
						LinkMoreOrVideoGer = lines[5];
						LinkOrderGer = lines[6];
						LinkHomepageGer = lines[7];
						
						if(iVideo==1)
							Video = true;
						else
							Video = false;
					}
				}
			}
		}
		// Update fehgeschlagen oder war nicht nötig
		if(!oFresh && PlayerPrefs.HasKey("TxtSplashPrev"))
		{
			// Same parsing as the download branch, without storing the text again.
			temp = PlayerPrefs.GetString("TxtSplashPrev");
			if(temp.Length>0)
			{
				string[] lines = temp.Split("\n"[0]);
				
				oFresh = true;
				
				Words = int.Parse(lines[0]);
				iVideo = int.Parse(lines[1]);
				
				if(oLang)
					Lang = lines.Length;
				else
				{
					Lang = Words;
					Words = 8;
				}
				
				sText = string.Empty;
				
				for(int i=Words;i<Lang;i++)
					sText += lines[i] + "\n";
				
				if(iVideo>-1)
				{
					LinkMoreOrVideo = lines[2];
					LinkOrder = lines[3];
					LinkHomepage = lines[4];

					LinkMoreOrVideoGer = lines[5];
					LinkOrderGer = lines[6];
					LinkHomepageGer = lines[7];
					
					if(iVideo==1)
						Video = true;
					else
						Video = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Cancels any quit before the delay ends unless a link button set oQuickQuit; after the delay
	/// every quit proceeds.
	/// </summary>
	public void OnApplicationQuit()
	{
		if(SecsToEndButton>Time.time && !oQuickQuit)
			Application.CancelQuit();
	}
}
