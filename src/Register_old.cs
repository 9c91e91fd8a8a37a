/*
 * Gates the game behind an optional expiry date and a registration check: Awake either loads the
 * next scene at once or turns on an entry form drawn by OnGUI. The name and key stored in
 * PlayerPrefs are checked first by CheckRegKey, which rebuilds the expected key from the name plus
 * AppName and sets the static regOK flag. On failure the fields are cleared and the form appears;
 * pressing OK runs the check again, saves the pair and loads the next scene. Update keeps the
 * background stretched to the window and recomputes the centring offset that OnGUI uses.
 */
using System;
using UnityEngine;

public class Register_old : MonoBehaviour
{
	public GUIStyle textStyle;
	public GUIStyle textStyleCenter;
	public GUIStyle editStyle;
	public GUITexture backgroundTexture = null;

	public bool PruefsummeNamen = true;
	public int StringLaengeChecksum = 50;
	public string AppName = "AllTimeSkeet";

	/// <summary>
	/// Static, so the values outlive this component across the scene load done by CallGame.
	/// </summary>
	public static string Username = string.Empty;
	public static string RegKey = string.Empty;
	
	public bool CenterObjects = true;
	public int ObjectsWidth;
	public int ObjectsHeight;
	public bool checkKey = true;
	
	public int runUntilYear;
	public int runUntilMonth;
	public int runUntilDay;
	public bool timeRestriction = true;
	
	public Camera MainCam;
	
	/// <summary>
	/// Last seen screen size; Update compares against it so layout is redone only after a resize.
	/// </summary>
	Vector2 screenSize;
	
	Vector2 offset;         // Für Deadzones
	
	bool oHasBackground = false;
	bool oHasRegInfoStored = false;
	
	int ActualDate;      // 20070312
	int RunUntilDate;    // 20080730
	
	public static bool timeRestrictionOK;
	
	bool needRegInfo = false;
	
	public static bool regOK;
	public static bool regOKBAK;
	
	
	public virtual void  Awake (){
		timeRestrictionOK = false;
		
		if(timeRestriction == true){
			int jahr = DateTime.Now.Year;
			int monat = DateTime.Now.Month;
			int tag = DateTime.Now.Day;
			
			// Packs the date as a decimal number, year times 10000 plus month times 100 plus day,
			// so one integer comparison orders two dates.
			ActualDate = jahr*10000+monat*100+tag;
			RunUntilDate = runUntilYear*10000+runUntilMonth*100+runUntilDay;
			
			// Equality passes, so the end day itself is still allowed.
			if(RunUntilDate >= ActualDate){
				timeRestrictionOK = true;
			}
		}else{
			timeRestrictionOK = true;
		}
		
		// With checkKey off and the time limit met, the next scene loads without reading
		// PlayerPrefs or showing the form.
		if (checkKey == false && timeRestrictionOK == true){
			CallGame();  // direkter Start falls Keys schon abgefragt wurden
		}else{
			if (backgroundTexture){
				oHasBackground = true;
			}else{
				oHasBackground = false;
			}
			
			// PlayerPrefs.GetString returns an empty string for a missing key, and CheckRegKey
			// rejects empty input at once.
			Username = PlayerPrefs.GetString("Username");
			RegKey = PlayerPrefs.GetString("RegKey");
			oHasRegInfoStored = true;
			
			
			CheckRegKey();    // prüft was da ist
			
			// Expired or invalid: the fields are cleared so the form starts empty, and needRegInfo
			// set with oHasRegInfoStored false is what lets OnGUI draw the form.
			if (regOK == false || timeRestrictionOK == false){
				Username = string.Empty;
				RegKey = string.Empty;
				oHasRegInfoStored = false;
				
				if(oHasBackground == true){
					Vector3 bgPosition = backgroundTexture.transform.position;
					bgPosition.x = 0;
					bgPosition.y = 0;
					backgroundTexture.transform.position = bgPosition;
					Rect inset = backgroundTexture.pixelInset;
					inset.x = 0;
					inset.y = 0;
					inset.width = Screen.width;
					inset.height = Screen.height;
					backgroundTexture.pixelInset = inset;
				}
				MainCam.enabled = true;
				needRegInfo = true;
			}else{
				CallGame();
			}
		}
	}

	
	public virtual void Update (){
		// screenSize starts at zero, so the first Update runs this block and sets the offset.
		if(screenSize.x != Screen.width || screenSize.y != Screen.height){
			screenSize.x = Screen.width;
			screenSize.y = Screen.height;
			
			if(oHasBackground == true){
				Rect inset = backgroundTexture.pixelInset;
				inset.width = Screen.width;
				inset.height = Screen.height;
				backgroundTexture.pixelInset = inset;
			}
			
			if(CenterObjects == true){
				// Centres an ObjectsWidth by ObjectsHeight area; a 1024 wide screen with
				// ObjectsWidth 460 gives offset.x (1024-460)/2 = 282, and integer division drops
				// any half pixel.
				offset.x = (Screen.width-ObjectsWidth)/2;
				offset.y = (Screen.height-ObjectsHeight)/2;
			}else{
				offset.x = 0;
				offset.y = 0;
			}
		}
	}
	
