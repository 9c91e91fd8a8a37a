/*
 * Builds the text of menu labels from the shared settings in MenuGameVars and writes it into one
 * of the Label_Game text meshes, in English when iLanguage is 0 and in German otherwise. DoModify
 * takes an action code: its hundreds pick the label, and the rest picks what to show, such as the
 * title, mode, speed, players, skill, quality, resolution, sound, high score, pigeon size or
 * control method. OnEnable and Start call it with their codes. The title code also fills
 * MenuGameVars.titleOfGame, and some player codes rewrite the hint texts on Label_Hint's
 * ButtonControl.
 */
using System;

using UnityEngine;

[System.Serializable]
public class Modify : MonoBehaviour
{
	/// <summary>
	/// Indexed by the hundreds of an action code, so every index a code can produce must exist here
	/// or the final assignment throws.
	/// </summary>
	public TextMesh[] Label_Game;
	/// <summary>
	/// Needs a ButtonControl component whenever code 4 runs in the training, duel or KO scene,
	/// because those branches rewrite its hint texts.
	/// </summary>
	public GameObject Label_Hint;

	public int Action = -1;
	/// <summary>
	/// These codes run on the first Start and on every enable, and -1 or below turns each one off.
	/// </summary>
	public int ActionByStart = -1;
	public int ActionByEnable = -1;

	/// <summary>
	/// Holds the label index split off the last code; only DoModify reads it.
	/// </summary>
	private int Adds;

	public virtual void OnEnable ()
	{
		// On first activation OnEnable runs before Start, so with both codes set the enable code
		// writes first.
		if(ActionByEnable > -1) DoModify(ActionByEnable);
	}

	public virtual void Start ()
	{
		if(ActionByStart > -1) DoModify(ActionByStart);
	}

	/// <summary>
	/// For val 305 the label index is 3 and code 5 puts the opponent skill into Label_Game[3]. An
	/// unknown code or an unmatched setting leaves the text empty, which clears the label.
	/// </summary>
	public virtual void DoModify (int val)
	{
		string ltemp1 = null;
		ltemp1 = String.Empty;

		// Integer division already rounds down for non-negative values, so 1207 gives label 12 and
		// code 7.
		Adds = Mathf.FloorToInt(val / 100);
		val -= (Adds * 100);

		switch(val)
		{
		case 0:
			// The wording depends only on whether a saved game exists.
			if(MenuGameVars.oHasSavedGame)
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Continue Game";
				else ltemp1 = "Spiel fortsetzen";
			}
			else
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Start Game";
				else ltemp1 = "Spiel starten";
			}
		break;
		case 1:
			// The mode name comes first, and scenes 1 to 3 end with a word that the opponent name
			// or player count completes below.
			switch(MenuGameVars.iMenuScene)
			{
			case -1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Training on Station No. "+MenuGameVars.iTrainingStation;
				else ltemp1 = "Training auf Station Nr: "+MenuGameVars.iTrainingStation;
			break;
			case 0:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Solo";
				else ltemp1 = "Solo";
			break;
			case 1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Duel against ";
				else ltemp1 = "Duell gegen ";
			break;
			case 2:
				if(MenuGameVars.iLanguage==0) ltemp1 = "KO with ";
				else ltemp1 = "KO mit ";
			break;
			case 3:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Tournament with ";
				else ltemp1 = "Tournament mit ";
			break;
			default:
			break;
			}
			
			if(MenuGameVars.iMenuScene > 0)
			{
				if (MenuGameVars.iMenuScene == 1) ltemp1 += GetOppname(MenuGameVars.iMenuPlayers,true);
				else
				{
					 if (MenuGameVars.iMenuScene == 2)
					 {
					 	 // KO player settings 0 and 1 give 3 and 4 players and 5 gives 10, while 2
					 	 // to 4 give (p-1)*2+4, i.e. 6, 8 and 10, matching the player list of code
					 	 // 4.
					 	 if (MenuGameVars.iMenuPlayers < 2) ltemp1 += string.Empty+(MenuGameVars.iMenuPlayers+3);
					 	 else
					 	 {
					 	 	 if (MenuGameVars.iMenuPlayers == 5) ltemp1 += "10";
					 	 	 else ltemp1 += string.Empty+((MenuGameVars.iMenuPlayers-1)*2+4);
					 	 }
					 }
					 // Tournament players come in steps of 8, as in the players label (code 4).
					 else ltemp1 += string.Empty+((MenuGameVars.iMenuPlayers+1)*8);
					 if(MenuGameVars.iLanguage==0) ltemp1 += " Players";
					 else ltemp1 += " Spielern";
				}
			}
				
