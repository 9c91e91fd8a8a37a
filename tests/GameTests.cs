/*
 * Plays the game scene through host commands and direct calls on Player, checking scores, the
 * order of stations and seats, the pause menu, saving and continuing, and high scores. Game puts
 * the menu's choices into MenuGameVars and loads scene 3. RunTo then steps frames until a
 * condition holds, PlayStation8 jumps to the end of station 7, and AimAt and Shoot turn the view
 * with the mouse command before firing. The tests share state through static fields such as Global
 * and MenuGameVars, which Fresh puts back before each test, and through the prefs file, which
 * Restart keeps.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 12-16: a round as the shooter, opponents, pause and standings, save and continue, high scores.
public class GameTests : Fresh
{
	/// <summary>
	/// Looked up on every use, because loading a scene replaces the Player object.
	/// </summary>
	static Player P { get { return GameObject.Find("Player").GetComponent<Player>(); } }
	/// <summary>
	/// Runs at most 60000 frames. A condition that is never met just ends the loop and leaves the
	/// next assertion to fail.
	/// </summary>
	static void RunTo(Func<bool> f) { for (int i = 0; i < 60000 && !f(); i++) Engine.Frame(); }
	/// <summary>
	/// discHitQuality holds 26 entries per seat, and the 26th is the seat's total, so seat 2's
	/// total is at 2 * 26 + 25 = 77.
	/// </summary>
	static int Total(int seat) { return Global.discHitQuality[seat * 26 + 25]; }
	/// <summary>
	/// Finds the seat whose opponent number is 0, searching only the amountOfPlayer seats in play;
	/// the result is -1 if there is none.
	/// </summary>
	static int Human() { return Array.IndexOf(Global.reihenfolgeOpps, 0, 0, Global.amountOfPlayer); }
	/// <summary>
	/// Keeps only the lines of the screen listing that start with Text ', joined by newlines.
	/// </summary>
	static string Texts() { return string.Join("\n", Shown().Split('\n').Where(l => l.StartsWith("Text '"))); }

	// the game scene with the setup as the menu's SaveVars leaves it
	static void Game(int scene, int players = 0, int skill = 0)
	{
		BehindTheGate();
		// The menu's choice values as SaveVars would leave them; SeatsAndKnockOutCut shows how the
		// player choices turn into seat counts.
		MenuGameVars.iMenuScene = scene;
		MenuGameVars.iMenuPlayers = players;
		MenuGameVars.iMenuOppSkill = skill;
		MenuGameVars.titleOfGame = "Title";
		MenuGameVars.oHasSavedGame = false;
		Engine.Load(3);
		Engine.Frame();
	}

	// the last seat has just ended station 7: the game walks on to station 8 and plays it
	static void PlayStation8()
	{
		// The last seat's pass with stationsDurchgang at 3 on station 7, after which
		// CheckNewDiscOrPlattform moves the game on.
		Global.actualPlattform = 7;
		Global.actualPlayer = Global.amountOfPlayer - 1;
		Global.stationsDurchgang = 3;
		P.CheckNewDiscOrPlattform();
		// Station 8 ends with the game paused on the standings, then 0.1 s more runs before the
		// caller reads action.
		RunTo(() => Global.oPause);
		Do("wait 0.1");
	}

	// mouse onto that disc, as the screen command gives its direction
	static void AimAt(GameObject disc)
	{
		Quaternion q = Camera.main.transform.rotation;
		Vector3 v = disc.transform.position - Camera.main.transform.position;
		// The direction to the disc, split into the camera's right, up and forward components.
		float right = Vector3.Dot(v, q * Vector3.right), up = Vector3.Dot(v, q * Vector3.up), ahead = Vector3.Dot(v, q * Vector3.forward);
		// Angles relative to the current view, so right = ahead gives a side of 45.
		float side = Mathf.Atan2(right, ahead) * Mathf.Rad2Deg, high = Mathf.Atan2(up, Mathf.Sqrt(right * right + ahead * ahead)) * Mathf.Rad2Deg;
		// The mouse command is given the angles divided by 5, so 45 degrees is sent as 9. The
		// invariant culture keeps the decimal point a dot.
		Do("mouse " + (side / 5f).ToString(CultureInfo.InvariantCulture) + " " + (high / 5f).ToString(CultureInfo.InvariantCulture));
	}

	// mouse onto the first disc in the air (not yet hit, as the screen lists them), then Fire1
	static void Shoot()
	{
		// Because of ?., a tagged object without a Taube counts as not hit, since null is not
		// true.
		GameObject disc = Engine.Objects.FirstOrDefault(g => g.tag == "tag_taube" && g.GetComponent<Taube>()?.isHit != true);
		// When there is no disc, Fire1 shoots wherever the view points.
		if (disc != null) AimAt(disc);
		Do("press Fire1");
	}

	[Fact]
	public void Job12_RoundAsShooter()
	{
		BehindTheGate();
		Engine.Load(2);
		Do("wait 1");
		Do("click Back");
		Do("click New Game");
		Do("click Start");
		Do("wait 4");
		string s = Shown();
		Assert.Equal("Game", Application.loadedLevelName);
		// 4 previews and 21 empty boxes make 25 boxes in all.
		Assert.Contains("Textures GUIs: preview*4 empty*21", s);
		Assert.Equal(20, Global.action);
		Assert.Equal(1, Global.actualPlattform);
		// pull, the disc flies from the high house, a first shot hits it
		Do("press Fire1");
		RunTo(() => Global.action == 100);
		Assert.Equal(1, Global.discsInAir);
		Do("wait 0.3");
		Shoot();
		Do("wait 0.5");
		s = Shown();
		Assert.Contains("GUIText 'Pts: 5'", s);
		// The first box turns to hit5, leaving one preview fewer.
		Assert.Contains("Textures GUIs: hit5 preview*3", s);
		// the next throw: a shot away, then a second shot that hits scores 2, a third only clicks
		RunTo(() => Global.action == 20);
		Do("press Fire1");
		RunTo(() => Global.action == 100);
		Do("wait 0.3");
		// Aims far off, fires a miss, then turns back.
		Do("mouse 30 0");
		Do("press Fire1");
		Do("mouse -30 0");
		Do("wait 0.1");
		Shoot();
		Do("wait 0.5");
		Assert.Contains("GUIText 'Pts: 7'", Shown());
		Assert.Contains("Textures GUIs: hit5 hit2 preview*2", Shown());
		// Both shells of this throw have been used.
		Assert.Equal(0, Global.amountOfShotsTemp);
		// zoom: Fire2 cycles 50, 40, 60, 50; the wheel stays within 40-60
		Do("press Fire2");
		Assert.Equal(40, Player.Zoom);
		Do("press Fire2");
		Assert.Equal(60, Player.Zoom);
		Do("press Fire2");
		// The third Fire2 brings 50 back, and scrolling down by 5 stops at the 40 limit.
		Do("scroll -5");
		Assert.Equal(40, Player.Zoom);
		// the double: two shells, then only a click; both fly out missed; then station 2
		RunTo(() => Global.action == 20);
		Do("press Fire1");
		RunTo(() => Global.action == 100);
		Do("mouse 30 0");
		// Three presses on a double: the third finds no shell left and plays the click.
		for (int i = 0; i < 3; i++)
		{
			Do("press Fire1");
			Do("wait 0.1");
		}
		Assert.Equal("click", P.GetComponent<AudioSource>().Played[^1].name);
		RunTo(() => Global.actualPlattform == 2);
		// Both discs of the double count as missed, and station 2's four previews appear.
		Assert.Contains("Textures GUIs: hit5 hit2 missed*2 preview*4 empty*17", Shown());
		// station 2: two singles let go; the double's later disc, hit by both shells, scores once
		for (int i = 0; i < 2; i++)
		{
			Do("press Fire1");
			RunTo(() => Global.action == 100);
			Do("mouse 30 0");
			Do("press Fire1");
			Do("press Fire1");
			RunTo(() => Global.action == 20);
		}
		Do("press Fire1");
		RunTo(() => Global.action == 100);
		Do("wait 0.3");
		// The disc of the double that was not thrown first.
		GameObject later = Engine.Objects.First(g => g.tag == "tag_taube" && !g.GetComponent<Taube>().hitFirst);
		AimAt(later);
		Do("press Fire1");
		Do("wait 0.2");
		Assert.True(later.GetComponent<Taube>().isHit);
		AimAt(later);
		Do("press Fire1");
		Do("wait 0.2");
		Assert.Contains("GUIText 'Pts: 9'", Shown());
		RunTo(() => Global.actualPlattform == 3);
		PlayStation8();
		// 220 is the end of the game after station 8 with one player.
		Assert.Equal(220, Global.action);
		Assert.Contains("Text 'Player Pts: ", Shown());
	}

	[Fact]
	public void Job13_Opponents()
	{
		// A fixed seed, so the same opponents are drawn on every run.
		UnityEngine.Random.seed = 5;
		Game(2);
		Assert.Equal(3, Global.amountOfPlayer);
		// The two seats after the human, wrapping round the three seats.
		int h = Human(), a = (h + 1) % 3, b = (h + 2) % 3;
		Assert.InRange(Global.reihenfolgeOpps[a], 1, 8);
		Assert.InRange(Global.reihenfolgeOpps[b], 1, 8);
		Assert.NotEqual(Global.reihenfolgeOpps[a], Global.reihenfolgeOpps[b]);
		// a roll (0-99) at or below the skill hits
		Global.OppsSkill[Global.reihenfolgeOpps[a]] = 99;
		Global.OppsSkill[Global.reihenfolgeOpps[b]] = -1;
		// Runs until an opponent's turn has begun.
		RunTo(() => Global.reihenfolgeOpps[Global.actualPlayer] != 0 && Global.action >= 1);
		Do("hold Fire1");
		// Holding Fire1 runs an opponent's turn at 3x and holding both buttons runs it at 10x;
		// releasing both brings back 1x.
		Assert.Equal(3f, Time.timeScale);
		Assert.Contains("Text 'Speed x 3'", Shown());
		Do("hold Fire2");
		Assert.Equal(10f, Time.timeScale);
		Assert.Contains("Text 'Speed x 10'", Shown());
		Do("release Fire1");
		Do("release Fire2");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Speed x", Shown());
		RunTo(() => Global.actualPlattform == 2);
		// Station 1's four discs at 5 each give the sure hitter 20, while the other opponent
		// scores 0.
		Assert.Equal(20, Total(a));
		Assert.Equal(0, Total(b));
		Assert.StartsWith(Global.OppsName[Global.reihenfolgeOpps[a]] + ": 20\n", P.GetComponent<Opponents>().GUIAll.text);
		// after station 8 the worst seat drops out; Continue starts a round with the rest
		Global.discHitQuality[h * 26 + 25] = 30;
		PlayStation8();
		Assert.Equal(200, Global.action);
		Assert.Equal(2, Global.amountOfPlayer);
		Do("click Continue");
		Do("wait 1");
		Assert.False(Global.oPause);
		Assert.Equal(1, Global.actualPlattform);
		// The new round resets both totals and keeps the human seated.
		Assert.Equal(0, Total(0) + Total(1));
		Assert.Equal(0, Global.reihenfolgeOpps[Human()]);
		PlayStation8();
		Assert.Equal(220, Global.action);
	}

	[Fact]
	public void Job14_PauseAndStandings()
	{
		Game(0);
		Do("wait 1");
		Assert.True(P.GetComponent<GotoTransform>().enabled);
		Do("key escape");
		Assert.True(Global.oPause);
		// Pausing stops time.
		Assert.Equal(0f, Time.timeScale);
		string s = Shown();
		Assert.Contains("Text 'Title'", s);
		Assert.Contains("Text 'High Score: 0'", s);
		Assert.Contains("Text 'Player Pts: 0'", s);
		// the buttons' texts on their text lines, at the x of the scene (-99: keep it)
		Assert.Contains("Text 'Continue'\nText 'New game'\nText 'Back to the menu'", s);
		Assert.Equal(-2f, GameObject.Find("GameButton2").transform.position.x);
		Do("click Continue");
		Assert.False(Global.oPause);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(P.GetComponent<GotoTransform>().enabled);
		// After Continue the walk to the station goes on, with mouse look still off.
		Assert.False(P.GetComponent<MouseLook>().enabled);
		// new game with a disc in the air
		RunTo(() => Global.action == 20);
		Do("press Fire1");
		RunTo(() => Global.action == 100);
		// A total of 9 is set so that New game's reset to 0 can be seen.
		Global.discHitQuality[25] = 9;
		Do("key escape");
		Do("click New game");
		Do("wait 0.1");
		// New game removes the disc in the air and starts again at station 1.
		Assert.Empty(GameObject.FindGameObjectsWithTag("tag_taube"));
		Assert.Equal(1, Global.actualPlattform);
		Assert.Equal(0, Global.discHitQuality[25]);
		Assert.True(P.GetComponent<GotoTransform>().enabled);
		Do("key escape");
		Do("click Back to the menu");
		Do("wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// Going back to the menu leaves the game saved.
		Assert.True(MenuGameVars.oHasSavedGame);
		// training: next and previous station, wrapping
		MenuGameVars.iTrainingStation = 8;
		Game(-1);
		Assert.Equal(8, Global.actualPlattform);
		Do("key escape");
		Do("click Next station");
		Do("click Continue");
		Do("wait 5");
		Assert.Equal(1, Global.actualPlattform);
		Assert.Equal(20, Global.action);
		Do("key escape");
		Do("click Previous station");
		Do("click Continue");
		Do("wait 0.1");
		Assert.Equal(8, MenuGameVars.iTrainingStation);
		Assert.Equal(8, Global.actualPlattform);
	}

	[Fact]
	public void Job15_SaveAndContinue()
	{
		// A fixed seed, which gives the seat order 1, 0 checked below.
		UnityEngine.Random.seed = 2;
		Game(1);
		// the opponent's disc in the air, no shot fired yet
		RunTo(() => Global.action == 100);
		Assert.Equal(0, Global.actualPlayer);
		Do("key escape");
		Do("click Back to the menu");
		// Continuing twice, each time after a Restart on the same prefs file, must bring back the
		// same state.
		for (int run = 0; run < 2; run++)
		{
			Do("wait 1");
			Do("click Back");
			Do("click Continue Game");
			Do("wait 0.5");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal(1, Global.actualPlattform);
			Assert.Equal(0, Global.actualPlayer);
			Assert.Equal(new[] { 1, 0 }, Global.reihenfolgeOpps[..2]);
			// The opponent in seat 0 hit the first disc for 5 before the save.
			Assert.Equal(5, Global.discHitQuality[0]);
			Assert.Equal(5, Total(0));
			Assert.Contains("Textures GUIs: hit5 preview*3", Shown());
			Assert.Equal(2, Global.discSet);
			Assert.Equal(2f, P.transform.position.y);
			Restart(2);
		}
		// a knock-out game saved at the cut, the human's discs of the last throw missed
		Do("wait 1", "click New Game", "click Mode", "click Start", "wait 0.1");
		Global.reihenfolgeOpps[Human()] = Global.reihenfolgeOpps[2];
		Global.reihenfolgeOpps[2] = 0;
		Global.discHitQuality[2 * 26 + 25] = 40;
		PlayStation8();
		Assert.Equal(200, Global.action);
		// The standings text at the cut, which continuing must show again unchanged.
		string cut = Texts();
		Do("click Back to the menu");
		for (int run = 0; run < 2; run++)
		{
			Do("wait 1", "click Back", "click Continue Game", "wait 0.5");
			Assert.Equal(cut, Texts());
			Restart(2);
		}
	}

	[Fact]
	public void Job16_HighScores()
	{
		Game(0);
		// A total of 60 at the end beats the starting high score of 0.
		Global.discHitQuality[25] = 60;
		PlayStation8();
		Assert.Equal(220, Global.action);
		string s = Shown();
		Assert.Contains("Text 'New high score!'", s);
		Assert.Contains("Text 'High Score: 60'", s);
		// A firework object at the top of the hierarchy and the hiscore clip played last mark the
		// new record.
		Assert.Contains(Engine.Objects, g => g.name.StartsWith("Firework") && g.transform.parent == null);
		Assert.Equal("hiscore", P.GetComponent<AudioSource>().Played[^1].name);
		// a second game in the same run starts as the first did
		Do("click Back to the menu", "wait 1", "click Back", "click Start Game", "wait 4");
		Assert.Contains("GUIText 'Pts: 0'", Shown());
		Assert.Contains("Textures GUIs: preview*4 empty*21", Shown());
		Assert.Equal(20, Global.action);
		// After a restart the menu still shows 60, read back from the prefs file.
		Restart(2);
		Do("wait 1");
		Do("click Back");
		Do("click New Game");
		Assert.Contains("Text 'Highscore: 60'", Shown());
	}

	[Fact]
	public void SeatsAndKnockOutCut()
	{
		Game(1, 3);
		// Choice 3 in scene 1 puts opponent 4 in seat 0 and the human in seat 1.
		Assert.Equal(new[] { 4, 0 }, Global.reihenfolgeOpps[..2]);
		// For each players choice p in scene 2, the seats made and the seats cut, so choice 5
		// gives 10 seats and keeps 6.
		int[] seats = { 3, 4, 6, 8, 10, 10 }, cut = { 1, 1, 2, 2, 2, 4 };
		for (int p = 0; p < 6; p++)
		{
			MenuGameVars.iMenuScene = 2;
			MenuGameVars.iMenuPlayers = p;
			MenuGameVars.iMenuOppSkill = 4;
			P.GetComponent<Opponents>().ShufflePlayer();
			Assert.Equal(seats[p], Global.amountOfPlayer);
			// The human scores 1 against everyone else's 0, so the human survives and is seated
			// first.
			Global.discHitQuality[Human() * 26 + 25] = 1;
			Global.actualPlattform = 8;
			Global.actualPlayer = Global.amountOfPlayer - 1;
			Global.action = 200;
			// CheckEndSet, at action 200 after the last seat of station 8, carries out the cut.
			P.CheckEndSet();
			Assert.Equal(seats[p] - cut[p], Global.amountOfPlayer);
			Assert.Equal(0, Global.reihenfolgeOpps[0]);
			// Cleared so that the next pass starts even.
			Global.discHitQuality[Human() * 26 + 25] = 0;
		}
		// a human who is cut ends the game without a high score
		MenuGameVars.iMenuPlayers = 0;
		P.GetComponent<Opponents>().ShufflePlayer();
		// The opponents get 22, 21 or 20 by seat and the human gets 0, so the human is cut.
		for (int seat = 0; seat < 3; seat++) Global.discHitQuality[seat * 26 + 25] = Global.reihenfolgeOpps[seat] == 0 ? 0 : 22 - seat;
		Global.actualPlayer = 2;
		Global.action = 200;
		// 0.1 s of frames lets the game handle action 200 by itself.
		Do("wait 0.1");
		Assert.Equal(220, Global.action);
		Assert.DoesNotContain("New high score!", Shown());
		Assert.Contains("Text 'High Score: 0'", Shown());
	}

	[Fact]
	public void HighScoreSlots()
	{
		Game(2, 1, 3);
		MenuGameVars.iMenuLevel = 1;
		// Slot 33 packs groups of three digits: the score 123 replaces the middle group, so
		// 7000009 becomes 7123009.
		MenuGameVars.hiscore[33] = 7000009;
		Global.discHitQuality[Human() * 26 + 25] = 123;
		P.CheckHiscore();
		Assert.Equal(7123009, MenuGameVars.hiscore[33]);
		// a tie counts as first, a second place stores nothing
		Game(1, 2);
		MenuGameVars.iMenuLevel = 2;
		Global.discHitQuality[25] = 50;
		Global.discHitQuality[51] = 50;
		P.CheckHiscore();
		// A 50-50 tie stores 50 in slot 3.
		Assert.Equal(50, MenuGameVars.hiscore[3]);
		Global.discHitQuality[25] = 80;
		Global.discHitQuality[51] = 70;
		// 80 against 70 leaves slot 3 unchanged, and slot 0 is never written.
		P.CheckHiscore();
		Assert.Equal(50, MenuGameVars.hiscore[3]);
		Assert.Equal(0, MenuGameVars.hiscore[0]);
	}

	[Fact]
	public void ContinueAfterTheLastThrow()
	{
		Game(1);
		Global.actualPlattform = 7;
		Global.actualPlayer = 1;
		Global.stationsDurchgang = 3;
		P.CheckNewDiscOrPlattform();
		// Runs until the last seat's third throw of station 8 has a disc in the air.
		RunTo(() => Global.actualPlayer == 1 && Global.stationsDurchgang == 3 && Global.action == 100);
		Do("key escape");
		Do("click Back to the menu");
		Do("wait 1");
		Do("click Back");
		Do("click Continue Game");
		Do("wait 0.5");
		// Continuing a game saved during its last throw goes straight to the final standings.
		Assert.True(Global.oPause);
		Assert.Equal(220, Global.action);
		Assert.Contains("Text 'Player Pts: 0'", Shown());
	}

	[Fact]
	public void TrainingRepeatsTheStationAndDemoEndsAfter4()
	{
		MenuGameVars.iTrainingStation = 8;
		Game(-1);
		// Indexes 0 and 22 of seat 0 are set to 5. After the last pass the station repeats at
		// action -1, index 22 is cleared, and the total still reads 5.
		Global.discHitQuality[0] = 5;
		Global.discHitQuality[22] = 5;
		Global.stationsDurchgang = 3;
		P.CheckNewDiscOrPlattform();
		Assert.Equal(8, Global.actualPlattform);
		Assert.Equal(-1, Global.action);
		Assert.Equal(0, Global.discHitQuality[22]);
		Assert.Equal(5, Total(0));
		// In the demo, the game ends after station 4 at action 220.
		MenuGameVars.oDemo = true;
		Game(0);
		Global.actualPlattform = 3;
		Global.stationsDurchgang = 2;
		P.CheckNewDiscOrPlattform();
		RunTo(() => Global.oPause);
		Assert.Equal(4, Global.actualPlattform);
		Assert.Equal(220, Global.action);
	}
}
