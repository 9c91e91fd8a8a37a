/*
 * Drives the registration scenes, the demo screens, the start screen and the loading page through
 * scene loads, IMGUI clicks and typed text. It checks the controls that GUI records, the opened
 * links, player prefs and the RegisterVars statics. Shows matches drawn controls by text prefix.
 * Active counts a label as clickable only when a button has the same rect. TypeAt clicks a field
 * by screen position, types into it and steps a frame. Each test gets its own temporary directory,
 * which Dispose deletes along with clearing LANG and SPLASH_LINK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 1-4: the registration gate (Register, Register_old), the demo information (SplashPreview), the
// demo end screen (Splash), the start screen (SplashScreen) and the menu's loading page (loading).
public class RegistrationTests : Fresh
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets its own directory.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory("skeet-reg-").FullName;

	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("LANG", null);
		Environment.SetEnvironmentVariable("SPLASH_LINK", null);
		Directory.Delete(dir, true);
		base.Dispose();
	}


	/// <summary>
	/// A prefix match lets partial or multi-line texts match.
	/// </summary>
	static bool Shows(string text) { return GUI.Controls.Exists(d => d.text.StartsWith(text)); }

	// a label drawn with a button under it (an inactive one has a box instead)
	static bool Active(string label)
	{
		// The label must match the text exactly, and the button must sit on the same rect.
		GUI.Drawn l = GUI.Controls.Find(d => d.Kind == "Label" && d.text == label);
		return l != null && GUI.Controls.Exists(d => d.Kind == "Button" && d.rect.Equals(l.rect));
	}

	static T Find<T>() where T : Component
	{
		// Returns the component from the first object that has one, or null.
		foreach (GameObject g in Engine.Objects)
			if (g.GetComponent<T>() != null) return g.GetComponent<T>();
		return null;
	}

	static void TypeAt(int x, int y, string text)
	{
		// The frame after typing lets the scene process the entered text.
		Do("click " + x + " " + y);
		Do("type " + text);
		Engine.Frame();
	}

	// scene 6: the host's Register scene with the run-until date before today
	void LoadExpired()
	{
		Engine.AddScene("Expired", () =>
		{
			Host.Scenes.Register();
			Register r = Find<Register>();
			r.timeRestriction = true;
			r.runUntilYear = 2000;
			r.runUntilMonth = 1;
			r.runUntilDay = 1;
		});
		// One frame draws the first GUI before the test looks at it.
		Engine.Load(6);
		Engine.Frame();
	}

	[Fact]
	public void Job1_StoredWrongKeyShowsTheForm_WrongKeyIsRefused_CancelQuitsThroughTheDemoEnd()
	{
		// A stored key that does not pass makes the form show, with OK disabled until both fields
		// are filled.
		PlayerPrefs.SetString("Username", "Hans-123");
		PlayerPrefs.SetString("RegKey", "1-2-3");
		Engine.Load(0);
		Engine.Frame();
		Assert.True(Shows("Enter registration information:"));
		Assert.False(Active("OK"));
		Assert.True(Active("Cancel"));
		Assert.True(Active("continue with the DEMO..."));

		// The name field sits at y 150 and the key field at y 190.
		TypeAt(300, 150, "Hans-123");
		Assert.False(Active("OK"));
		TypeAt(300, 190, "1-2-3");
		Assert.True(Active("OK"));
		// A refused key leaves the scene loaded, clears both fields, keeps the stored key and
		// leaves Checked false.
		Do("click OK");
		Assert.Equal("Register", Application.loadedLevelName);
		Assert.Equal("", Register.Username + Register.RegKey);
		Assert.False(Active("OK"));
		Assert.Equal("1-2-3", PlayerPrefs.GetString("RegKey"));
		Assert.False(RegisterVars.Checked);

		// Cancel loads DemoEnd instead of quitting.
		Do("click Cancel");
		Assert.Equal("DemoEnd", Application.loadedLevelName);
		Assert.False(Engine.HasQuit);
	}

	[Fact]
	public void RegisterRefusesAUserKeyWithoutItsChecksum_InGermanToo()
	{
		Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		Engine.Load(0);
		Engine.Frame();
		Assert.True(Shows("Geben Sie die Registrier-Daten ein:"));
		Assert.True(Active("Mit der DEMO fortfahren..."));
		// Each name is refused in turn, and Username is never written to prefs.
		foreach (string name in new[] { "Hans", "Hans-12", "Hans_123" })
		{
			TypeAt(300, 150, name);
			TypeAt(300, 190, "1-2-3");
			Do("click OK");
			Assert.Equal("", Register.Username + Register.RegKey);
		}
		Assert.False(PlayerPrefs.HasKey("Username"));
		Assert.Equal("Register", Application.loadedLevelName);
		Do("click Abbruch");
		Assert.Equal("DemoEnd", Application.loadedLevelName);
	}

	[Fact]
	public void RegisterExpiredShowsTimeIsOver_ContactAndHomepageOpenTheirAddressesAndQuit()
	{
		// Each button ends at DemoEnd. Contact and homepage open their pages first, in that order,
		// and End program opens nothing.
		foreach (string button in new[] { "Contact", "Visit homepage", "End program" })
		{
			LoadExpired();
			Assert.True(Shows("Time is Over"));
			Assert.False(Shows("Enter registration information:"));
			Do("click " + button);
			Assert.Equal("DemoEnd", Application.loadedLevelName);	// the quit, redirected
		}
		Assert.Equal(new List<string> { "http://www.maker.example/html/contacte.html", "http://www.maker.example/html/soft1_e.html" }, Application.OpenedURLs);

		Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		LoadExpired();
		Assert.True(Shows("Zeit ist vorrüber!"));
		// The German labels differ, so the first drawn button is clicked at its centre; it opens
		// the German contact page as the third link.
		Rect contact = GUI.Controls.Find(d => d.Kind == "Button").rect;	// the first button: contact
		Do("click " + (contact.x + contact.width / 2) + " " + (contact.y + contact.height / 2));
		Assert.Equal("http://www.maker.example/html/contactd.html", Application.OpenedURLs[2]);
	}

	[Fact]
	public void RegisterBlacklists_DefaultByCaseAndSpaces_DownloadedListEveryXDays_MissingListPasses()
	{
		Engine.Load(0);
		Register r = Find<Register>();
		// True means the name passes. The default list ignores case and surrounding spaces.
		Assert.False(r.CheckBlackListDefault("  unknown USER "));
		Assert.True(r.CheckBlackListDefault("Hans"));

		string list = Path.Combine(dir, "blacklist.txt");
		// Entries with CRLF endings and padding still match.
		File.WriteAllText(list, "Someone\r\n  Bad Name \nOther\n");
		r.BlackListLink = list;
		Assert.False(r.CheckBlackList(" bad NAME"));
		// A name that matches leaves no UpdateBL stamp; a name that passes stores today's stamp as
		// year*10000 + month*100 + day.
		Assert.False(PlayerPrefs.HasKey("UpdateBL"));
		Assert.True(r.CheckBlackList("Hans"));
		int today = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
		Assert.Equal(today, PlayerPrefs.GetInt("UpdateBL"));
		Assert.True(r.CheckBlackList("Bad Name"));	// inside the days: no download
		// A stamp one year back forces a new download, and the match then removes the stamp.
		PlayerPrefs.SetInt("UpdateBL", today - 10000);
		Assert.False(r.CheckBlackList("Bad Name"));
		Assert.False(PlayerPrefs.HasKey("UpdateBL"));

		// A list that cannot be read lets every name pass.
		r.BlackListLink = Path.Combine(dir, "missing.txt");
		Assert.True(r.CheckBlackList("Bad Name"));
	}

	[Fact]
	public void RegisterOld_RefusesWrongKeys_AndShowsItsExpiredScreen()
	{
		// The lambda captures expired, so the second load builds the scene with the time
		// restriction on.
		bool expired = false;
		Engine.AddScene("Old", () =>
		{
			GameObject cam = new GameObject("MainCam");
			cam.tag = "MainCamera";
			Camera c = cam.AddComponent<Camera>();
			// The camera starts disabled; the component enables it when it starts.
			c.enabled = false;
			Register_old r = cam.AddComponent<Register_old>();
			r.textStyle = new GUIStyle();
			r.textStyleCenter = new GUIStyle();
			r.editStyle = new GUIStyle();
			r.MainCam = c;
			r.ObjectsWidth = 640;
			r.ObjectsHeight = 480;
			r.timeRestriction = expired;
			r.runUntilYear = 2000;
		});
		PlayerPrefs.SetString("Username", "Hans-123");
		PlayerPrefs.SetString("RegKey", "1-2-3");
		Engine.Load(6);
		Engine.Frame();
		Assert.True(Shows("Enter Register Info"));
		Assert.True(Find<Camera>().enabled);
		// Register_old uses y 95 for the name and y 135 for the key.
		TypeAt(200, 95, "Hans");
		TypeAt(200, 135, "1-2-3");
		Do("click OK");
		Assert.Equal("", Register_old.Username + Register_old.RegKey);
		TypeAt(200, 95, "Hans-123");
		TypeAt(200, 135, "1-2-4");
		Do("click OK");
		Assert.False(Register_old.regOK);
		Assert.Equal("1-2-3", PlayerPrefs.GetString("RegKey"));
		Assert.Equal("Old", Application.loadedLevelName);
		// In Register_old, CANCEL quits directly.
		Do("click CANCEL");
		Assert.True(Engine.HasQuit);

		// The flag is reset so the expired screen's quit can be seen on its own.
		Engine.HasQuit = false;
		expired = true;
		Engine.Load(6);
		Engine.Frame();
		Assert.True(Shows("Time is Over"));
		Assert.False(Shows("Enter Register Info"));
		Do("click End Program");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void Job2_DemoButtonStartsTheDemoInformation_ButtonsLockedForTheDelay_QuitGoesToTheDemoEnd()
	{
		Engine.Load(0);
		Engine.Frame();
		// The demo button fills RegisterVars and loads DemoInfo with its buttons locked.
		Do("click continue with the DEMO...");
		Assert.Equal("DemoInfo", Application.loadedLevelName);
		Assert.True(RegisterVars.Checked && RegisterVars.ContinueDemo);
		Assert.Equal("", RegisterVars.RegName);
		Assert.Equal("DemoEnd", RegisterVars.DemoSplashScreen);
		Assert.Equal(640, RegisterVars.ResetScreenX);
		Assert.Equal(480, RegisterVars.ResetScreenY);
		Assert.True(Shows("The partially restricted demo"));
		Assert.False(Active("Play Skeet demo") || Active("Quit"));
		// During the delay neither close nor Quit leaves the scene.
		Do("close");
		Do("click Quit");
		Assert.Equal("DemoInfo", Application.loadedLevelName);
		Assert.False(Engine.HasQuit);

		Engine.Run(3f);
		Assert.True(Active("Play Skeet demo") && Active("Quit"));
		Do("click Quit");
		Assert.Equal("DemoEnd", Application.loadedLevelName);
	}

	[Fact]
	public void SplashPreviewPlayLoadsTheDemoMenu_CloseAfterTheDelayGoesToTheDemoEnd_GermanText()
	{
		Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		// After 3.1 s the delay of scene 4 is over, so its buttons respond.
		Engine.Load(4);
		Engine.Run(3.1f);
		Assert.True(Shows("Die teilweise eingeschränkte Demo"));
		Do("click Skeet Demo spielen");
		Assert.Equal("Menu", Application.loadedLevelName);

		Engine.Load(4);
		Engine.Run(3.1f);
		// After the delay, close loads DemoEnd instead of quitting.
		Do("close");
		Engine.Frame();
		Assert.Equal("DemoEnd", Application.loadedLevelName);
		Assert.False(Engine.HasQuit);
	}

	[Fact]
	public void Job3_DemoEndBuyOpensAndQuitsAtOnce_QuitLockedForTheDelay()
	{
		Engine.Load(0);
		Engine.Frame();
		// Cancel on the form loads the demo end screen, where Quit stays locked at first.
		Do("click Cancel");
		Assert.True(Shows("Thank you for playing Skeet"));
		Assert.True(Shows("I hope you enjoy playing the demo version."));
		Assert.True(Active("Other games") && Active("Visit Homepage"));
		Assert.False(Active("Quit"));
		Do("close");
		Assert.False(Engine.HasQuit);
		// Buy opens the order page and quits at once.
		Do("click Buy Skeet now");
		Assert.Equal("http://www.maker.example/html/order_e.html", Assert.Single(Application.OpenedURLs));
		Assert.True(Engine.HasQuit);

		// After 3.6 s Quit is unlocked and quits without opening anything.
		Restart(5);
		Engine.Run(3.6f);
		Assert.True(Active("Quit"));
		Do("click Quit");
		Assert.True(Engine.HasQuit);
		Assert.Empty(Application.OpenedURLs);
	}

	[Fact]
	public void SplashTakesTextAndLinksFromTheList_CachesIt_AndUsesTheCacheWhenTheDownloadFails()
	{
		string list = Path.Combine(dir, "splash.txt");
		// The English links and text come first and the German ones after; the whole list is
		// cached in TxtSplashPrev.
		File.WriteAllText(list, "10\n1\nhttp://v.example/video\nhttp://v.example/order\nhttp://v.example/home\n"
			+ "http://v.example/video_d\nhttp://v.example/order_d\nhttp://v.example/home_d\nEnglish one\nEnglish two\nDeutsch eins\n");
		Environment.SetEnvironmentVariable("SPLASH_LINK", list);
		Engine.Load(5);
		Engine.Frame();
		Assert.True(Shows("English one\nEnglish two\n"));
		Assert.False(Shows("I hope"));
		Assert.Equal(File.ReadAllText(list), PlayerPrefs.GetString("TxtSplashPrev"));
		Do("click Watch Video");
		Assert.Equal("http://v.example/video", Application.OpenedURLs[0]);

		// a later start inside UpdateEveryXDays, with the list gone: from the cache
		File.Delete(list);
		Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		Restart(5);
		Engine.Frame();
		Assert.True(Shows("Deutsch eins"));
		Do("click Video ansehen");
		Assert.Equal("http://v.example/video_d", Application.OpenedURLs[0]);

		// due for a download that fails: from the cache
		PlayerPrefs.DeleteKey("LastSplashPrev");
		Restart(5);
		Engine.Frame();
		Assert.True(Shows("Deutsch eins"));
		Assert.True(Active("Video ansehen"));

		// due, from a server that never answers: from the cache after 10 s
		Environment.SetEnvironmentVariable("SPLASH_LINK", Silent());
		PlayerPrefs.DeleteKey("LastSplashPrev");
		DateTime start = DateTime.Now;
		Restart(5);
		Engine.Frame();
		// The silent server holds the start for about 10 s, then the cached text is used.
		Assert.InRange((DateTime.Now - start).TotalSeconds, 9, 20);
		Assert.True(Shows("Deutsch eins"));
	}

	[Fact]
	public void Job4_StartButtonAfterThreeSeconds_LoadingPageLoadsTheGame()
	{
		BehindTheGate();
		// On the start screen the button appears after 3 s: it is absent at 2.9 s and present at
		// 3.1 s.
		Engine.Load(1);
		Engine.Run(2.9f);
		Assert.False(Shows("Hier klicken"));
		Engine.Run(0.2f);
		Do("click Hier klicken, um Spiel zu starten");
		Assert.Equal("Menu", Application.loadedLevelName);

		Do("click Back");
		Do("click New Game");
		// Button 7 is Start on the setup page.
		GameObject start = null;
		foreach (GameObject g in Engine.Objects)
			if (g.GetComponent<ButtonControl>() != null && g.GetComponent<ButtonControl>().numbr == 7) start = g;
		foreach (string m in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp" })
			start.SendMessage(m);	// the pointer as the host sends it, without the frames
		TextMesh text = Find<loading>().GetComponent<TextMesh>();
		// The loading text is set at once, and Game loads after 0.1 s.
		Assert.Equal("loading game...", text.text);
		Engine.Run(0.1f);
		Assert.Equal("Game", Application.loadedLevelName);
	}
}