	public virtual void OnGUI (){
		if(oHasRegInfoStored == false && needRegInfo == true){    // überspringt OnGUI falls es nur einmal überfliegen soll
			Vector2 vPosition = new Vector2();

			// g and h scale against a 720 by 450 layout and are used only for the button positions
			// when CenterObjects is off.
			float g = Screen.width;
			g/=720;

			float h = Screen.height;
			h/=450;
			
			if(timeRestrictionOK == false){
				GUI.Box (new Rect (2, 3, Screen.width-4, 86) , "");
				GUI.Label (new Rect (0, 3, Screen.width, 46), "Time is Over", textStyleCenter);
				
				GUI.Label (new Rect (0, 43, Screen.width, 46), "Please contact info@vendor.example for another demo", textStyleCenter);
	        	
	        	if (GUI.Button (new Rect((Screen.width-180)/2, 150, 180, 40), "End Program")){
					Application.Quit();
				}
			}else{
				GUI.Box (new Rect (2, 3, Screen.width-4, 46), "");
				GUI.Label (new Rect (0, 3, Screen.width, 46), "Enter Register Info", textStyleCenter);
				
				if(CenterObjects == true){
					vPosition.x = 10+offset.x;
					vPosition.y = 80+offset.y;
				}else{
					vPosition.x = 10;
					vPosition.y = 80;
				}
				
				GUI.Label(new Rect(vPosition.x,vPosition.y,200,30), "User-Key:", textStyle);
				GUI.Label(new Rect(vPosition.x,vPosition.y+40,200,30), "Reg-Key:", textStyle);
				
				
				if(CenterObjects == true){
					vPosition.x = 130+offset.x;
					vPosition.y = 80+offset.y;
				}else{
					vPosition.x = 130;
					vPosition.y = 80;
				}
				
				// Both fields are capped at 25 characters and write straight into the static
				// Username and RegKey that CheckRegKey reads.
				Username = GUI.TextField(new Rect(vPosition.x, vPosition.y, 300, 30), Username, 25, editStyle);
				RegKey = GUI.TextField(new Rect(vPosition.x, vPosition.y+40, 300, 30), RegKey, 25, editStyle);
				
				if(CenterObjects == true){
					vPosition.x = vPosition.x = 130+offset.x;
					vPosition.y = 180+offset.y;
				}else{
					vPosition.x = Screen.width-220;
					vPosition.y = Screen.height-100*h;
				}
				
				if (GUI.Button (new Rect(vPosition.x, vPosition.y, 100, 40), "CANCEL")) {
					Application.Quit();
				}
				
				if(CenterObjects == true){
					vPosition.x = 330+offset.x;
					vPosition.y = 180+offset.y;
				}else{
					vPosition.x = 120*g;
					vPosition.y = Screen.height-100*h;
				}
				
				if (GUI.Button (new Rect(vPosition.x, vPosition.y, 100, 40), "OK")) {
					// On failure nothing is saved and the form stays up; CheckRegKey may also have
					// cleared both fields if the name lacks its suffix.
					CheckRegKey();
					
					if(regOK == true){
						PlayerPrefs.SetString("Username", Username);
						PlayerPrefs.SetString("RegKey", RegKey);
		
						CallGame();
					}
				}
			}
		}
	}
	
