/*
 * Builds each of the game's scenes in code. RegisterAll passes one builder method per scene to
 * Engine.AddScene, and nothing else here calls the builders. Each builder creates the scene's
 * GameObjects, adds the game's script components and fills their public fields the way a saved
 * scene would. The builders share no state beyond the static field coordinates and the aim-house
 * string that Game reads. Helpers at the end make named objects, labels, buttons, and materials
 * and textures that are nothing but a name. Scene names written into script fields must match the
 * names given in RegisterAll.
 */
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The game's six scenes in build order, built as the editor's scenes would hold them: the
	/// objects, their components and the field values the scripts read. Art and sound are blank
	/// placeholders named after what they stand for.
	/// </summary>
	public static class Scenes
	{
		public static void RegisterAll()
		{
			// These names are the only link between scenes: fields such as LoadScene, SceneDemo
			// and DemoSplashScreen hold the same strings, so renaming a scene here means renaming
			// it in those fields too.
			Engine.AddScene("Register", Register);
			Engine.AddScene("Start", Start);
			Engine.AddScene("Menu", Menu);
			Engine.AddScene("Game", Game);
			Engine.AddScene("DemoInfo", DemoInfo);
			Engine.AddScene("DemoEnd", DemoEnd);
		}

		// ---------- Registration

		public static void Register()
		{
			// Each builder makes its camera first and tags it MainCamera, the tag Camera.main
			// looks for; Commands.Screen and ClickAt use Camera.main to project discs and cast
			// click rays.
			GameObject cam = MakeCamera("MainCam", "MainCamera", new Vector3(0f, 0f, -10f));
			cam.GetComponent<Camera>().enabled = false;	// Register turns it on when the form shows
			// global:: is needed because inside this class the name Register means the builder
			// method below, not the component type.
			global::Register r = cam.AddComponent<global::Register>();
			r.textStyle = Style(14);
			r.textStyleCenter = Style(18);
			r.editStyle = Style(14);
			r.textStyleButton = Style(14);
			r.checkKey = true;
			r.timeRestriction = false;
			r.AllowContinueDemo = true;
			// Env gives an empty string, never null, when the variable is unset.
			r.BlackListLink = Env("BLACKLIST_LINK");
			// The default list is a TextAsset made by Text, one name per line with a trailing
			// newline.
			r.BlackListDefault = Text("blacklist_default", "Anonymous\nUnknown User\n");
			r.MainCam = cam.GetComponent<Camera>();
			// These three strings must equal names added in RegisterAll; a mistyped one points the
			// form at a scene that was never added.
			r.LoadScene = "Start";
			r.LoadSceneDemo = "DemoInfo";
			r.DemoSplashScreen = "DemoEnd";
			r.ResetScreenQuit = true;
			r.DemoBox = true;
			// A null parent makes Background a root object; its 640×480 inset is the same size the
			// other three splash scenes use.
			r.Background = GuiTexture(null, "Background", "register_background", new Rect(0f, 0f, 640f, 480f));
		}

		// ---------- Start screen

		public static void Start()
		{
			GameObject cam = MakeCamera("MainCamera", "MainCamera", new Vector3(0f, 0f, -10f));
			// The splash screen needs only the background texture; the camera gets no other field.
			cam.AddComponent<SplashScreen>().backgroundTexture = GuiTexture(null, "Background", "start_background", new Rect(0f, 0f, 640f, 480f));
		}

		// ---------- Demo information and demo end

		public static void DemoInfo()
		{
			GameObject cam = MakeCamera("MainCamera", "MainCamera", new Vector3(0f, 0f, -10f));
			// SecsToEndButton is 3 seconds; the styles mirror Register's, and SceneDemo and
			// DemoSplashScreen name Menu and DemoEnd as registered.
			SplashPreview s = cam.AddComponent<SplashPreview>();
			s.SecsToEndButton = 3f;
			s.textStyle = Style(14);
			s.textStyleCenter = Style(18);
			s.textStyleButton = Style(14);
			s.SceneDemo = "Menu";
			s.AppName = "Skeet";
			s.DemoSplashScreen = "DemoEnd";
			s.Background = GuiTexture(null, "Background", "demo_background", new Rect(0f, 0f, 640f, 480f));
		}

		public static void DemoEnd()
		{
			GameObject cam = MakeCamera("MainCamera", "MainCamera", new Vector3(0f, 0f, -10f));
			// Link comes from SPLASH_LINK, empty when unset; the six fixed Link fields come in
			// pairs, the plain one English and the Ger one German.
			Splash s = cam.AddComponent<Splash>();
			s.textStyle = Style(14);
			s.textStyleCenter = Style(18);
			s.textStyleButton = Style(14);
			s.Link = Env("SPLASH_LINK");
			s.AppName = "Skeet";
			s.LinkOrder = "http://www.maker.example/html/order_e.html";
			s.LinkMoreOrVideo = "http://www.maker.example/html/games_e.html";
			s.LinkHomepage = "http://www.maker.example/html/soft1_e.html";
			s.LinkOrderGer = "http://www.maker.example/html/order_d.html";
			s.LinkMoreOrVideoGer = "http://www.maker.example/html/games_d.html";
			s.LinkHomepageGer = "http://www.maker.example/html/soft1_d.html";
			s.Background = GuiTexture(null, "Background", "demo_background", new Rect(0f, 0f, 640f, 480f));
		}

		// ---------- Main menu

		public static void Menu()
		{
			// The menu camera first, so its scripts wake before the pages that read them.
			GameObject camObj = MakeCamera("MenuCamera", "MainCamera", new Vector3(0f, 0f, -10f));
			// This one Camera component is the ParentScriptObject of every menu button and is
			// handed to HitKeys, Global_Menu, GetResolutions and InOutRange, so all of them reach
			// the scripts on this object.
			Camera cam = camObj.GetComponent<Camera>();
			Global_Menu gm = camObj.AddComponent<Global_Menu>();
			camObj.AddComponent<MenuGameVars>();
			GetResolutions res = camObj.AddComponent<GetResolutions>();
			wwweb web = camObj.AddComponent<wwweb>();
			JoyPad pad = camObj.AddComponent<JoyPad>();
			InOutRange range = camObj.AddComponent<InOutRange>();
			// HitKeys gets the Camera component, not its GameObject, as parentScriptObject.
			camObj.AddComponent<HitKeys>().parentScriptObject = cam;
			camObj.AddComponent<AudioSource>();

			// The cursor texture is shared: Global_Menu gets it as CursorPic and JoyPad in its
			// GUICursor array.
			GUITexture cursor = GuiTexture(null, "Cursor", "cursor", new Rect(0f, 0f, 32f, 32f));
			TextMesh hint = Label(null, "HintLine", 0f, -3.8f, "");
			// No script field receives the hint line, so the HintLine tag is the only way to reach
			// it.
			hint.gameObject.tag = "HintLine";

			GameObject[] pages = new GameObject[8];
			// Eight root objects, Page0 to Page7, handed whole to Global_Menu as menuSeiten; each
			// page's labels and buttons are made as its children.
			for (int i = 0; i < 8; i++) pages[i] = new GameObject("Page" + i);

			// Page 0: main page.
			Headline(pages[0], "Main Menu", "Hauptmenü");
			// With null English text MenuText stays empty, so this button's label comes only
			// through Modify, which writes code 0 into it when the page opens.
			ButtonControl start = MenuButton(pages[0], cam, 2f, 0, -1, null, null, "Start a game with these settings, or go on with the saved one", "Ein Spiel mit diesen Einstellungen starten oder das gespeicherte fortsetzen");
			start.GetComponent<Modify>().ActionByEnable = 0;
			// newGame is kept because the game setup page wires it to the high-score label.
			ButtonControl newGame = MenuButton(pages[0], cam, 1.2f, 2, 0, "New Game", "Neues Spiel", "Choose mode, pigeons and opponents", "Modus, Tauben und Gegner wählen");
			MenuButton(pages[0], cam, 0.4f, 1, 2, "Options", "Optionen", "Quality, resolution, sound and language", "Qualität, Auflösung, Sound und Sprache");
			MenuButton(pages[0], cam, -0.4f, 4, -1, "Help", "Hilfe", "Manual and information", "Anleitung und Informationen");
			// numbr values repeat across pages (98 appears six times), so names like Button98 are
			// not unique; Commands.Click finds buttons by their shown text instead.
			MenuButton(pages[0], cam, -1.2f, 99, -1, "Quit", "Beenden", "Leave the game", "Das Spiel verlassen");
			TextMesh demoNotice = Label(pages[0], "DemoNotice", 3.5f, 1.5f, "");
			// The notice's own TextMesh is both the object carrying DemoStart and the only entry
			// of its Txt array.
			demoNotice.gameObject.AddComponent<DemoStart>().Txt = new TextMesh[] { demoNotice };
			// Each notice gets one DestroyButton flag: destroyNoDemo here, destroyNoUpdate on the
			// update notice.
			demoNotice.gameObject.AddComponent<DestroyButton>().destroyNoDemo = true;
			TextMesh updateNotice = Label(pages[0], "UpdateNotice", 3.5f, -1f, "");
			DemoStart un = updateNotice.gameObject.AddComponent<DemoStart>();
			un.UpdateText = true;
			un.Txt = new TextMesh[] { updateNotice };
			updateNotice.gameObject.AddComponent<DestroyButton>().destroyNoUpdate = true;

			// Page 1: options.
			Headline(pages[1], "Options", "Optionen");
			// Each options button has null English text; its label is filled through its Modify,
			// whose ActionByEnable is set on the returned button's component in the same
			// statement.
			MenuButton(pages[1], cam, 2f, 20, -1, null, null, "Quality of the graphics", "Qualität der Grafik").GetComponent<Modify>().ActionByEnable = 6;
			MenuButton(pages[1], cam, 1.4f, 21, -1, null, null, "Screen resolution", "Bildschirmauflösung").GetComponent<Modify>().ActionByEnable = 7;
			MenuButton(pages[1], cam, 0.8f, 22, -1, null, null, "Sound on or off", "Sound an oder aus").GetComponent<Modify>().ActionByEnable = 8;
			MenuButton(pages[1], cam, 0.2f, 23, -1, null, null, "Touch control method", "Art der Touch-Steuerung").GetComponent<Modify>().ActionByEnable = 11;
			// These three have fixed text; English and Deutsch show the same word in both
			// languages.
			MenuButton(pages[1], cam, -0.4f, 90, -1, "Language: English", "Sprache: Deutsch", "Switch the language", "Sprache wechseln");
			MenuButton(pages[1], cam, -1f, 91, -1, "English", "English", "English language", "Englische Sprache");
			MenuButton(pages[1], cam, -1.6f, 92, -1, "Deutsch", "Deutsch", "German language", "Deutsche Sprache");
			// Apply and Cancel share numbr 98 and differ only in action, 4 and 3.
			MenuButton(pages[1], cam, -2.4f, 98, 4, "Apply", "Übernehmen", "Apply the options", "Die Optionen übernehmen");
			MenuButton(pages[1], cam, -3f, 98, 3, "Cancel", "Abbrechen", "Forget the changes", "Die Änderungen verwerfen");

			// Page 2: game setup.
			Headline(pages[2], "Game Setup", "Spiel einstellen");
			// One TextMesh written by five Modify components: its own and those Wire sets up on
			// mode, speed, players, skill and newGame.
			TextMesh hiscore = Label(pages[2], "Hiscore", 3.5f, -1.5f, "");
			Modify hm = hiscore.gameObject.AddComponent<Modify>();
			hm.Label_Game = new TextMesh[] { hiscore };
			hm.ActionByEnable = 9;
			ButtonControl mode = MenuButton(pages[2], cam, 2f, 100, -1, null, null, "Training, solo, duel or knock-out", "Training, Solo, Duell oder K.-o.");
			ButtonControl speed = MenuButton(pages[2], cam, 1.4f, 101, -1, null, null, "Speed of the pigeons", "Geschwindigkeit der Tauben");
			ButtonControl players = MenuButton(pages[2], cam, 0.8f, 102, -1, null, null, "Players", "Spieler");
			ButtonControl skill = MenuButton(pages[2], cam, 0.2f, 103, -1, null, null, "Skill of the opponents", "Können der Gegner");
			// Wire puts the button's own text in slot 0 and the listed labels after it, so mode's
			// slots are its text, the players text, the skill text and hiscore, in that order.
			Wire(mode, 2, players.textLine, skill.textLine, hiscore).Label_Hint = players.gameObject;
			Wire(speed, 3, hiscore);
			Wire(players, 4, hiscore).Label_Hint = players.gameObject;
			Wire(skill, 5, hiscore);
			// newGame is on page 0 but gets -1, so it writes no label when a page opens and only
			// carries hiscore as slot 1.
			Wire(newGame, -1, hiscore);
			// go is kept so the loading page's title can replace its Modify labels further down.
			ButtonControl go = MenuButton(pages[2], cam, -1f, 7, 5, "Start", "Starten", "Start the game", "Das Spiel starten");
			MenuButton(pages[2], cam, -1.6f, 98, 1, "Cancel", "Abbrechen", "Back without changes", "Zurück ohne Änderungen");
			GameObject preview = Obj("PreviewPic", pages[2], 3.5f, 0.8f, 0f);
			Rend(preview, "preview");
			// Mats("opp", 1, 24) gives opp1 to opp24; starting at 1 skips the player material that
			// index 0 would give.
			preview.AddComponent<PreviewPic>().PreviewPicMat = Mats("opp", 1, 24);

			// Page 3: manual.
			Headline(pages[3], "Manual", "Anleitung");
			TextMesh[] lines = new TextMesh[10];
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = Label(pages[3], "ManualLine" + i, -4f, 2.6f - i * 0.45f, "");
				lines[i].gameObject.tag = "Manual";
			}
			GameObject pic = Obj("ManualPic", pages[3], 4f, 1.5f, 0f);
			// The picture starts with one material; Global_Menu gets this object and the two
			// language textures separately.
			Rend(pic, "manual_picture");
			MenuButton(pages[3], cam, -2.4f, 10, -1, "< Previous page", "< Vorherige Seite", "Previous page of the manual", "Vorherige Seite der Anleitung");
			MenuButton(pages[3], cam, -3f, 11, -1, "Next page >", "Nächste Seite >", "Next page of the manual", "Nächste Seite der Anleitung");
			MenuButton(pages[3], cam, -3.6f, 4, -1, "Back", "Zurück", "Leave the manual", "Die Anleitung verlassen");

			// Page 4: help.
			Headline(pages[4], "Help", "Hilfe");
			MenuButton(pages[4], cam, 2f, 3, -1, "Manual", "Anleitung", "Read the manual", "Die Anleitung lesen");
			MenuButton(pages[4], cam, 1.4f, 5, -1, "About", "Über das Spiel", "Version and registration", "Version und Registrierung");
			MenuButton(pages[4], cam, 0.8f, 6, -1, "Links", "Links", "Homepage and update", "Homepage und Update");
			MenuButton(pages[4], cam, -0.4f, 98, -1, "Back", "Zurück", "Back to the main page", "Zurück zur Hauptseite");

			// Page 5: about.
			Headline(pages[5], "About", "Über das Spiel");
			// AboutText is the only page label whose text is fixed here rather than left empty for
			// a script.
			Label(pages[5], "AboutText", -2f, 1.5f, "The skeet game");
			MenuButton(pages[5], cam, 0.2f, 12, -1, "Links", "Links", "Homepage and update", "Homepage und Update");
			MenuButton(pages[5], cam, -0.4f, 98, -1, "Back", "Zurück", "Back to the main page", "Zurück zur Hauptseite");

			// Page 6: links and leaving.
			Headline(pages[6], "Links", "Links");
			// The download button carries the same destroyNoUpdate flag as the update notice on
			// page 0.
			MenuButton(pages[6], cam, 2f, 95, -1, "Download the update", "Update herunterladen", "Get the new version", "Die neue Version holen").gameObject.AddComponent<DestroyButton>().destroyNoUpdate = true;
			MenuButton(pages[6], cam, 1.4f, 97, -1, "Visit homepage", "Homepage besuchen", "Open the homepage and quit", "Die Homepage öffnen und beenden");
			MenuButton(pages[6], cam, 0.8f, 96, -1, "Save and quit", "Speichern und beenden", "Keep the settings and quit", "Einstellungen speichern und beenden");
			MenuButton(pages[6], cam, -0.4f, 98, -1, "Back", "Zurück", "Back to the main page", "Zurück zur Hauptseite");

			// Page 7: loading page, the last one.
			TextMesh title = Label(pages[7], "Title", -2f, 1f, "");
			// The title's own Modify writes code 1 into it when page 7 opens.
			Modify tm = title.gameObject.AddComponent<Modify>();
			tm.Label_Game = new TextMesh[] { title };
			tm.ActionByEnable = 1;
			// This replaces the array MenuButton gave go, so the Start button's own text line is
			// no longer its Modify slot 0.
			go.GetComponent<Modify>().Label_Game = new TextMesh[] { title };	// 7 writes the title (code 1)
			TextMesh loadingText = Label(pages[7], "LoadingText", -2f, 0f, "");
			// loading gets its own TextMesh as Loading, so the text and the script writing it are
			// one object.
			loadingText.gameObject.AddComponent<loading>().Loading = loadingText;

			// Labels on every page.
			GameObject version = Obj("Version", null, 5f, -3.5f, 0f);
			// Version and RegName are root objects outside every page, with the text in a child
			// named Text and the script on the parent.
			Label(version, "Text", 0f, 0f, "");
			version.AddComponent<ShowVersion>();
			GameObject regName = Obj("RegName", null, -5f, -3.5f, 0f);
			Label(regName, "Text", 0f, 0f, "");
			regName.AddComponent<ShowRegName>();

			// Camera fit marks: the right edge must show, the two outer marks must not.
			GameObject inRange = Obj("InRange", null, 5.5f, 0f, 0f);
			// Each mark only needs a renderer; InOutRange receives them below as InRange and
			// OutRange.
			Rend(inRange, "mark");
			GameObject out1 = Obj("OutRange1", null, 8.5f, 0f, 0f);
			Rend(out1, "mark");
			GameObject out2 = Obj("OutRange2", null, -8.5f, 0f, 0f);
			Rend(out2, "mark");

			// Fields are filled only after every object exists, because several of them point at
			// objects made further down.
			gm.MenuCamera = cam;
			gm.menuSeiten = pages;
			gm.CursorPic = cursor;
			gm.soundMouseEnter = new AudioClip("menu_enter");
			gm.soundMouseKlick = new AudioClip("menu_click");
			// Both manual texts are read from files beside the program, and a missing file gives
			// an empty text; English is index 0 and German index 1, as in the picture textures.
			gm.manualText = new TextAsset[] { Text("manual_en", Manual("manual_en.txt")), Text("manual_de", Manual("manual_de.txt")) };
			gm.manualLines = lines;
			gm.manualPicTexture = new Texture[] { new Texture("manual_picture_en"), new Texture("manual_picture_de") };
			gm.manualPicPic = pic;
			res.MenuCamera = cam;
			// UPDATE_LINK unset gives an empty link.
			web.Link = Env("UPDATE_LINK");
			web.CheckName = "Skeet";
			web.CheckDemo = true;	// the demo checks too, under "SkeetDemo"
			// JoyPad scales from a 1024×768 reference; the five resize lists are empty arrays, not
			// null.
			pad.GUIDefaultScreenSize = new Vector2(1024f, 768f);
			pad.GUICursor = new GUITexture[] { cursor };
			pad.GUITextureResize = new GUITexture[0];
			pad.GUITextureResizeCorrectAspect = new GUITexture[0];
			pad.GUITextureResizeCorrectAspectUp = new GUITexture[0];
			pad.GUITextureResizeCorrectAspectRatioUp = new GUITexture[0];
			pad.GUITextResize = new GUIText[0];
			range.isMenu = true;
			range.cam = cam;
			range.InRange = inRange;
			range.OutRange = new GameObject[] { out1, out2 };
		}

		// ---------- Game

		// The field: stations 1-7 on a half circle of radius 19 m round station 8, between the high
		// house (left, launch 3 m up) and the low house (right, launch 1 m up); discs cross 5.5 m
		// beyond station 8.
		static readonly Vector3 crossing = new Vector3(0f, 4.6f, 5.5f);
		/// <summary>
		/// Both launch points sit at z 1, 20 m left and right of station 8.
		/// </summary>
		static readonly Vector3 highLaunch = new Vector3(-20f, 3f, 1f);
		static readonly Vector3 lowLaunch = new Vector3(20f, 1f, 1f);
		/// <summary>
		/// Aim points lie between each house and the crossing; every entry of aims takes one of
		/// these two positions.
		/// </summary>
		static readonly Vector3 highAim = new Vector3(-13f, 4.5f, 2.5f);
		static readonly Vector3 lowAim = new Vector3(13f, 3.5f, 2.5f);
		// Per aim point (Player.AimSet: 3 per station at 1, 2, 6, 7, 8; 2 at 3-5): which house throws first.
		const string aimHouses = "HLHHLHHLHLHLHLLHLLHLL";

		public static void Game()
		{
			// The pause screen first: Standings hides it as it wakes.
			GameObject menuCamObj = MakeCamera("MenuCamera", "Untagged", new Vector3(0f, 100f, -10f));
			// The pause camera and MenuGame sit at y 100, far above the field at ground level, and
			// the camera is Untagged, so Camera.main is the player camera in this scene.
			Camera menuCam = menuCamObj.GetComponent<Camera>();
			MenuNewStation mns = menuCamObj.AddComponent<MenuNewStation>();
			menuCamObj.AddComponent<AudioSource>();
			GameObject menuGame = Obj("MenuGame", null, 0f, 100f, 0f);
			// Player is made here only so the pause buttons can name it as AccessTo; its
			// components come after the field and displays.
			GameObject player = new GameObject("Player");	// the buttons' AccessTo
			TextMesh labelInfo = Label(menuGame, "LabelInfo", -4f, 3.5f, "");
			TextMesh labelHiscore = Label(menuGame, "LabelHiscore", -4f, 3f, "");
			GameObject lineNot220 = Obj("MenuLineNotIf220", menuGame, 0f, 0f, 0f);
			// Continue is the only button under MenuLineNotIf220, which Standings receives, so
			// whatever Standings does with that object touches this button alone.
			GameButton(lineNot220, menuCam, player, 2f, 2, "Continue", "Weiter");
			GameButton(menuGame, menuCam, player, 1.4f, 1, "New game", "Neues Spiel");
			GameButton(menuGame, menuCam, player, 0.8f, 0, "Back to the menu", "Zurück zum Menü");
			GameButton(menuGame, menuCam, player, 0.2f, 3, "Next station", "Nächste Station");
			GameButton(menuGame, menuCam, player, -0.4f, 4, "Previous station", "Vorherige Station");
			TextMesh newHiscore = Label(menuGame, "MenuLineIfNewHiscore", -4f, 2.5f, "");
			LabelControl nh = newHiscore.gameObject.AddComponent<LabelControl>();
			nh.ColorNormal = new Color(1f, 1f, 0f, 1f);
			nh.HeadlineText = new string[] { "New high score!", "Neuer Rekord!" };
			// An empty offset array here, unlike the two -99 values Headline gives.
			nh.HeadlineTextOffsetLanguage = new float[0];
			GameObject[] meshes = new GameObject[10];
			TextMesh[] names = new TextMesh[10];
			for (int i = 0; i < 10; i++)
			{
				// Meshes and names in a row from x −4.5 to 4.5, one metre apart, names one metre
				// below the meshes; both arrays go to Standings.
				meshes[i] = Obj("PlayerMesh" + i, menuGame, -4.5f + i, -2f, 0f);
				Rend(meshes[i], "player_mesh");
				names[i] = Label(menuGame, "PlayerName" + i, -4.5f + i, -3f, "");
			}
			GameObject fireworkPos = Obj("FireworkPosition", menuGame, 0f, 2f, 5f);
			GUITexture gameCursor = GuiTexture(menuGame, "GameCursor", "cursor", new Rect(0f, 0f, 32f, 32f));
			mns.CursorPic = gameCursor;
			mns.ParentTransform = menuCamObj.transform;
			mns.soundMouseEnter = new AudioClip("menu_enter");
			mns.soundMouseKlick = new AudioClip("menu_click");

			// Prefabs: assets outside the scene (Engine.Prefab); Instantiate makes active copies.
			GameObject smoke = Prefab("Smoke", "tag_destroyself");
			// smokeEmitter is shared: Taube and ObstacleHit both get it as SmokeParticle.
			ParticleEmitter smokeEmitter = smoke.AddComponent<ParticleEmitter>();
			GameObject debris = Prefab("DiscDebris", "tag_destroyself");
			Rend(debris, "disc_first");
			debris.AddComponent<Rigidbody>();
			debris.AddComponent<AudioSource>().clip = new AudioClip("debris_ground");
			// Debris and disc get the same two colour materials in the same order.
			debris.AddComponent<DiscDebris>().ColorOrder = new Material[] { Mat("disc_first"), Mat("disc_second") };
			GameObject disc = Prefab("Taube", "tag_taube");
			disc.AddComponent<Rigidbody>();
			disc.AddComponent<ConstantForce>();
			disc.AddComponent<BoxCollider>();
			disc.AddComponent<AudioSource>().clip = new AudioClip("disc_launch");
			// Both children sit at the disc's origin; Taube gets the mesh object and the aim
			// point's transform.
			GameObject discAim = Obj("TaubeZiel", disc, 0f, 0f, 0f);
			GameObject discMesh = Obj("DiscMesh", disc, 0f, 0f, 0f);
			Rend(discMesh, "disc_first");
			Taube taube = disc.AddComponent<Taube>();
			taube.SmokeParticle = smokeEmitter;
			taube.DiscMesh = discMesh;
			taube.DiscDebries = debris;
			taube.ColorOrder = new Material[] { Mat("disc_first"), Mat("disc_second") };
			taube.TutorialZielPunkt = discAim.transform;
			GameObject shot = Prefab("Schrot", "tag_destroyself");
			GameObject shotBody = Obj("SchrotPos", shot, 0f, 0f, 0f);
			shotBody.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);	// its y axis along the barrel
			Rend(shotBody, "pellets");
			shotBody.AddComponent<Rigidbody>();
			GameObject trail = Obj("SchrotTrail", shot, 0f, 0f, 0f);
			Rend(trail, "trail");
			// SchrotWithTrail2 gets the pellet body and trail, both children of the shot prefab.
			SchrotWithTrail2 sw = shot.AddComponent<SchrotWithTrail2>();
			sw.SchrotPos = shotBody;
			sw.SchrotTrail = trail;
			GameObject flash = Prefab("MuzzleFlash", "tag_destroyself");
			Rend(flash, "muzzle_flash");
			GameObject firework = Prefab("Firework", "tag_destroyself");
			ParticleEmitter fireworkEmitter = firework.AddComponent<ParticleEmitter>();
			GameObject obstacleDebris = Prefab("ObstacleDebris", "tag_destroyself");
			Rend(obstacleDebris, "wood");
			obstacleDebris.AddComponent<Rigidbody>();
			obstacleDebris.AddComponent<AudioSource>().clip = new AudioClip("debris_ground");
			obstacleDebris.AddComponent<ObstacleDebris>();

			// The field.
			GameObject field = new GameObject("Field");
			// Nine slots: 0 is the starting platform, 1 to 8 the stations, each index matching its
			// object's name.
			Transform[] stations = new Transform[9];
			stations[0] = Obj("Plattform0", field, -12f, 0f, -14f).transform;	// the start, near station 1
			for (int k = 1; k <= 8; k++)
			{
				// Angle runs from π at station 1 down to 0 at station 7: station 1 lands at (−19,
				// 0, 0), station 4 at (0, 0, −19), station 7 at (19, 0, 0); station 8 is the
				// origin.
				float a = Mathf.PI - (k - 1) * Mathf.PI / 6f;
				Vector3 p = k == 8 ? new Vector3(0f, 0f, 0f) : new Vector3(19f * Mathf.Cos(a), 0f, -19f * Mathf.Sin(a));
				stations[k] = Obj("Plattform" + k, field, p.x, p.y, p.z).transform;
			}
			// From (−12, 0, −14) toward station 1 at (−19, 0, 0): atan2(−7, 14) ≈ −26.6°; station
			// 1 toward the crossing is atan2(19, 5.5) ≈ 73.9°.
			stations[0].rotation = Facing(stations[0].position, stations[1].position);
			for (int k = 1; k <= 8; k++) stations[k].rotation = Facing(stations[k].position, crossing);
			Transform[] launch = new Transform[2];
			launch[0] = Obj("HighHouseLaunch", field, highLaunch.x, highLaunch.y, highLaunch.z).transform;
			launch[1] = Obj("LowHouseLaunch", field, lowLaunch.x, lowLaunch.y, lowLaunch.z).transform;
			// High house toward the crossing: atan2(20, 4.5) ≈ 77.3°; the low house mirrors it at
			// about −77.3°.
			launch[0].rotation = Facing(highLaunch, crossing);
			launch[1].rotation = Facing(lowLaunch, crossing);
			// aims[i] takes highAim where aimHouses[i] is H and lowAim otherwise, named Aimto00 to
			// Aimto20; the string must hold at least 21 characters.
			Transform[] aims = new Transform[21];
			for (int i = 0; i < 21; i++)
			{
				Vector3 p = aimHouses[i] == 'H' ? highAim : lowAim;
				aims[i] = Obj("Aimto" + i.ToString("00"), field, p.x, p.y, p.z).transform;
			}
			GameObject[] levels = new GameObject[4];
			// Four level objects at the origin; the fences, trees, grass and pole below are
			// children of them, and LODQuality gets all four.
			for (int i = 0; i < 4; i++) levels[i] = Obj("Level" + i, field, 0f, 0f, 0f);
			// The seven objects go to LODQuality as MatObjects; each starts with the field
			// material.
			GameObject[] matObjects = {
				Obj("HighHouse", field, -20f, 1.5f, 2f), Obj("LowHouse", field, 20f, 0.5f, 2f), Obj("Ground", field, 0f, 0f, 0f),
				Obj("FenceLeft", levels[1], -25f, 0.5f, 10f), Obj("FenceRight", levels[1], 25f, 0.5f, 10f),
				Obj("TreeLeft", levels[2], -30f, 3f, 25f), Obj("TreeRight", levels[2], 30f, 3f, 25f) };
			foreach (GameObject m in matObjects) Rend(m, "field");
			// Grass gets no renderer.
			Obj("Grass", levels[3], 0f, 0f, 10f);
			GameObject pole = Obj("Pole", levels[0], 6f, 2f, 22f);
			pole.tag = "tag_obstacle";
			Rend(pole, "wood");
			// The collider is 0.6 m deep, so the impact point at local z −0.3 lies on the pole's
			// face toward the stations, which are all at z 0 or less while the pole stands at z
			// 22.
			pole.AddComponent<BoxCollider>().size = new Vector3(0.6f, 4f, 0.6f);
			pole.AddComponent<AudioSource>();
			GameObject poleHit = Obj("Einschlag", pole, 0f, 0f, -0.3f);
			ObstacleHit oh = pole.AddComponent<ObstacleHit>();
			oh.SmokeParticle = smokeEmitter;
			oh.Debries = obstacleDebris;
			oh.einschlag = poleHit.transform;
			oh.EinschlagSound = new AudioClip("obstacle_hit");

			// The hit board.
			GameObject guis = new GameObject("GUIs");
			// All 25 indicator slots start as empty, 16 pixels square at x 10 + 20 × i, so slot 24
			// sits at x 490.
			TrefferAnzeige board = guis.AddComponent<TrefferAnzeige>();
			board.GUIHitTexture = new Texture[] { new Texture("empty"), new Texture("missed"), new Texture("hit5"), new Texture("hit2"), new Texture("preview") };
			board.GUIHitAnzeiger = new GUITexture[25];
			for (int i = 0; i < 25; i++) board.GUIHitAnzeiger[i] = GuiTexture(guis, "Hit" + i.ToString("00"), "empty", new Rect(10f + 20f * i, 10f, 16f, 16f));
			board.GUITextScore = GuiText(guis, "Score", "");

			// The opponents' display.
			GameObject oppGuis = new GameObject("OppGUIs");
			GUITexture oppPic = GuiTexture(oppGuis, "GUIOpp", "player", new Rect(10f, 40f, 64f, 64f));
			GUIText oppName = GuiText(oppGuis, "GUIName", "");
			GUIText oppPoints = GuiText(oppGuis, "GUIPoints", "");
			GUIText oppAll = GuiText(oppGuis, "GUIAll", "");

			// Blende covers the 1024×768 reference screen and starts disabled, so Commands.Screen
			// lists it only once a script enables it.
			GUITexture blende = GuiTexture(null, "Blende", "blende", new Rect(0f, 0f, 1024f, 768f));
			blende.enabled = false;

			// The shooter, its camera and gun.
			player.transform.position = stations[0].position;
			// The camera is made at the origin, then parented to Player at local zero, so it sits
			// wherever Player stands, first at station 0.
			GameObject camObj = MakeCamera("PlayerCamera", "MainCamera", new Vector3(0f, 0f, 0f));
			camObj.transform.parent = player.transform;
			camObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			TextMesh speedText = Label(camObj, "SpeedText", 0f, 1f, "");
			// Label set local (0, 1, 0); this moves the speed text 3 m ahead of the camera.
			speedText.transform.localPosition = new Vector3(0f, 1f, 3f);
			// The gun sits 0.1 m right, 0.1 m down and 0.3 m ahead of the camera.
			GameObject gun = Obj("ShotGun", camObj, 0.1f, -0.1f, 0.3f);
			Rend(gun, "shotgun");
			Animation anim = gun.AddComponent<Animation>();
			// Clip lengths in seconds: Pull 0.5, Schuss 0.3.
			anim.clipLengths["Pull"] = 0.5f;
			anim.clipLengths["Schuss"] = 0.3f;
			Transform muzzle = Obj("Muendung", gun, 0f, 0f, 0.9f).transform;
			// Two muzzle points 6 cm apart at the same depth as Muendung.
			Transform[] muzzlePos = { Obj("MuzzlePos0", gun, -0.03f, 0f, 0.9f).transform, Obj("MuzzlePos1", gun, 0.03f, 0f, 0.9f).transform };

			// All game scripts sit on Player; every field is set only after all of them are added.
			Global global = player.AddComponent<Global>();
			Opponents opps = player.AddComponent<Opponents>();
			Standings standings = player.AddComponent<Standings>();
			Player pl = player.AddComponent<Player>();
			player.AddComponent<GotoTransform>();
			player.AddComponent<MouseLook>();
			player.AddComponent<SmoothLookAtOwn>();
			player.AddComponent<ShowFrames>();
			LODQuality lod = player.AddComponent<LODQuality>();
			player.AddComponent<AudioSource>().clip = new AudioClip("ambience");

			// Three skyboxes and three ambient colours, in matching order.
			global.SkyBoxes = new Material[] { Mat("sky_clear"), Mat("sky_cloudy"), Mat("sky_evening") };
			global.ambientLight = new Color[] { new Color(0.5f, 0.5f, 0.5f, 1f), new Color(0.4f, 0.4f, 0.45f, 1f), new Color(0.45f, 0.35f, 0.3f, 1f) };
			// Textures("opp", 0, 25) gives player, then opp1 to opp24; PlayerMat follows the same
			// naming.
			opps.OppsTexture = Textures("opp", 0, 25);
			opps.GUIOpp = oppPic;
			opps.GUIName = oppName;
			opps.GUIPoints = oppPoints;
			opps.GUIAll = oppAll;
			opps.SpeedText = speedText;
			standings.PlayerMat = Mats("opp", 0, 25);
			standings.MenuCamera = menuCam;
			standings.MenuGame = menuGame;
			standings.MenuLineNotIf220 = lineNot220;
			standings.MenuLineIfNewHiscore = newHiscore.gameObject;
			// Only the opponents' display is listed for Standings to disable.
			standings.DisableRecursGameObj = new GameObject[] { oppGuis };
			standings.PlayerMeshes = meshes;
			standings.PlayerNames = names;
			standings.LabelInfo = labelInfo;
			standings.LabelHiscore = labelHiscore;
			standings.hiscre = new AudioClip("hiscore");
			standings.wonGame = new AudioClip("won_game");
			standings.firework = fireworkEmitter;
			standings.fireworkPosition = fireworkPos.transform;
			standings.SpeedText = speedText;
			pl.Blende = blende;
			pl.GUIHitAnzeiger = guis;
			pl.ShotGun = gun;
			pl.PlayerCamera = camObj.GetComponent<Camera>();
			pl.SchrotPrefab = shot;
			pl.Muendung = muzzle;
			pl.MuzzlePos = muzzlePos;
			pl.shot = new AudioClip("shot");
			pl.click = new AudioClip("click");
			pl.pull = new AudioClip("pull");
			pl.MuzzlePrefab = flash;
			pl.TaubePrefab = disc;
			// Abschusskoordinaten is [high, low]; Plattform holds all nine platforms and Aimto the
			// 21 aim points.
			pl.Abschusskoordinaten = launch;
			pl.Plattform = stations;
			pl.Aimto = aims;
			pl.SpeedText = speedText;
			lod.Level0 = levels[0];
			lod.Level1 = levels[1];
			lod.Level2 = levels[2];
			lod.Level3 = levels[3];
			// Six materials for the seven MatObjects.
			lod.Mats = new Material[] { Mat("house"), Mat("ground"), Mat("tree"), Mat("house_shadow"), Mat("ground_shadow"), Mat("tree_shadow") };
			lod.MatObjects = matObjects;
		}

		// ---------- Helpers

		static string Env(string name)
		{
			// Unset variables become an empty string, never null.
			return Environment.GetEnvironmentVariable(name) ?? "";
		}

		// a manual text shipped beside the program
		static string Manual(string file)
		{
			// The file is looked up beside the program; a missing one gives an empty string, and
			// carriage returns are dropped so lines split on \n alone.
			string path = Path.Combine(AppContext.BaseDirectory, file);
			return File.Exists(path) ? File.ReadAllText(path).Replace("\r", "") : "";
		}

		static GameObject Obj(string name, GameObject parent, float x, float y, float z)
		{
			GameObject g = new GameObject(name);
			// The parent is set before the position, so x, y and z are local to the parent; with
			// no parent they are world coordinates.
			if (parent != null) g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		// a prefab asset: it neither runs, shows nor is found; Instantiate makes active copies
		static GameObject Prefab(string name, string tag)
		{
			// The tag is set on the object Engine.Prefab returns.
			GameObject g = Engine.Prefab(new GameObject(name));
			g.tag = tag;
			return g;
		}

		static GameObject MakeCamera(string name, string tag, Vector3 position)
		{
			GameObject g = new GameObject(name);
			g.tag = tag;
			g.transform.position = position;
			// Only a Camera is added; the tag decides whether Camera.main can find it.
			g.AddComponent<Camera>();
			return g;
		}

		static Quaternion Facing(Vector3 from, Vector3 to)
		{
			// Only the horizontal direction counts, yaw = atan2(dx, dz): (0, 0, 0) toward (1, 9,
			// 5) gives about 11.3°, and the height difference is ignored.
			return Quaternion.Euler(0f, Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg, 0f);
		}

		static GUIStyle Style(int fontSize)
		{
			// Only the font size is set; every other style value stays at its default.
			GUIStyle s = new GUIStyle();
			s.fontSize = fontSize;
			return s;
		}

		static TextAsset Text(string name, string text)
		{
			// The name is set after construction so the asset can be told apart by name.
			TextAsset t = new TextAsset(text);
			t.name = name;
			return t;
		}

		static Material Mat(string name)
		{
			Material m = new Material();
			m.name = name;
			return m;
		}

		static Material[] Mats(string prefix, int first, int count)
		{
			Material[] m = new Material[count];
			// Index 0 is named player, the rest prefix plus number: Mats("opp", 0, 3) gives
			// player, opp1, opp2.
			for (int i = 0; i < count; i++) m[i] = Mat(first + i == 0 ? "player" : prefix + (first + i));
			return m;
		}

		static Texture[] Textures(string prefix, int first, int count)
		{
			Texture[] t = new Texture[count];
			// The same naming as Mats, for textures.
			for (int i = 0; i < count; i++) t[i] = new Texture(first + i == 0 ? "player" : prefix + (first + i));
			return t;
		}

		static MeshRenderer Rend(GameObject g, string material)
		{
			// Each call makes a fresh material, so no two renderers share one.
			MeshRenderer r = g.AddComponent<MeshRenderer>();
			r.material = Mat(material);
			return r;
		}

		static TextMesh Label(GameObject parent, string name, float x, float y, string text)
		{
			// Every label gets a font renderer; Commands.Screen prints a TextMesh only while its
			// renderer is enabled.
			GameObject g = Obj(name, parent, x, y, 0f);
			Rend(g, "font");
			TextMesh t = g.AddComponent<TextMesh>();
			t.text = text;
			return t;
		}

		static GUITexture GuiTexture(GameObject parent, string name, string texture, Rect inset)
		{
			// The object sits at local zero; the inset alone places the texture on screen.
			GameObject g = Obj(name, parent, 0f, 0f, 0f);
			GUITexture t = g.AddComponent<GUITexture>();
			t.texture = new Texture(texture);
			t.pixelInset = inset;
			return t;
		}

		static GUIText GuiText(GameObject parent, string name, string text)
		{
			GameObject g = Obj(name, parent, 0f, 0f, 0f);
			// Every GUIText here uses size 16 at local zero.
			GUIText t = g.AddComponent<GUIText>();
			t.text = text;
			t.fontSize = 16;
			return t;
		}

		// a page headline in both languages
		static void Headline(GameObject page, string en, string de)
		{
			// At x −2 like the buttons, near the page top; LabelControl fills the empty text from
			// the language pair.
			TextMesh t = Label(page, "Headline", -2f, 3.2f, "");
			LabelControl l = t.gameObject.AddComponent<LabelControl>();
			l.ColorNormal = new Color(1f, 1f, 1f, 1f);
			l.HeadlineText = new string[] { en, de };
			l.HeadlineTextOffsetLanguage = new float[] { -99f, -99f };
		}

		// a 3D menu button: collider, back renderer, child text, ButtonControl and Modify (its own
		// label in slot 0); en null: the text comes from Modify
		static ButtonControl MenuButton(GameObject page, Camera cam, float y, int numbr, int action, string en, string de, string hintEn, string hintDe)
		{
			GameObject b = Obj("Button" + numbr, page, -2f, y, 0f);
			// A 5 × 0.5 × 0.2 box; the text is a child without a collider, so Commands.Click walks
			// up from it to this object.
			b.AddComponent<BoxCollider>().size = new Vector3(5f, 0.5f, 0.2f);
			Rend(b, "button_back");
			TextMesh text = Label(b, "Text", 0f, 0f, "");
			ButtonControl bc = b.AddComponent<ButtonControl>();
			bc.numbr = numbr;
			bc.action = action;
			// Null English text leaves MenuText empty rather than holding two nulls.
			bc.MenuText = en == null ? new string[0] : new string[] { en, de };
			bc.HintText = new string[] { hintEn, hintDe };
			bc.MenuTextOffsetLanguage = new float[] { -99f, -99f };
			bc.textLine = text;
			bc.ParentScriptObject = cam;
			bc.ColorNormal = new Color(1f, 1f, 1f, 1f);
			bc.ColorEnter = new Color(1f, 0.8f, 0f, 1f);
			bc.ColorPress = new Color(1f, 0.3f, 0f, 1f);
			// Slot 0 is the button's own text; Wire and direct assignments may replace this array
			// later.
			b.AddComponent<Modify>().Label_Game = new TextMesh[] { text };
			return bc;
		}

		// the button's labels after its own: Modify slots 1, 2...; byEnable: the code its own
		// label shows when the page opens (-1: none)
		static Modify Wire(ButtonControl b, int byEnable, params TextMesh[] labels)
		{
			// Needs the Modify that MenuButton added; the new array replaces its single-entry one.
			Modify m = b.GetComponent<Modify>();
			TextMesh[] all = new TextMesh[labels.Length + 1];
			all[0] = b.textLine;
			// The given labels follow slot 0 in their order: two labels give a three-entry array.
			labels.CopyTo(all, 1);
			m.Label_Game = all;
			m.ActionByEnable = byEnable;
			return m;
		}

		// a button of the pause screen: as a menu button, its text line a child
		static void GameButton(GameObject parent, Camera cam, GameObject player, float y, int numbr, string en, string de)
		{
			// Built like MenuButton but named GameButton plus numbr, with no Modify and no action.
			GameObject b = Obj("GameButton" + numbr, parent, -2f, y, 0f);
			b.AddComponent<BoxCollider>().size = new Vector3(5f, 0.5f, 0.2f);
			Rend(b, "button_back");
			TextMesh text = Label(b, "Text", 0f, 0f, "");
			ButtonControlGame bc = b.AddComponent<ButtonControlGame>();
			bc.numbr = numbr;
			// No hint text: the pause buttons get an empty array.
			bc.HintText = new string[0];
			bc.MenuText = new string[] { en, de };
			bc.MenuTextOffsetLanguage = new float[] { -99f, -99f };
			bc.textLine = text;
			bc.ParentScriptObject = cam;
			bc.AccessTo = player;
			bc.ColorNormal = new Color(1f, 1f, 1f, 1f);
			bc.ColorEnter = new Color(1f, 0.8f, 0f, 1f);
			bc.ColorPress = new Color(1f, 0.3f, 0f, 1f);
		}
	}
}
