/*
 * A menu-line button driven by Unity mouse callbacks: it moves its TextMesh line through normal,
 * enter and press colours, shows its own renderer as a backing while hovered, and writes a hint
 * into the object tagged HintLine. A release only counts as a click if the line still shows the
 * press colour, so the pointer must have gone down on this button and stayed on it. On a click,
 * `action` first saves, restores or applies backup copies of static MenuGameVars and Global_Menu
 * settings, then `numbr` picks the command, mostly forwarded to the Global_Menu component on
 * ParentScriptObject. MakeClick passes a value to the Modify component on the same object.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonControl : MonoBehaviour
{
	/// <summary>
	/// Selects the command run in OnMouseUp, and is compared with Global_Menu.iMenu to decide
	/// whether the button stays highlighted after a click.
	/// </summary>
	public int numbr;
	/// <summary>
	/// The default -1 matches no case of the action switch, so a click neither backs up nor
	/// restores any settings.
	/// </summary>
	public int action = -1;
	/// <summary>
	/// When true, this object's own renderer is the hover backing: hidden in Start, shown on enter,
	/// hidden on exit.
	/// </summary>
	public bool buttonBack = true;
	/// <summary>
	/// Recomputed on every mouse enter from whether the text line is empty, so a blank line ignores
	/// hover and clicks.
	/// </summary>
	private bool isEnabled=true;
	public bool hideMe;
	/// <summary>
	/// HintText and MenuText are indexed by MenuGameVars.iLanguage, and an empty array leaves the
	/// shown text alone.
	/// </summary>
	public string[] HintText;
	public string[] MenuText;
	/// <summary>
	/// One x position per language; -99 keeps the position set in the scene.
	/// </summary>
	public float[] MenuTextOffsetLanguage;
	public TextMesh textLine;
	public Camera ParentScriptObject;
	/// <summary>
	/// When assigned, these materials' colours overwrite the matching Color fields in Start.
	/// </summary>
	public Material GetColorNormal;
	public Material GetColorEnter;
	public Material GetColorPress;
	public Color ColorNormal;
	public Color ColorEnter;
	public Color ColorPress;
	
	public void OnEnable ()
	{
		// Deactivates this object and all its children as soon as it is enabled.
		if (hideMe) gameObject.SetActiveRecursively (false);
	}
	
	public void Start()
	{
		if (GetColorNormal) ColorNormal=GetColorNormal.color;
		if (GetColorEnter) ColorEnter=GetColorEnter.color;
		if (GetColorPress) ColorPress=GetColorPress.color;
		textLine.renderer.material.color=ColorNormal;
		
		TextMesh ButtonTextMesh = null;
		ButtonTextMesh=(TextMesh) textLine.GetComponent ("TextMesh");
		if (MenuText.Length>0) ButtonTextMesh.text=MenuText[MenuGameVars.iLanguage];
		
		// Clears the shared hint line so no earlier hint stays visible.
		ButtonTextMesh=(TextMesh)GameObject.FindWithTag("HintLine").GetComponent("TextMesh");
		ButtonTextMesh.text="";
		
		if (buttonBack) renderer.enabled=false;
		// Any value other than -99 replaces only the world x position and keeps y and z.
		if (MenuTextOffsetLanguage[MenuGameVars.iLanguage]!=-99)
		{
			float myX=MenuTextOffsetLanguage[MenuGameVars.iLanguage];
			Vector3 myPosition=transform.position;
			myPosition.x=myX;
			transform.position=myPosition;
		}
	}
	
	public void OnDisable ()
	{
		// Resets the colour so a button disabled while hovered does not come back highlighted.
		if(textLine!=null) textLine.renderer.material.color=ColorNormal;
		renderer.enabled=false;
	}
	
	public void OnMouseEnter()
	{
		// An empty text line disables this button until the next enter.
		if (textLine.text.Length>0) isEnabled=true;
		else isEnabled=false;
		
		if (isEnabled)
		{
			textLine.renderer.material.color=ColorEnter;
			if (ParentScriptObject)
			{
				Global_Menu setMenu=(Global_Menu) ParentScriptObject.GetComponent ("Global_Menu");
				setMenu.lineEnter();
			}
			if (HintText.Length>0)
			{
				TextMesh ButtonTextMesh=(TextMesh)GameObject.FindWithTag("HintLine").GetComponent("TextMesh");
				ButtonTextMesh.text=HintText[MenuGameVars.iLanguage];
			}
			if (buttonBack) renderer.enabled=true;
		}
	}
	
	public void OnMouseOver()
	{
		// Restores the hover look while the pointer stays over the button after a click reset it,
		// for example when numbr differs from Global_Menu.iMenu.
		if (isEnabled && !renderer.enabled)
		{
			if (buttonBack) renderer.enabled=true;
			textLine.renderer.material.color=ColorEnter;
		}
	}
	
	public void OnMouseExit()
	{
		if (isEnabled)
		{
			textLine.renderer.material.color=ColorNormal;
			TextMesh ButtonTextMesh=(TextMesh)GameObject.FindWithTag("HintLine").GetComponent("TextMesh");
			ButtonTextMesh.text="";
			if (buttonBack) renderer.enabled=false;
		}
	}
	
	public void OnMouseDown()
	{
		if (isEnabled) textLine.renderer.material.color=ColorPress;
	}
	
	public void OnMouseUp()
	{
		Global_Menu setMenu=null;
		// OnMouseExit sets the normal colour, so a press that left the button, or a release after
		// a press elsewhere, does not match ColorPress and is ignored.
		if (isEnabled && textLine.renderer.material.color==ColorPress)		// wurde losgelassen
		{
			if (ParentScriptObject)
			{
				setMenu=(Global_Menu) ParentScriptObject.GetComponent ("Global_Menu");
				setMenu.lineClick();
			}
			// The button for the menu that is now open keeps the enter colour, and the others
			// return to normal.
			if (numbr!=Global_Menu.iMenu) 
			{
				if (buttonBack) renderer.enabled=false;
				textLine.renderer.material.color=ColorNormal;
			}
			else textLine.renderer.material.color=ColorEnter;
		
			switch (action)	// aktiviere altes iMenuXXXVar zurück falls Esc:
			{
				// Actions 0 and 1 are a pair: 0 snapshots the game setup into the BAK fields, and
				// 1 copies the snapshot back, discarding changes.
				case 0:
						MenuGameVars.iMenuBAKLevel=MenuGameVars.iMenuLevel;
						MenuGameVars.iMenuBAKScene=MenuGameVars.iMenuScene;
						MenuGameVars.iMenuBAKPlayers=MenuGameVars.iMenuPlayers;
						MenuGameVars.iMenuBAKOppSkill=MenuGameVars.iMenuOppSkill;
					break;
				case 1:
						MenuGameVars.iMenuLevel=MenuGameVars.iMenuBAKLevel;
						MenuGameVars.iMenuScene=MenuGameVars.iMenuBAKScene;
						MenuGameVars.iMenuPlayers=MenuGameVars.iMenuBAKPlayers;
						MenuGameVars.iMenuOppSkill=MenuGameVars.iMenuBAKOppSkill;
					break;
				// Actions 2 and 3 do the same for quality, sound, scaling, resolution index and
				// touch mode.
				case 2:
						MenuGameVars.iMenuBAKQuality=MenuGameVars.iMenuQuality;
						MenuGameVars.oMenuBAKSound=MenuGameVars.oMenuSound;
						MenuGameVars.oMenuBAKDoveScale=MenuGameVars.oDoveScale;
						Global_Menu.iActualBAKReso=Global_Menu.iActualReso;
						MenuGameVars.iMenuBAKTouchSteuerung=MenuGameVars.iMenuTouchSteuerung;
					break;
				case 3:
						MenuGameVars.iMenuQuality=MenuGameVars.iMenuBAKQuality;
						MenuGameVars.oMenuSound=MenuGameVars.oMenuBAKSound;
						MenuGameVars.oDoveScale=MenuGameVars.oMenuBAKDoveScale;
						Global_Menu.iActualReso=Global_Menu.iActualBAKReso;
						MenuGameVars.iMenuTouchSteuerung=MenuGameVars.iMenuBAKTouchSteuerung;
					break;
				// Applies only what changed since the snapshot. For example, BAK quality 3 and
				// current 5 calls ChangeQuality(5) and then sets BAK to 5, so a later cancel keeps
				// 5.
				case 4:
						if (MenuGameVars.iMenuBAKQuality!=MenuGameVars.iMenuQuality)
						{
							((Global_Menu) ParentScriptObject.GetComponent(typeof(Global_Menu))).ChangeQuality(MenuGameVars.iMenuQuality);
						}
						// CheckResolution receives the stored table entry, whose height is
						// negative for fullscreen. With onlySetReso false it looks that pair up
						// again and resets both iActualReso and iActualBAKReso.
						if (Global_Menu.iActualBAKReso!=Global_Menu.iActualReso)
						{
							((GetResolutions) ParentScriptObject.GetComponent(typeof(GetResolutions))).StartCoroutine ( ((GetResolutions) ParentScriptObject.GetComponent(typeof(GetResolutions))).CheckResolution (Global_Menu.iResosX[Global_Menu.iActualReso],Global_Menu.iResosY[Global_Menu.iActualReso],false));
							((InOutRange)ParentScriptObject.GetComponent(typeof(InOutRange))).Restart();
						}
						MenuGameVars.iMenuBAKQuality=MenuGameVars.iMenuQuality;
						Global_Menu.iActualBAKReso=Global_Menu.iActualReso;
					break;
				case 5:
						MenuGameVars.oHasSavedGame=false;
					break;
			}
			
			switch (numbr)	// Wird gedrückt:
			{
				case 0:
					// A scene of -1 clears the saved-game flag before the game starts.
					if (MenuGameVars.iMenuScene==-1) MenuGameVars.oHasSavedGame=false;
					setMenu.startGame();
					setMenu.newMenu(7);
				break;
				case 1:
					setMenu.newMenu (1);
					OnMouseExit();
				break;
				case 2:
					MakeClick(109);
					setMenu.newMenu(2);
					OnMouseExit();
				break;
				case 3:
					setMenu.newMenu(3);
					Global_Menu.iTextInfoPage=0;
					setMenu.writeManual(0);
					OnMouseExit();
				break;
				case 4:
					// The very first open after start shows menu 0 once and clears the flag; later
					// opens show menu 4.
					if (MenuGameVars.oVeryFirstStartForManual)
					{
						MenuGameVars.oVeryFirstStartForManual=false;
						setMenu.newMenu(0);
					}
					else setMenu.newMenu(4);
					OnMouseExit();
				break;
				case 5:
					setMenu.newMenu(5);
					OnMouseExit();
				break;
				case 6:
					setMenu.newMenu(6);
					OnMouseExit();
				break;
				case 7:
					MakeClick(1);
					setMenu.startGame();
					setMenu.newMenu(7);
				break;
				case 10:
					setMenu.writeManual(-1);
				break;
				case 11:
					setMenu.writeManual(1);
				break;
				case 12:
					setMenu.newMenu(6);
					OnMouseExit();
				break;
				// On mobile the quality cycles 0 to 5. On desktop it steps by two and wraps to 1,
				// so 1, 3, 5, 1; starting from 4 gives 6, which wraps to 1.
				case 20:				// Quality (100)
					if (MenuGameVars.isMobile)
					{
						MenuGameVars.iMenuQuality++;
						if (MenuGameVars.iMenuQuality>5) MenuGameVars.iMenuQuality=0;
					}
					else
					{
						MenuGameVars.iMenuQuality+=2;
						if (MenuGameVars.iMenuQuality>5) MenuGameVars.iMenuQuality=1;
					}
					MakeClick(6);
				break;
				case 21:				// Resolution (101)
					// On mobile this toggles the scaling flag. On desktop it only advances the
					// index, wrapping at iResosAmount; the mode is applied later by action 4.
					if (MenuGameVars.isMobile)
					{
						MenuGameVars.oDoveScale = !MenuGameVars.oDoveScale;
						MakeClick(10);
					}
					else
					{
						Global_Menu.iActualReso++;
						if (Global_Menu.iActualReso>=Global_Menu.iResosAmount) Global_Menu.iActualReso=0;
						MakeClick(7);
					}
				break;
				case 22:				// Sound (102)
					MenuGameVars.oMenuSound=!MenuGameVars.oMenuSound;
					MakeClick(8);
				break;
				case 23:				// Touchsteuerung
					// Touch control mode cycles 0, 1, 2.
					MenuGameVars.iMenuTouchSteuerung++;
					if (MenuGameVars.iMenuTouchSteuerung>2) MenuGameVars.iMenuTouchSteuerung=0;
					MakeClick(11);
				break;
				case 90:				// Language Up - aber erst in Sprache speichern
					setMenu.changeLanguage(-1);
				break;
				case 91:				// English
					setMenu.changeLanguage(0);
				break;
				case 92:				// German
					setMenu.changeLanguage(1);
				break;
				case 95:				// download update
					((MenuGameVars) ParentScriptObject.GetComponent(typeof(MenuGameVars))).SaveVars();
					OnMouseExit();
					DownloadUpdate();
					if (MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length>0) Application.LoadLevel(MenuGameVars.DemoSplashScreen);
					else Application.Quit();
				break;
				case 96:
					((MenuGameVars) ParentScriptObject.GetComponent(typeof(MenuGameVars))).SaveVars();
					OnMouseExit();
					if (MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length>0) Application.LoadLevel(MenuGameVars.DemoSplashScreen);
					else Application.Quit();
				break;
				case 97:				// website besuchen
					((MenuGameVars) ParentScriptObject.GetComponent(typeof(MenuGameVars))).SaveVars();
					OnMouseExit();
					VisitHomePage();
					if (MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length>0) Application.LoadLevel(MenuGameVars.DemoSplashScreen);
					else Application.Quit();
				break;
				case 98:
					setMenu.newMenu(0);
					OnMouseExit();
				break;
				case 99:				// Quit Game
					((MenuGameVars) ParentScriptObject.GetComponent(typeof(MenuGameVars))).SaveVars();
					OnMouseExit();
					// Restores the stored screen size only on desktop builds, when the
					// registration check ran and ResetScreenX was set.
					if (MenuGameVars.RegisterCheckCalled && MenuGameVars.ResetScreenX>-1 && !MenuGameVars.isWeb && !MenuGameVars.isMobile) Screen.SetResolution(MenuGameVars.ResetScreenX,MenuGameVars.ResetScreenY,false);
					if (MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length>0) Application.LoadLevel(MenuGameVars.DemoSplashScreen);
					else Application.Quit();
				break;
				case 100:				// Scene wählen (103)
					// The scene cycles -1, 0, 1, 2, and the player count resets because its range
					// depends on the scene.
					MenuGameVars.iMenuScene++;
					if (MenuGameVars.iMenuScene>2) MenuGameVars.iMenuScene=-1;
					MenuGameVars.iMenuPlayers=0;
					MakeClick(2);
					MakeClick(104);
					MakeClick(205);
					MakeClick(309);
				break;
				case 101:				// Level wählen (107)
					MenuGameVars.iMenuLevel++;
					if (MenuGameVars.iMenuLevel>2) MenuGameVars.iMenuLevel=0;
					MakeClick(3);
					MakeClick(109);
				break;
				case 102:				// Players wählen (108)
					// Scene -1 cycles a training station from 1 to 8. Otherwise the player count
					// is bounded per scene: always 0 in scene 0, 0 to 23 in scene 1, 0 to 5 in
					// scene 2, and 0 to 1 in scene 3.
					if (MenuGameVars.iMenuScene==-1)
					{
						MenuGameVars.iTrainingStation++;
						if (MenuGameVars.iTrainingStation>8) MenuGameVars.iTrainingStation=1;						
					}
					else
					{
						MenuGameVars.iMenuPlayers++;
					
						if (MenuGameVars.iMenuScene==0) MenuGameVars.iMenuPlayers=0;
						if (MenuGameVars.iMenuScene==1 && MenuGameVars.iMenuPlayers>23) MenuGameVars.iMenuPlayers=0;
						if (MenuGameVars.iMenuScene==2 && MenuGameVars.iMenuPlayers>5) MenuGameVars.iMenuPlayers=0;
						if (MenuGameVars.iMenuScene==3 && MenuGameVars.iMenuPlayers>1) MenuGameVars.iMenuPlayers=0;
					}
					MakeClick(4);
					MakeClick(109);
				break;
				case (103):				// Skill wählen (106)
					// Opponent skill cycles 0 to 4.
					MenuGameVars.iMenuOppSkill++;
					if (MenuGameVars.iMenuOppSkill>4) MenuGameVars.iMenuOppSkill=0;
					MakeClick(5);
					MakeClick(109);
				break;
			}
		}
	}

	
	/// <summary>
	/// Only restores the stored screen size, under the same conditions as quitting.
	/// </summary>
	public void VisitMarketPlace()
	{
		if (MenuGameVars.RegisterCheckCalled && MenuGameVars.ResetScreenX>-1 && !MenuGameVars.isWeb && !MenuGameVars.isMobile) Screen.SetResolution(MenuGameVars.ResetScreenX,MenuGameVars.ResetScreenY,false);
	}
	
	public void DownloadUpdate()
	{
		// Opens the update link and then restores the stored screen size, like VisitHomePage.
		Application.OpenURL (MenuGameVars.sUpdateLink);
		if (MenuGameVars.RegisterCheckCalled && MenuGameVars.ResetScreenX>-1 && !MenuGameVars.isWeb && !MenuGameVars.isMobile) Screen.SetResolution(MenuGameVars.ResetScreenX,MenuGameVars.ResetScreenY,false);
	}

	
	public void VisitHomePage()
	{
		Application.OpenURL ("http://www.game-studio.example/");
		if (MenuGameVars.RegisterCheckCalled && MenuGameVars.ResetScreenX>-1 && !MenuGameVars.isWeb && !MenuGameVars.isMobile) Screen.SetResolution(MenuGameVars.ResetScreenX,MenuGameVars.ResetScreenY,false);
	}

	/// <summary>
	/// The click path in OnMouseUp may already have set the normal colour; this re-applies the
	/// hover look so a button that changes an option stays highlighted.
	/// </summary>
	public void MakeClick(int val)
	{
		((Modify) GetComponent(typeof(Modify))).DoModify(val);
		textLine.renderer.material.color=ColorEnter;
		if (buttonBack) renderer.enabled=true;
	}
}
