using UnityEngine;

/// <summary>
/// Programmschaltflaechen im Hauptmenu.
/// </summary>
/// 
[System.Serializable]
public class ButtonControlGame : MonoBehaviour {
	
	//Programmbefehl, eigene Nummer ueber Unity im Inspektorfenster eintragen!
	public int numbr;
	
	/// <summary>
	/// Aktionsnummer
	/// </summary>
	public int action = -1;

	/// <summary>
	/// Beim draufzeigen Button anzeigen. falls true
	/// </summary>
	public bool buttonBack = true;
	
	private bool isEnabled = true; //true, wenn ein Text vorhanden ist.

	/// <summary>
	/// Textinhalt bei Schaltflaeche ins Hilfsfenster auf der Rechten Seite
	/// Die Text in der Datei ZeilenUebersetzung eintragen. Die Reihenfolge der Zeilen und Sprache kann over den Inspektor von Unity ffestgelegt werden bzw. aendert sich dadran nix nie!
	/// </summary>
	/// <value>
	/// The hint text.
	/// </value>
	public string[] HintText;

	/// <summary>
	/// Textinhaltsarray 
	/// siehe HintText
	/// </summary>
	public string[] MenuText;
	
	/// <summary>
	/// Verschieben der Bezeichung für voneinander abweichende Schriftzeichen bei der Sprache
	/// siehe ZeilenUebersetzung
	/// </summary>
	public float[] MenuTextOffsetLanguage;
	
	/// <summary>
	/// Referenz Textobjekt zum Wechseln der Textinhalte
	/// </summary>
	public TextMesh textLine;
	public UnityEngine.Camera ParentScriptObject;
	public GameObject AccessTo;
	
	/// <summary>
	/// Schaltflaechentextfarben für mouse over, enter
	/// </summary>
	public Material GetColorNormal,GetColorEnter,GetColorPress;
	
	/// <summary>
	/// Schaltflaechentextfarben für mouse over, enter - aus den objektmaterial extrahiert
	/// </summary>
	public Color ColorNormal,ColorEnter,ColorPress;

	//Start
	void Start () {
		
		//initialiseren
		if(GetColorNormal)
			ColorNormal = GetColorNormal.color;
		if(GetColorEnter)
			ColorEnter = GetColorEnter.color;
		if(GetColorPress)
			ColorPress = GetColorPress.color;
		
		//Text-Farbe einstellen
		textLine.renderer.material.color = ColorNormal;
		// MenuText is indexed by MenuGameVars.iLanguage, so it needs an entry for every language
		// index once it is not empty.
		if(MenuText.Length > 0) {
			TextMesh text = textLine.GetComponent("TextMesh") as TextMesh;
			text.text = MenuText[MenuGameVars.iLanguage];
		}
	
		//initialiseren
		if(buttonBack)
			renderer.enabled = false;

		// -99 means keep the current x. MenuTextOffsetLanguage is always indexed, so it needs an
		// entry for each language even when MenuText is empty.
		if(MenuTextOffsetLanguage[MenuGameVars.iLanguage] != -99) {
			Vector3 pos = transform.position;
			pos.x = MenuTextOffsetLanguage[MenuGameVars.iLanguage];
			transform.position = pos;
		}

	}

	//verstecken wenn nicht sichtbar
	void OnDisable () {
		
		if(textLine != null)
			textLine.renderer.material.color = ColorNormal;
		
		renderer.enabled = false;
		
	}	
	
	//ueber Button gezeigt, zeige Zusatzinfos fuer diesen - Skriptobjekt: globGameData
	void OnMouseEnter() {
		
		// A button whose label is empty ignores hover, press and click.
		if(textLine.text.Length > 0)
			isEnabled = true;
		else
			isEnabled = false;
		
		if(isEnabled) {
			
			textLine.renderer.material.color = ColorEnter;
			
			if(ParentScriptObject) {
				MenuNewStation currScripted = ParentScriptObject.GetComponent("MenuNewStation") as MenuNewStation;
				currScripted.lineEnter();
			}
			
			if(buttonBack)
				renderer.enabled = true;
			
		}
		
	}
	