			// titleOfGame is copied here, before any suffix. From then on both strings get the
			// same suffixes, except that the KO suffix is abbreviated in the label and spelled out
			// in the title.
			MenuGameVars.titleOfGame = ltemp1;
				
				 if (MenuGameVars.iMenuScene == 2)
				 {
				 	 // Without braces each else pairs with the nearest if, so the first else picks
				 	 // German and the second covers player settings 2 and above.
				 	 if (MenuGameVars.iMenuPlayers < 2) if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 	ltemp1 += " (-1 p.r.),";
				 	 	 	MenuGameVars.titleOfGame += " (-1 per round),";
				 	 }
				 	 else
				 	 {
				 	 	 	ltemp1 += " (-1 p.R.),";
				 	 	 	MenuGameVars.titleOfGame += " (-1 pro Runde),";
				 	 }
				 	 else
				 	 {
				 	 	 // Here too the first else is the language branch, and the second covers
				 	 	 // settings 2 to 4.
				 	 	 if (MenuGameVars.iMenuPlayers == 5)  if(MenuGameVars.iLanguage==0)
				 	 	 {
				 	 	 	ltemp1 += " (-4 p.r.),";
				 	 	 	MenuGameVars.titleOfGame += " (-4 per round),";
				 	 	 }
				 	 	 else
				 	 	 {
				 	 	 	ltemp1 += " (-4 p.R.),";
				 	 	 	MenuGameVars.titleOfGame += " (-4 pro Runde),";
				 	 	 }
				 	 	 else  if(MenuGameVars.iLanguage==0)
				 	 	 {
				 	 	 	ltemp1 += " (-2 p.r.),";
				 	 	 	MenuGameVars.titleOfGame += " (-2 per round),";
				 	 	 }
				 	 	 else
				 	 	 {
				 	 	 	ltemp1 += " (-2 p.R.),";
				 	 	 	MenuGameVars.titleOfGame += " (-2 pro Runde),";
				 	 	 }
				 	 }
				 }
				
			
			// A skill value outside 0 to 4 appends nothing.
			if (MenuGameVars.iMenuScene > 1) // modes ko, turn
			{
				 switch(MenuGameVars.iMenuOppSkill)
				 {
				 case 0:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += " Opps weak";
				 	 	 MenuGameVars.titleOfGame += " Opps weak";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += " Gegner schwach";
				 	 	 MenuGameVars.titleOfGame += " Gegner schwach";
				 	 }
				 	break;
				 case 1:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += " Opps easy";
				 	 	 MenuGameVars.titleOfGame += " Opps easy";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += " Gegner einfach";
				 	 	 MenuGameVars.titleOfGame += " Gegner einfach";
				 	 }
				 	break;
				 case 2:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += " Opps normal";
				 	 	 MenuGameVars.titleOfGame += " Opps normal";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += " Gegner normal";
				 	 	 MenuGameVars.titleOfGame += " Gegner normal";
				 	 }
				 	break;
				 case 3:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += " Opps good";
				 	 	 MenuGameVars.titleOfGame += " Opps good";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += " Gegner schwer";
				 	 	 MenuGameVars.titleOfGame += " Gegner schwer";
				 	 }
				 	break;
				 case 4:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	ltemp1 += " Opps excellent";
				 	 	MenuGameVars.titleOfGame += " Opps excellent";
				 	 }
				 	 else
				 	 {
				 	 	ltemp1 += " Gegner exzellent";
				 	 	MenuGameVars.titleOfGame += " Gegner exzellent";
				 	 }
				 	break;
				 }
			}
			
			// The pigeon speed is appended in every mode, training and solo included.
			switch(MenuGameVars.iMenuLevel)
			{
			case 0:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += ", slow pigeons";
				 	 	 MenuGameVars.titleOfGame += ", slow pigeons";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += ", langsame Tauben";
				 	 	 MenuGameVars.titleOfGame += ", langsame Tauben";
				 	 }
			break;
			case 1:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += ", normal pigeons";
				 	 	 MenuGameVars.titleOfGame += ", normal pigeons";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += ", normale Tauben";
				 	 	 MenuGameVars.titleOfGame += ", normale Tauben";
				 	 }
			break;
			case 2:
				 	 if(MenuGameVars.iLanguage==0)
				 	 {
				 	 	 ltemp1 += ", fast pigeons";
				 	 	 MenuGameVars.titleOfGame += ", fast pigeons";
				 	 }
				 	 else
				 	 {
				 	 	 ltemp1 += ", schnelle Tauben";
				 	 	 MenuGameVars.titleOfGame += ", schnelle Tauben";
				 	 }
			break;
			default:
			break;
			}
		break;
		case 2:
			switch(MenuGameVars.iMenuScene)
			{
			case -1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Mode: Training";
				else ltemp1 = "Modus: Training";
			break;
			case 0:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Mode: Solo";
				else ltemp1 = "Modus: Solo";
			break;
			case 1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Mode: Duel";
				else ltemp1 = "Modus: Duell";
			break;
			case 2:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Mode: KO";
				else ltemp1 = "Modus: KO";
			break;
			case 3:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Mode: Tournament";
				else ltemp1 = "Modus: Tournament";
			break;
			default:
			break;
			}
		break;
		case 3:
			switch(MenuGameVars.iMenuLevel)
			{
			case 0:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Pigeons: slow";
				else ltemp1 = "Tauben: langsam";
			break;
			case 1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Pigeons: normal";
				else ltemp1 = "Tauben: normal";
			break;
			case 2:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Pigeons: fast";
				else ltemp1 = "Tauben: schnell";
			break;
			default:
			break;
			}
		break;
		case 4:
			switch(MenuGameVars.iMenuScene)
			{
			case -1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Station: "+MenuGameVars.iTrainingStation;
				else  ltemp1 = "Station: "+MenuGameVars.iTrainingStation;
				
				// The hint is rewritten only when the array has both language slots. English goes
				// to slot 0 and German to slot 1, and the other slot keeps its text.
				if(Label_Hint.GetComponent<ButtonControl>().HintText.Length>1)
				{
					if(MenuGameVars.iLanguage==0) Label_Hint.GetComponent<ButtonControl>().HintText[0] = "Training session on selected station";
					else Label_Hint.GetComponent<ButtonControl>().HintText[1] = "Trainingsrunde auf der gewählten Plattform";
				}
			break;
			case 0:
				ltemp1 = string.Empty;
			break;
			case 1:
				ltemp1 = GetOppname(MenuGameVars.iMenuPlayers,true);
				
				if(Label_Hint.GetComponent<ButtonControl>().HintText.Length>1)
				{
					if(MenuGameVars.iLanguage==0) Label_Hint.GetComponent<ButtonControl>().HintText[0] = "Choose opponent";
					else Label_Hint.GetComponent<ButtonControl>().HintText[1] = "Gegner auswählen";
				}
			break;
			case 2:
				switch(MenuGameVars.iMenuPlayers)
				{
				case 0:
					if(MenuGameVars.iLanguage==0) ltemp1 = "3 Players -1 per round";
					else ltemp1 = "3 Spieler -1 pro Runde";
				break;
				case 1:
					if(MenuGameVars.iLanguage==0) ltemp1 = "4 Players -1 per round";
					else ltemp1 = "4 Spieler -1 pro Runde";
				break;
				case 2:
					if(MenuGameVars.iLanguage==0) ltemp1 = "6 Players -2 per round";
					else ltemp1 = "6 Spieler -2 pro Runde";
				break;
				case 3:
					if(MenuGameVars.iLanguage==0) ltemp1 = "8 Players -2 per round";
					else ltemp1 = "8 Spieler -2 pro Runde";
				break;
				case 4:
					if(MenuGameVars.iLanguage==0) ltemp1 = "10 Players -2 per round";
					else ltemp1 = "10 Spieler -2 pro Runde";
				break;
				case 5:
					if(MenuGameVars.iLanguage==0) ltemp1 = "10 Players -4 per round";
					else ltemp1 = "10 Spieler -4 pro Runde";
				break;
				default:
				break;
				}
				
				if(Label_Hint.GetComponent<ButtonControl>().HintText.Length>1)
				{
					if(MenuGameVars.iLanguage==0) Label_Hint.GetComponent<ButtonControl>().HintText[0] = "Amount of players and how many must leave each round";
					else Label_Hint.GetComponent<ButtonControl>().HintText[1] = "Anzahl der Spieler und wie viele jede Runde ausscheiden";
				}
			break;
			case 3:
				// Tournament sizes step by 8, so setting 0 gives 8 and setting 2 gives 24.
				if(MenuGameVars.iLanguage==0) ltemp1 = "Players: "+(((MenuGameVars.iMenuPlayers)+1)*8);
				else ltemp1 = "Spieler: "+((MenuGameVars.iMenuPlayers+1)*8);
			break;
			default:
			break;
			}
		break;
		case 5:
			// Opponent skill is shown only for KO and tournament, and other modes get an empty
			// label.
			if(MenuGameVars.iMenuScene<2)
			{
				ltemp1 = String.Empty;
			}
			else
			{
				switch(MenuGameVars.iMenuOppSkill)
				{
				case 0:
					if(MenuGameVars.iLanguage==0) ltemp1 = "Opponents: weak";
					else ltemp1 = "Gegner: schwach";
				break;
				case 1:
					if(MenuGameVars.iLanguage==0) ltemp1 = "Opponents: easy";
					else ltemp1 = "Gegner: einfach";
				break;
				case 2:
					if(MenuGameVars.iLanguage==0) ltemp1 = "Opponents: normal";
					else ltemp1 = "Gegner: normal";
				break;
				case 3:
					if(MenuGameVars.iLanguage==0) ltemp1 = "Opponents: good";
					else ltemp1 = "Gegner: schwer";
				break;
				case 4:
					if(MenuGameVars.iLanguage==0) ltemp1 = "Opponents: excellent";
					else ltemp1 = "Gegner: exzellent";
				break;
				default:
				break;
				}
			}
		break;
		case 6:
			switch(MenuGameVars.iMenuQuality)
			{
			case 0:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Quality: Very low";
				else ltemp1 = "Qualität: Sehr niedrig";
			break;
			case 1:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Quality: Low";
				else ltemp1 = "Qualität: Niedrig";
			break;
			case 2:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Quality: Modest";
				else ltemp1 = "Qualität: Durchschnitt";
			break;
			case 3:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Quality: Good";
				else ltemp1 = "Qualität: Gut";
			break;
			case 4:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Quality: Very good";
				else ltemp1 = "Qualität: Sehr gut";
			break;
			case 5:
				if(MenuGameVars.iLanguage==0) ltemp1 = "Quality: Fantastic";
				else ltemp1 = "Qualität: Ausgezeichnet";
			break;
			default:
			break;
			}
		break;
		case 7:
			// A negative height in the resolution table marks fullscreen, and Abs prints the size,
			// so 1024 and -768 give "Fullscreen: 1024 x 768".
			if(Global_Menu.iResosY[Global_Menu.iActualReso] < 0)
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Fullscreen: ";
				else ltemp1 = "Vollbild: ";
			}
			else
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Window: ";
				else ltemp1 = "Fenster: ";
			}
			
			ltemp1 += Global_Menu.iResosX[Global_Menu.iActualReso] +" x "+Mathf.Abs(Global_Menu.iResosY[Global_Menu.iActualReso]);
		break;
		case 8:
			if(MenuGameVars.oMenuSound)
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Sound: on";
				else ltemp1 = "Sound: an";
			}
			else
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Sound: off";
				else ltemp1 = "Sound: aus";
			}
		break;
		case 9:
			// Training has no high score, so the label is cleared.
			if(MenuGameVars.iMenuScene==-1)
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = string.Empty;
				else ltemp1 = string.Empty;
			}
			else
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Highscore: ";
				else ltemp1 = "Rekord: ";
				
				int cur = default(int);
				int[] parts = new int[3];
				
				// Selects the hiscore slot: solo uses 0, duel uses 1 plus the opponent, KO uses 25
				// plus 5 per player setting plus the skill, and any other scene uses 55 with the
				// same offsets. For example, KO setting 2 with skill 3 reads slot 38.
				switch(MenuGameVars.iMenuScene)
				{
				case 0:
					 cur = 0;
				break;
				case 1:
					 cur = 1 + MenuGameVars.iMenuPlayers;
				break;
				case 2:
					 cur = 25 + MenuGameVars.iMenuPlayers*5 + MenuGameVars.iMenuOppSkill;
				break;
				default:
					 cur = 55 + MenuGameVars.iMenuPlayers*5 + MenuGameVars.iMenuOppSkill;
				break;
				}
				
				// Each slot packs three scores in groups of three decimal digits, with the slow
				// speed in the highest group, so 12034056 splits into 12, 34 and 56.
				parts[0] = Mathf.FloorToInt(MenuGameVars.hiscore[cur]/1000000);
				parts[1] = Mathf.FloorToInt(MenuGameVars.hiscore[cur]/1000 - parts[0]*1000);
				parts[2] = Mathf.FloorToInt(MenuGameVars.hiscore[cur] - Mathf.FloorToInt(MenuGameVars.hiscore[cur]/1000)*1000);
				
				// iMenuLevel picks one of the three groups, so it must be 0 to 2.
				ltemp1 += parts[MenuGameVars.iMenuLevel];
			}
		break;
		case 10:
			if(MenuGameVars.oDoveScale)
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Big pigeons";
				else ltemp1 = "Große Tauben";
			}
			else
			{
				if(MenuGameVars.iLanguage==0) ltemp1 = "Normal pigeons";
				else ltemp1 = "Normale Tauben";
			}
		break;
		case 11:
			// Each else pairs with the nearest if, so inner elses pick German and outer ones fall
			// through: 0 gives method 1, 1 gives method 2 and any other value gives method 3.
			if(MenuGameVars.iMenuTouchSteuerung==0) if(MenuGameVars.iLanguage==0) ltemp1 = "Control method 1"; else ltemp1 = "Steuerung 1";
			else if(MenuGameVars.iMenuTouchSteuerung==1) if(MenuGameVars.iLanguage==0) ltemp1 = "Control method 2"; else ltemp1 = "Steuerung 2";
			else if(MenuGameVars.iLanguage==0) ltemp1 = "Control method 3"; else ltemp1 = "Steuerung 3";
		break;
		default:
		break;
		}
		
		// Every code ends here, so the label is written even when the text stayed empty.
		Label_Game[Adds].text = ltemp1;
	}

	/// <summary>
	/// Returns the name text for opponents 0 to 23, and any other index gives an empty name. With
	/// numbr set it adds the 1-based number, so opponent 0 reads "No. 1: " and then the name ("Nr."
	/// in German).
	/// </summary>
	public virtual string GetOppname (int opp, bool numbr)
	{
		string ltemp1 = null;
		ltemp1 = string.Empty;

		switch(opp)
		{
		case 0:
		ltemp1 = "Geoffrey (29%)";
		break;
		case 1:
		ltemp1 = "Tina (32%)";
		break;
		case 2:
		ltemp1 = "Edward (35%)";
		break;
		case 3:
		ltemp1 = "Marge (38%)";
		break;
		case 4:
		ltemp1 = "Steve (41%)";
		break;
		case 5:
		ltemp1 = "Ginger (44%)";
		break;
		case 6:
		ltemp1 = "Anne (47%)";
		break;
		case 7:
		ltemp1 = "Cliff (50%)";
		break;
		case 8:
		ltemp1 = "Benny (53%)";
		break;
		case 9:
		ltemp1 = "Michael (56%)";
		break;
		case 10:
		ltemp1 = "Lisa (59%)";
		break;
		case 11:
		ltemp1 = "Jenson (62%)";
		break;
		case 12:
		ltemp1 = "Daphne (65%)";
		break;
		case 13:
		ltemp1 = "Wilbur (68%)";
		break;
		case 14:
		ltemp1 = "Paul (71%)";
		break;
		case 15:
		ltemp1 = "Edwin (74%)";
		break;
		case 16:
		ltemp1 = "Jock (77%)";
		break;
		case 17:
		ltemp1 = "Bianca (80%)";
		break;
		case 18:
		ltemp1 = "Nelson (83%)";
		break;
		case 19:
		ltemp1 = "Maria (86%)";
		break;
		case 20:
		ltemp1 = "Howard (89%)";
		break;
		case 21:
		ltemp1 = "Celine (92%)";
		break;
		case 22:
		ltemp1 = "Keith (95%)";
		break;
		case 23:
		ltemp1 = "Ronya (98%)";
		break;
		default:
		break;
		}
		
		if(numbr)
		{
			if(MenuGameVars.iLanguage==0) ltemp1 = "No. "+(opp+1)+": "+ltemp1;
			else ltemp1 = "Nr. "+(opp+1)+": "+ltemp1;
		}

		return ltemp1;
	}
}