	public virtual void CallGame (){
		// Loads the scene that follows the current one in build order.
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public virtual void CheckRegKey (){
		int Pruefsumme = 0;
		int Pruefsumme1 = 0;
		int Pruefsumme2 = 0;
		int Pruefsumme3 = 0;
		int Pruefsumme4 = 0;
		int Pruefsumme7 = 0;
	
		char wert;
		
		string uName = Username;
		string uNameGross = String.Empty;
		string oneChr = String.Empty;
		// Spaces are stripped here only for the emptiness test; the final comparison uses RegKey
		// exactly as typed.
		string ckNameReg = RegKey.Replace(" ",String.Empty);
		
		regOK = false;
		regOKBAK = false;
		
		if(uName.Length == 0 || ckNameReg.Length == 0) return;   // keine Eingabe 
		
		if (PruefsummeNamen == true){
			Pruefsumme = -1;
			
			// The suffix must be a dash plus three digits with at least one character before it; a
			// name ending "-123" gives Pruefsumme 123 and drops those four characters.
			if(uName.Length > 4){
				if(uName.Substring(uName.Length-4,1) == "-"){
					if(!int.TryParse(uName.Substring(uName.Length-3,3), out Pruefsumme)) Pruefsumme = -1;
					uName = uName.Substring(0,uName.Length-4);
				}
			}
			
			// Without a valid suffix both inputs are cleared and regOK stays false.
			if(Pruefsumme == -1) {   // keine Prüfsumme gefunden
				Username = String.Empty;
				RegKey = String.Empty;
				return;
			}
			
			uNameGross = uName.ToUpper();
			uNameGross = uNameGross.Replace(" ",String.Empty);
			
			// Weighted sum of character codes over the uppercased name without spaces: weight 3 or
			// 7 at the listed positions, 5 everywhere else.
			for(int i = 0; i<uNameGross.Length; i++){			//prüft den zu prüfenden Username

				oneChr = uNameGross.Substring(i,1);
				
				if (i==0 || i==2 || i==5 || i==8 || i==12 || i==14 || i==18 || i==22 || i==27 || i==29 || i==33 || i==36){
					wert = oneChr[0];
					Pruefsumme1 = wert;
					Pruefsumme7 += Pruefsumme1*3;
				}else if (i==1 || i==3 || i==6 || i==11 || i==15 || i==17 || i==20 || i==25 || i==28 || i==31 || i==34 || i==35){
					wert = oneChr[0];
					Pruefsumme1 = wert;
					Pruefsumme7 += Pruefsumme1*7;
				}else{
					wert = oneChr[0];
					Pruefsumme1 = wert;
					Pruefsumme7 += Pruefsumme1*5;
				}

			}
			
			// Folds the sum into 100 to 998; 2500 becomes 1502, then 504.
			while(Pruefsumme7 > 998){   //pass auf value 100 - 998
				Pruefsumme7 -= 998;
			}

			while(Pruefsumme7 < 100){
				 Pruefsumme7 += 100;
			}
			
		}


		// Appends AppName, doubles the string until it is longer than StringLaengeChecksum, then
		// cuts it to exactly that length, so every sum below runs over a fixed number of
		// characters.
		uNameGross = uNameGross + AppName.ToUpper();
		
		while (uNameGross.Length <= StringLaengeChecksum){
			uNameGross = uNameGross + uNameGross;
		}
		
		uNameGross = uNameGross.Substring(0,StringLaengeChecksum);

		for(int i = 0; i<uNameGross.Length; i++){
		
			oneChr = uNameGross.Substring(i,1);

			// The listed positions go up to 49, so with a longer StringLaengeChecksum every extra
			// character takes weight 5.
			if (i==0 || i==6 || i==7 || i==9 || i==12 || i==20 || i==23 || i==27 || i==31 || i==34 || i==42 || i==47){    // x23
				wert = oneChr[0];
				Pruefsumme1 = wert;
				Pruefsumme2 += Pruefsumme1*23;

			}else if (i==1 || i==4 || i==10 || i==13 || i==16 || i==21 || i==26 || i==32 || i==37 || i==41 || i==45 || i==49){   // x17
				wert = oneChr[0];
				Pruefsumme1 = wert;
				Pruefsumme2 += Pruefsumme1*17;

			}else if (i==2 || i==5 || i==8 || i==11 || i==14 || i==18 || i==24 || i==30 || i==36 || i==39 || i==44 || i==48){   // x7
				wert = oneChr[0];
				Pruefsumme1 = wert;
				Pruefsumme2 += Pruefsumme1*7;

			}else{
				wert = oneChr[0];  // sonst x5
				Pruefsumme1 = wert;
				Pruefsumme2 += Pruefsumme1*5;
			}
		}


		// Adds a fixed offset plus the position for each A, E, I, O, U or dash; any other
		// character adds nothing.
		for (int i = 0; i < uNameGross.Length; i++){           // weitere Prüfsumme für A, E, I, O, U, -
			oneChr = uNameGross.Substring(i,1);
			if(oneChr == "A") Pruefsumme3 += i*2;
			if(oneChr == "E") Pruefsumme3 += 843+i;
			if(oneChr == "I") Pruefsumme3 += 4958+i;
			if(oneChr == "O") Pruefsumme3 += 57+i;
			if(oneChr == "U") Pruefsumme3 += 765+i;
			if(oneChr == "-") Pruefsumme3 += 897+i;
		}


		for (int i=0; i< uNameGross.Length; i++){           // Checksumme über Wert jedes Zeichen
			wert = uNameGross[i];
			Pruefsumme1 = wert;
			
			// Remaps each code by range; 'A' (65) gives 195 and 'Z' (90) gives 113.
			if(Pruefsumme1 < 70){
				Pruefsumme1 *= 3;
			}else if (Pruefsumme1 < 80){
				Pruefsumme1 = Pruefsumme1*2+17;
			}else{
				Pruefsumme1 += 23;
			}
		
			Pruefsumme4 += Pruefsumme1;
		}
		
		regOK = false;
		// The expected key is the vowel sum, the weighted sum and the code sum joined by dashes.
		ckNameReg = String.Empty + Pruefsumme3 + "-" + Pruefsumme2 + "-" + Pruefsumme4;


		if(PruefsummeNamen == true){
			// With name checksums on, the suffix digits must also equal the folded name sum.
			if(Pruefsumme == Pruefsumme7 && ckNameReg == RegKey) regOK = true;
		}else{
			if(ckNameReg == RegKey){
				regOK = true;
			}
		}
		
		regOKBAK = regOK;
	}
}