	//ueber Button gezeigt
	void OnMouseOver () {
		
		// This restores the hover look if something, such as OnDisable, hid the backing while the
		// pointer stayed over the button.
		if(isEnabled && !(renderer.enabled)) {
			if(buttonBack)
				renderer.enabled = true;
			
			textLine.renderer.material.color = ColorEnter;

		}
		
	}
	
	//ueber Button nicht mehr gezeigt
	void OnMouseExit () {
		
		if(isEnabled) {
		
			textLine.renderer.material.color = ColorNormal;
			
			if(buttonBack)
				renderer.enabled = false;
			
		}
		
	}

	//wenn gedrueckt
	void OnMouseDown () {
		
		if(isEnabled) {
			textLine.renderer.material.color = ColorPress;
		}
		
	}
	
	
	//Aktion durchfuehren nach Button Losgelassen
	//Variablen: numbr (Nummer des Buttons)
	//           action (Komand des Bottons)
	void OnMouseUp () {
		
		// A click only counts when the press colour is still set, meaning the press started on
		// this button and no exit reset it.
		if(isEnabled && textLine.renderer.material.color == ColorPress) {

			int i;
			
			if(ParentScriptObject) {
				MenuNewStation currScripted = ParentScriptObject.GetComponent("MenuNewStation") as MenuNewStation;
				currScripted.lineClick();
			}
			
			// The button matching the current menu keeps its hover colour; all others fall back to
			// normal.
			if(numbr == MenuNewStation.iMenu) {
				textLine.renderer.material.color = ColorEnter;
			} else {
				if(buttonBack)
					renderer.enabled = false;
					
				textLine.renderer.material.color = ColorNormal;
			}
			
			switch (numbr)
			{
			
			//Zurück ins Menue
			case 0:
					
					// Action 220 marks a running count, and leaving from that state is stored as
					// no saved game. The flag must be set before SaveGame so it gets written.
					if(Global.action != 220)
						MenuGameVars.oHasSavedGame = true;
					else
						MenuGameVars.oHasSavedGame = false;
					
					Global.SaveGame();
					if(buttonBack)
						renderer.enabled = false;

					// This relies on the menu scene sitting directly before the game scene in the
					// build order.
					Application.LoadLevel(Application.loadedLevel - 1);
				break;
			
			//Neues Spiel starten
			case 1:
					MenuGameVars.oHasSavedGame = false;
					
					// Leftover objects from the last round are cleared before the state is reset
					// for a new game.
					GameObject[] objs = GameObject.FindGameObjectsWithTag("tag_destroyself");
					if(objs.Length > 0)
						for(i = 0; i < objs.Length; i++)
							Destroy (objs[i]);
					
					objs = GameObject.FindGameObjectsWithTag("tag_taube");
					if(objs.Length > 0)
						for(i = 0; i < objs.Length; i++)
							Destroy (objs[i]);
						
					//acivate Status, task: Count
					Global.action = 220;
					Global.SaveGame();
					((Standings)AccessTo.GetComponent(typeof(Standings))).EndPause();
					Global.ResetVars();
					
					((Opponents)AccessTo.GetComponent(typeof(Opponents))).ShufflePlayer();
					
					// Random.Range with ints excludes the maximum, so every skybox index from 0 to
					// Length-1 can be chosen. It needs at least one skybox.
					int randSky = ((Global)AccessTo.GetComponent(typeof(Global))).SkyBoxes.Length;
					((Global)AccessTo.GetComponent(typeof(Global))).MakeSkyBox(Random.Range(0, randSky));
					
					Player.Zoom = 50;
					((Player)AccessTo.GetComponent(typeof(Player))).InitNewPlattform();
					
					if(buttonBack)
						renderer.enabled = false;

				break;
			
			//Spiel gestartet
			case 2:
					// Only state 200 switches to 220. Any other state is only unpaused.
					if(Global.action == 200)
						Global.action = 220;
						
					((Standings)AccessTo.GetComponent(typeof(Standings))).EndPause();
					
					if(buttonBack)
						renderer.enabled = false;
					
					
					break;
			
			//naechste Station
			case 3:
					Global.nextStation = 1;
					break;
			//vorherige Station
			case 4:
					Global.nextStation = -1;
					break;
			}
			
			
			
		}
		
	}	
	
	
	void Main () {
		
	}
	
}
