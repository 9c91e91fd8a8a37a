/*
 * Drives the main menu scene with simulated clicks, keys and waits, then checks the static menu
 * globals, the shown text, player prefs and engine flags. Most tests begin with Full, which passes
 * the registration gate and loads scene 2. Btn and Obj search Engine.Objects in order and return
 * the first match, so they also reach objects on hidden pages. UpdateList writes an update list
 * beside the prefs file and points UPDATE_LINK at it. Dispose clears that variable, puts LANG back
 * to the value captured when the class was first used, deletes the list and then runs the base
 * cleanup.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The main menu's jobs 5-11, from the Menu scene as the host builds it.
public class MenuTests : Fresh
{
	/// <summary>
	/// Read once, before any test sets LANG, so Dispose can restore the value the process started
	/// with after a test switches to German.
	/// </summary>
	static readonly string lang = Environment.GetEnvironmentVariable("LANG");

	/// <summary>
	/// Returns whatever the menu last wrote into the object tagged HintLine; hovering a button sets
	/// it.
	/// </summary>
	static string Hint() { return GameObject.FindWithTag("HintLine").GetComponent<TextMesh>().text; }

	// the menu button of that number (on any page, shown or not)
	static ButtonControl Btn(int numbr)
	{
		// Returns the first button with that number; null when none matches, so a later call on
		// the result throws.
		foreach (GameObject g in Engine.Objects)
		{
			ButtonControl b = g.GetComponent<ButtonControl>();
			if (b != null && b.numbr == numbr) return b;
		}
		return null;
	}

	// an object of the scene by name, shown or not
	static GameObject Obj(string name)
	{
		foreach (GameObject g in Engine.Objects)
			if (g.name == name) return g;
		return null;
	}

	// the pointer comes, presses and releases in one frame
	static void Press(ButtonControl b)
	{
		// No Engine.Frame between the three handlers, unlike the first Job6 test; the wrap tests
		// count on each Press moving a setting by exactly one step.
		b.OnMouseEnter();
		b.OnMouseDown();
		b.OnMouseUp();
	}

	// the menu, behind the registration
	static void Full()
	{
		// Running 0.1 s lets the menu's start-up finish before a test asserts anything.
		BehindTheGate();
		Engine.Load(2);
		Engine.Run(0.1f);
	}

	// the update list that wwweb reads
	string UpdateList(string lines)
	{
		// The name comes from the per-test prefs file, so Dispose can delete it by the same name.
		string f = prefsFile + ".www";
		File.WriteAllText(f, lines);
		Environment.SetEnvironmentVariable("UPDATE_LINK", f);
		return f;
	}

	public override void Dispose()
	{
		// The variables are reset before base.Dispose, so the next test starts without a leftover
		// update link or language.
		Environment.SetEnvironmentVariable("UPDATE_LINK", null);
		Environment.SetEnvironmentVariable("LANG", lang);
		File.Delete(prefsFile + ".www");
		base.Dispose();
	}

	[Fact]
	public void Job5_FirstStartOpensTheManualThenPagesHintsEscapeAndLabels()
	{
		// On the first start the menu opens on the manual, page 3, instead of the main page.
		Full();
		Assert.Equal(3, Global_Menu.iMenu);
		string s = Shown();
		Assert.Contains("Text 'SKEET - MANUAL'", s);
		Assert.Contains("Text 'V 1.12'", s);
		Assert.Contains("Text 'Registered to: Name'", s);
		// Back from the manual after a first start leads to page 0.
		Do("click Back");
		Assert.Equal(0, Global_Menu.iMenu);
		s = Shown();
		Assert.Contains("Text 'Main Menu'", s);
		Assert.DoesNotContain("In the Demo", s);	// demo-only and update-only notices removed
		Assert.DoesNotContain("Update", s);

		// Button 2 is New Game: hovering sets its hint and recolours its text with ColorEnter.
		ButtonControl newGame = Btn(2);
		newGame.OnMouseEnter();
		Assert.Equal("Choose mode, pigeons and opponents", Hint());
		Assert.Equal(newGame.ColorEnter, newGame.textLine.renderer.material.color);
		Assert.True(newGame.renderer.enabled);
		Do("click New Game");
		Assert.Equal(2, Global_Menu.iMenu);
		// Escape from the setup page (2) returns to page 0.
		Do("key escape");
		Assert.Equal(0, Global_Menu.iMenu);
		Assert.Contains("Text 'Main Menu'", Shown());

		Do("click Quit");	// saves and quits: the next start is a later one
		Assert.True(Engine.HasQuit);
		// The later start opens on page 0, not on the manual.
		Restart(2);
		Engine.Run(0.1f);
		Assert.Equal(0, Global_Menu.iMenu);
	}

	[Fact]
	public void Job6_GameSetupButtonsLabelsCancelAndStart()
	{
		Full();
		Do("click Back", "click New Game");
		// Button 101 sets the pigeon speed; one frame after each of enter, down and up copies a
		// real click, and the release raises iMenuLevel from 0 to 1.
		ButtonControl speed = Btn(101);
		speed.OnMouseEnter();
		Engine.Frame();
		speed.OnMouseDown();
		Engine.Frame();
		speed.OnMouseUp();
		Engine.Frame();
		Assert.Equal(1, MenuGameVars.iMenuLevel);
		Assert.Equal("Pigeons: normal", speed.textLine.text);
		Assert.Equal("Speed of the pigeons", Hint());

		// The preview picture shows only while iMenuScene is 1.
		Renderer preview = Obj("PreviewPic").renderer;
		Assert.False(preview.enabled);
		Do("click Mode: Solo");
		Assert.Equal(1, MenuGameVars.iMenuScene);
		Assert.Equal("No. 1: Geoffrey (29%)", Btn(102).textLine.text);
		Assert.Equal("Choose opponent", Btn(102).HintText[0]);
		Assert.True(preview.enabled);
		Do("click Mode: Duel");
		Assert.False(preview.enabled);
		Do("click Cancel");	// action 1 restores what entering (action 0) kept
		Assert.Equal(0, MenuGameVars.iMenuScene);
		Assert.Equal(0, MenuGameVars.iMenuLevel);

		// Cancel put the level back to 0, so the Pigeons click makes it 1 again. Start then loads
		// Game within 0.1 s and stores that level under iMenuLevel.
		Do("click New Game", "click Pigeons", "click Start", "wait 0.1");
		Assert.Equal("Solo, normal pigeons", MenuGameVars.titleOfGame);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("iMenuLevel"));
	}

	[Fact]
	public void Job6_ModeLimitsAndTheKnockOutTitle()
	{
		Full();
		Do("click Back", "click New Game", "click Mode", "click Mode");	// solo, duel, KO
		ButtonControl players = Btn(102), skill = Btn(103), mode = Btn(100);
		TextMesh hiscore = Obj("Hiscore").GetComponent<TextMesh>();
		// From 0, presses one to five give 1 to 5, and the sixth gives 0.
		for (int i = 0; i < 6; i++) Press(players);
		Assert.Equal(0, MenuGameVars.iMenuPlayers);	// KO wraps after 5
		// From 0, five presses run 1, 2, 3, 4, 0, which the label shows as weak.
		for (int i = 0; i < 5; i++) Press(skill);
		Assert.Equal("Opponents: weak", skill.textLine.text);	// 4 wraps to 0
		// In training (-1) the skill label and the hiscore are blank.
		Press(mode);
		Assert.Equal(-1, MenuGameVars.iMenuScene);	// KO wraps to training
		Assert.Equal("", skill.textLine.text);
		Assert.Equal("", hiscore.text);
		// In training the players button selects the station instead.
		for (int i = 0; i < 8; i++) Press(players);
		Assert.Equal(1, MenuGameVars.iTrainingStation);	// 8 wraps to 1
		Assert.Equal("Station: 1", players.textLine.text);
		Assert.Equal("Training session on selected station", Hint());
		// Two presses move iMenuScene from -1 through 0 to 1, where the players button walks
		// through the opponents.
		Press(mode);
		Press(mode);
		// The label counts from one, so the 23rd step reads No. 24.
		for (int i = 0; i < 23; i++) Press(players);
		Assert.Equal("No. 24: Ronya (98%)", players.textLine.text);
		Press(players);
		Assert.Equal(0, MenuGameVars.iMenuPlayers);	// duel wraps after 23
		// Back in KO, five presses reach the entry labelled 10 players, 4 out per round.
		Press(mode);
		for (int i = 0; i < 5; i++) Press(players);
		Assert.Equal("10 Players -4 per round", players.textLine.text);
		// Button 7 is Start: it writes a shortened title to the Title mesh and the full one to
		// titleOfGame.
		Press(Btn(7));
		Assert.Equal("KO with 10 Players (-4 p.r.), Opps weak, slow pigeons", Obj("Title").GetComponent<TextMesh>().text);
		Assert.Equal("KO with 10 Players (-4 per round), Opps weak, slow pigeons", MenuGameVars.titleOfGame);
		// a tournament, from a stored setup: its title names the players too
		MenuGameVars.iMenuScene = 3;
		MenuGameVars.iMenuPlayers = 1;
		Press(Btn(7));
		Assert.Equal("Tournament with 16 Players Opps weak, slow pigeons", MenuGameVars.titleOfGame);
	}

	[Fact]
	public void Job6_ContinueGameStartsTheSavedGame()
	{
		// With oHasSavedGame stored, button 0 reads Continue Game and clicking it loads Game.
		PlayerPrefs.SetInt("oMenuSound", 1);
		PlayerPrefs.SetInt("oHasSavedGame", 1);
		Full();
		Assert.Equal("Continue Game", Btn(0).textLine.text);
		Do("click Continue Game", "wait 0.1");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(MenuGameVars.oHasSavedGame);
	}

	[Fact]
	public void Job7_OptionsCancelApplyAndRestart()
	{
		Full();
		// JoyPad places its textures from the scene's insets, however often it resizes (scale 2)
		GameObject padObj = new GameObject("Pad");
		// The pad stays inactive while its fields are set and is only activated once they are all
		// in place.
		padObj.active = false;
		JoyPad pad = padObj.AddComponent<JoyPad>();
		GUITexture t1 = new GameObject("T1").AddComponent<GUITexture>(), t2 = new GameObject("T2").AddComponent<GUITexture>();
		t1.pixelInset = t2.pixelInset = new Rect(10f, 20f, 30f, 40f);
		// A default size of half the screen gives a scale of 2, so the inset 10, 20, 30, 40
		// becomes 20, 40, 60, 80 in both lists.
		pad.GUIDefaultScreenSize = new Vector2(Screen.width / 2f, Screen.height / 2f);
		pad.GUITextureResize = new[] { t1 };
		pad.GUITextureResizeCorrectAspect = new[] { t2 };
		// The unused lists are set to empty arrays instead of being left null.
		pad.GUICursor = pad.GUITextureResizeCorrectAspectUp = pad.GUITextureResizeCorrectAspectRatioUp = new GUITexture[0];
		pad.GUITextResize = new GUIText[0];
		padObj.active = true;
		pad.GUIResize();
		Assert.Equal(new Rect(20f, 40f, 60f, 80f), t1.pixelInset);
		Assert.Equal(new Rect(20f, 40f, 60f, 80f), t2.pixelInset);
		Do("click Back", "click Options");
		// Opening Options fills the resolution tables; index 2 is the current window, 801 x 501.
		Assert.Equal(new[] { 800, 1024, 801, 886, 972 }, Global_Menu.iResosX);
		Assert.Equal(new[] { -600, -768, 501, 554, 608 }, Global_Menu.iResosY);
		Assert.Contains("Text 'Window: 801 x 501'", Shown());
		// Quality goes 3, 5, 1. The window index goes from 2 through 3 and 4 to 0, the fullscreen
		// 800 x 600 entry. Sound and control each flip once.
		Do("click Quality", "click Quality", "click Window", "click Window", "click Window", "click Sound", "click Control");
		string s = Shown();
		Assert.Contains("Text 'Quality: Low'", s);	// 3, 5, 1
		Assert.Contains("Text 'Fullscreen: 800 x 600'", s);
		Assert.Contains("Text 'Sound: off'", s);
		Assert.Contains("Text 'Control method 2'", s);
		// Cancel puts back quality 3, sound on, resolution index 2 and control 0.
		Do("click Cancel");
		Assert.Equal(3, MenuGameVars.iMenuQuality);
		Assert.True(MenuGameVars.oMenuSound);
		Assert.Equal(2, Global_Menu.iActualReso);
		Assert.Equal(0, MenuGameVars.iMenuTouchSteuerung);

		// The cursor is narrower than 32 at the current window size.
		GUITexture cursor = GameObject.Find("Cursor").GetComponent<GUITexture>();
		Assert.True(cursor.pixelInset.width < 32f);
		// One Quality click from 3 gives 5, and three Window clicks give index 0 again; Apply then
		// changes the screen, the camera aspect and the pad.
		Do("click Options", "click Quality", "click Window", "click Window", "click Window", "click Sound", "click Apply");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal(800, Screen.width);
		Assert.True(Screen.fullScreen);
		Assert.Equal(MenuGameVars.nativeAspect, Camera.main.aspect);
		Assert.Equal(32f, cursor.pixelInset.width);	// JoyPad resized for the native size
		Engine.Run(1f);
		Assert.Equal(800, PlayerPrefs.GetInt("iScreenX"));	// the camera fit searched again

		// After quit and restart, the applied quality, sound, resolution and fullscreen come back
		// from prefs.
		Do("click Quit");
		Restart(2);
		Engine.Run(0.1f);
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.False(MenuGameVars.oMenuSound);
		Assert.Equal(0, Global_Menu.iActualReso);
		Assert.Equal(600, Screen.height);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void Job8_ManualPagesStopAtTheEnds()
	{
		Full();
		// The manual picture shows only on the first page.
		GameObject pic = Obj("ManualPic");
		TextMesh first = Obj("ManualLine0").GetComponent<TextMesh>();
		Assert.True(pic.active);
		Do("click Next page >");
		Assert.Equal("Modes: Training repeats one chosen station.", first.text);
		Assert.False(pic.active);
		// The second Next stays on page 1, the last page.
		Do("click Next page >");
		Assert.Equal(1, Global_Menu.iTextInfoPage);
		// Two Previous clicks from page 1 stop at 0.
		Do("click < Previous page", "click < Previous page");
		Assert.Equal(0, Global_Menu.iTextInfoPage);
		Assert.Equal("SKEET - MANUAL", first.text);
		Assert.True(pic.active);
		Do("click Back");	// after the very first start: the main page
		Assert.Equal(0, Global_Menu.iMenu);
		// A manual opened from Help returns to the help page (4) on Back.
		Do("click Help", "click Manual", "click Back");
		Assert.Equal(4, Global_Menu.iMenu);
	}

	[Fact]
	public void Job9_LanguageChoiceOutlastsTheReload()
	{
		// A German LANG makes the menu start in German.
		Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		Full();
		Assert.Equal("SKEET - ANLEITUNG", Obj("ManualLine0").GetComponent<TextMesh>().text);
		// Choosing English reloads the menu after 0.1 s: iLanguage becomes 0 and the main page is
		// shown.
		Do("click Zurück", "click Optionen", "click English", "wait 0.1");
		Assert.Equal(0, MenuGameVars.iLanguage);
		Assert.Equal(0, Global_Menu.iMenu);
		Assert.Contains("Text 'Main Menu'", Shown());
		// Button 99 is Quit; its hint now comes from the English texts.
		Btn(99).OnMouseEnter();
		Assert.Equal("Leave the game", Hint());
		Do("click Help", "click Manual");
		Assert.Contains("Text 'SKEET - MANUAL'", Shown());
		// Switching back from Options sets iLanguage to 1, and the reload keeps page 1, the
		// options, now in German.
		Do("key escape", "click Options", "click Language: English", "wait 0.1");
		Assert.Equal(1, MenuGameVars.iLanguage);
		Assert.Equal(1, Global_Menu.iMenu);
		Assert.Contains("Text 'Optionen'", Shown());
	}

	[Fact]
	public void Job10_UpdateDownloadSavesOpensAndQuits()
	{
		// Entries take three lines each: a name, a version and a link. Only the entry for this
		// game counts, and the other is skipped.
		UpdateList("Other\n5000\nx\nSkeet\n1130\nhttp://upd.example/skeet\n");
		Full();
		Do("click Back");
		Assert.Contains("Text 'An Update is available. Click onto right button to download!'", Shown());
		// Download opens the listed link and quits, and the prefs are written first.
		Do("click Help", "click Links", "click Download the update");
		Assert.Equal(new[] { "http://upd.example/skeet" }, Application.OpenedURLs);
		Assert.True(Engine.HasQuit);
		Assert.True(PlayerPrefs.HasKey("oMenuSound"));
	}

	[Fact]
	public void Job10_UpdateCheckVersionAndDays()
	{
		// A listed version the menu does not treat as newer: only the homepage link is offered.
		string list = UpdateList("Skeet\n1120\nhttp://upd.example/skeet\n");
		Full();
		Do("click Back", "click Help", "click Links");
		Assert.Contains("Text 'Visit homepage'", Shown());
		Assert.DoesNotContain("Download the update", Shown());
		// The newer list is ignored on this restart because today's check has already run.
		File.WriteAllText(list, "Skeet\n1130\nhttp://upd.example/skeet\n");
		Restart(2);
		Engine.Run(0.1f);
		Assert.False(MenuGameVars.oUpdateAvailable);	// checked today already
		// a server that never answers: the menu comes after 10 s, with no update
		Environment.SetEnvironmentVariable("UPDATE_LINK", Silent());
		// With LastWWW gone a check is due; the silent server holds the restart for about 10 s.
		PlayerPrefs.DeleteKey("LastWWW");
		DateTime start = DateTime.Now;
		Restart(2);
		Assert.InRange((DateTime.Now - start).TotalSeconds, 9, 20);
		Assert.False(MenuGameVars.oUpdateAvailable);
		UpdateList("Skeet\n1130\nhttp://upd.example/skeet\n");
		// An old LastWWW stamp makes the check due again, so the newer entry is found.
		PlayerPrefs.SetInt("LastWWW", 20000101);
		Restart(2);
		Engine.Run(0.1f);
		Assert.True(MenuGameVars.oUpdateAvailable);
		// Visit homepage opens the fixed homepage and quits.
		Do("click Back", "click Help", "click Links", "click Visit homepage");
		Assert.Equal(new[] { "http://www.game-studio.example/" }, Application.OpenedURLs);
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void Job10_DemoThroughRegistrationLeavesToTheDemoEnd()
	{
		// The demo path picks the demo entry's link, not the full game's.
		UpdateList("Skeet\n1130\nhttp://upd.example/skeet\nSkeetDemo\n1130\nhttp://upd.example/demo\n");
		Engine.Load(0);
		// The 4 s wait lets the demo information unlock its buttons before Play is clicked.
		Do("wait 0.1", "click continue with the DEMO", "wait 4", "click Play Skeet demo", "wait 0.1", "click Back");
		string s = Shown();
		Assert.Contains("Text 'In the Demo a game ends at the fourth station!'", s);
		Assert.Contains("Text 'An Update is available.", s);
		Assert.DoesNotContain("Registered", s);
		Assert.Equal("http://upd.example/demo", MenuGameVars.sUpdateLink);
		// In the demo, closing the window loads DemoEnd instead of quitting.
		Do("close");
		Assert.False(Engine.HasQuit);
		Assert.Equal("DemoEnd", Application.loadedLevelName);
	}

	[Fact]
	public void Job10_DemoQuitRestoresTheScreenAndShowsTheDemoEnd()
	{
		RegisterVars.Checked = RegisterVars.ContinueDemo = true;	// as Register.CallGameDemo leaves them
		RegisterVars.RegName = "";
		RegisterVars.DemoSplashScreen = "DemoEnd";
		// Quit in the demo restores this 640 x 480 size before loading DemoEnd.
		RegisterVars.ResetScreenX = 640;
		RegisterVars.ResetScreenY = 480;
		Engine.Load(2);
		Engine.Run(0.1f);
		Do("click Back", "click Quit");
		Assert.False(Engine.HasQuit);
		Assert.Equal(640, Screen.width);
		Assert.Equal("DemoEnd", Application.loadedLevelName);
		Assert.True(PlayerPrefs.HasKey("oMenuSound"));
	}

	[Fact]
	public void Job11_CameraFitIsStoredWithTheScreenSizeAndReused()
	{
		Full();
		GameObject inRange = Obj("InRange"), out1 = Obj("OutRange1"), out2 = Obj("OutRange2");
		// Within 1 s InOutRange finds the fit, disables itself and stores the camera z with the
		// screen size.
		Engine.Run(1f);
		InOutRange range = Camera.main.GetComponent<InOutRange>();
		Assert.False(range.enabled);
		float z = Camera.main.transform.position.z;
		Assert.Equal(z, PlayerPrefs.GetFloat("fCameraPosOrOrthoMenu"));
		Assert.Equal(Screen.width, PlayerPrefs.GetInt("iScreenX"));
		Assert.Equal(Screen.height, PlayerPrefs.GetInt("iScreenY"));
		// The markers are activated only to check the fit: InRange is visible and at least one out
		// marker is not.
		inRange.active = out1.active = out2.active = true;
		Assert.True(inRange.renderer.isVisible);
		Assert.False(out1.renderer.isVisible && out2.renderer.isVisible);

		// At the same size the stored z is reused and the search stays off.
		Engine.Load(2);	// the next load at the same size
		Assert.Equal(z, Camera.main.transform.position.z);
		Assert.False(Camera.main.GetComponent<InOutRange>().enabled);

		// a game fit found at this size; a new size: the menu fits again, then the game searches
		PlayerPrefs.SetFloat("fCameraPosOrOrthoGame", -30f);
		MenuGameVars.fCameraPosOrOrthoGame = -30f;
		// A new size makes the stored sizes stale, so the menu searches again and stores 800.
		Screen.SetResolution(800, 600, false);
		Engine.Load(2);
		Engine.Run(1f);
		Assert.Equal(800, PlayerPrefs.GetInt("iScreenX"));
		// The game camera is built inactive and activated once its targets are set. Its fit is
		// enabled and leaves -30, so a game fit stored for the old size is not reused.
		GameObject game = new GameObject("GameCamera");
		game.active = false;
		InOutRange fit = game.AddComponent<InOutRange>();
		fit.cam = game.AddComponent<Camera>();
		fit.InRange = Obj("InRange");
		fit.OutRange = new[] { Obj("OutRange1"), Obj("OutRange2") };
		game.active = true;
		Assert.True(fit.enabled);
		Assert.NotEqual(-30f, game.transform.position.z);
	}

	[Fact]
	public void Job11_ObjectInRangeFitsOnceAndKeepsTheDistance()
	{
		Engine.AddScene("Fit", () => {
			GameObject cam = new GameObject("Cam");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			ObjectInRange fit = cam.AddComponent<ObjectInRange>();
			// In sits at x 1.5 and Out at x 3, so a fitted view can show In while leaving Out
			// outside.
			fit.InRange = new GameObject("In");
			fit.InRange.transform.position = new Vector3(1.5f, 0f, 0f);
			fit.InRange.AddComponent<MeshRenderer>();
			fit.OutRange = new GameObject("Out");
			fit.OutRange.transform.position = new Vector3(3f, 0f, 0f);
			fit.OutRange.AddComponent<MeshRenderer>();
		});
		// Loading places the camera at z -4.25 before any search step.
		Engine.Load(6);
		ObjectInRange f = Camera.main.GetComponent<ObjectInRange>();
		Assert.Equal(-4.25f, f.transform.position.z);
		Engine.Run(0.2f);
		float z = f.transform.position.z;
		// The search moves the camera forward, disables itself, sets objectInRangeDone and hides
		// both markers.
		Assert.True(z > -4.25f && !f.enabled && MenuGameVars.objectInRangeDone);
		Assert.False(f.InRange.active || f.OutRange.active);
		f.InRange.active = f.OutRange.active = true;
		// Re-activated, exactly one of the two markers is visible.
		Assert.NotEqual(f.InRange.renderer.isVisible, f.OutRange.renderer.isVisible);

		Engine.Load(6);	// a later load reuses the distance without a new search
		f = Camera.main.GetComponent<ObjectInRange>();
		Assert.False(f.enabled);
		Assert.Equal(z, f.transform.position.z);
	}
}
