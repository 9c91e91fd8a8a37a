using UnityEngine;

/// <summary>
/// Game state of a round, shared by the game scene's scripts as static fields, plus the sky of the
/// scene and the keys of the pause screen. Sits on the player object.
/// </summary>
[System.Serializable]
public class Global : MonoBehaviour
{
	public Material[] SkyBoxes;
	public Color[] ambientLight;

	// State code, see Player.Update: -1 fade in, 1 walk, 20 wait for the pull, 30 and 50 launch
	// delays, 100 discs in flight, 200 end of the set, 220 end of the game.
	[System.NonSerialized]
	public static int action;
	// 0 before the first station, then 1 to 8.
	[System.NonSerialized]
	public static int actualPlattform;
	[System.NonSerialized]
	public static int actualPlayer;
	[System.NonSerialized]
	public static int amountOfPlayer = 1;
	[System.NonSerialized]
	public static int amountOfShotsTemp;
	[System.NonSerialized]
	public static int discNumber;
	[System.NonSerialized]
	public static int discNumberBAK;
	[System.NonSerialized]
	public static int discNumberTut;
	[System.NonSerialized]
	public static int discNumberTutBAK;
	[System.NonSerialized]
	public static int discSet;
	[System.NonSerialized]
	public static int discsDestroyed;
	[System.NonSerialized]
	public static int discsHitThisRound;
	[System.NonSerialized]
	public static int discsInAir;
	[System.NonSerialized]
	public static int DovesHitThisRound;
	// 1 plays the won-game sound at the next pause, 2 the high score sound.
	[System.NonSerialized]
	public static int finalSound;
	// Set to 1 or -1 by the pause's next and previous station buttons in training.
	[System.NonSerialized]
	public static int nextStation;
	[System.NonSerialized]
	public static int saveThrow;
	[System.NonSerialized]
	public static int skyBoxNo;
	[System.NonSerialized]
	public static int stationsDurchgang = 1;
	[System.NonSerialized]
	public static int tournamentRow;
	[System.NonSerialized]
	public static int Difficulty;
	[System.NonSerialized]
	public static float FadeInOutTickCount;
	[System.NonSerialized]
	public static bool oPause;
	[System.NonSerialized]
	public static bool oNewHiscore;
	[System.NonSerialized]
	public static bool oOveralNewHiscore;
	[System.NonSerialized]
	public static bool allowStechen;

	// Opponent id of each seat; 0 is the human.
	[System.NonSerialized]
	public static int[] reihenfolgeOpps = new int[10];
	// 26 entries per seat: 25 discs (0, 2 or 5 points) and the total at 25.
	[System.NonSerialized]
	public static int[] discHitQuality = new int[10 * 26];
	[System.NonSerialized]
	public static int[] stechenOpps = new int[10];
	[System.NonSerialized]
	public static int[] sortPlayers = new int[10];

	// Per station: 2 high-house double first, 3 low-house double first, 1 two singles, 4 a third
	// single low-house disc. stationStartDisc is the number of the station's first disc.
	[System.NonSerialized]
	public static int[] stationDiscs = {2, 2, 1, 1, 1, 3, 3, 4};
	[System.NonSerialized]
	public static int[] stationStartDisc = {0, 4, 8, 10, 12, 14, 18, 22};

	// Id 0 is the human ("Player" or "Spieler", set by ResetVars), ids 1-24 the opponents with
	// their hit chance in percent.
	[System.NonSerialized]
	public static string[] OppsName = {"Player",
		"Geoffrey", "Tina", "Edward", "Marge", "Steve", "Ginger", "Anne", "Cliff",
		"Benny", "Michael", "Lisa", "Jenson", "Daphne", "Wilbur", "Paul", "Edwin",
		"Jock", "Bianca", "Nelson", "Maria", "Howard", "Celine", "Keith", "Ronya"};
	[System.NonSerialized]
	public static int[] OppsSkill = {0,
		29, 32, 35, 38, 41, 44, 47, 50,
		53, 56, 59, 62, 65, 68, 71, 74,
		77, 80, 83, 86, 89, 92, 95, 98};

	// 25 entries per pigeon speed: y is how far ahead of an opponent's disc, along its path, the
	// opponent aims (the local z of the disc's aim point).
	[System.NonSerialized]
	public static Vector2[] tutorialAim = {
		new Vector2(0, 2.0f), new Vector2(0, 2.0f), new Vector2(0, 2.2f), new Vector2(0, 2.6f), new Vector2(0, 2.0f),
		new Vector2(0, 2.0f), new Vector2(0, 2.2f), new Vector2(0, 2.6f), new Vector2(0, 2.2f), new Vector2(0, 2.2f),
		new Vector2(0, 2.4f), new Vector2(0, 2.4f), new Vector2(0, 2.2f), new Vector2(0, 2.2f), new Vector2(0, 2.0f),
		new Vector2(0, 2.0f), new Vector2(0, 2.2f), new Vector2(0, 2.6f), new Vector2(0, 2.0f), new Vector2(0, 2.0f),
		new Vector2(0, 2.2f), new Vector2(0, 2.6f), new Vector2(0, 2.0f), new Vector2(0, 2.0f), new Vector2(0, 2.0f),

		new Vector2(0, 2.8f), new Vector2(0, 2.8f), new Vector2(0, 3.0f), new Vector2(0, 3.4f), new Vector2(0, 2.8f),
		new Vector2(0, 2.8f), new Vector2(0, 3.0f), new Vector2(0, 3.4f), new Vector2(0, 3.0f), new Vector2(0, 3.0f),
		new Vector2(0, 3.2f), new Vector2(0, 3.2f), new Vector2(0, 3.0f), new Vector2(0, 3.0f), new Vector2(0, 2.8f),
		new Vector2(0, 2.8f), new Vector2(0, 3.0f), new Vector2(0, 3.4f), new Vector2(0, 2.8f), new Vector2(0, 2.8f),
		new Vector2(0, 3.0f), new Vector2(0, 3.4f), new Vector2(0, 2.8f), new Vector2(0, 2.8f), new Vector2(0, 2.8f),

		new Vector2(0, 3.6f), new Vector2(0, 3.6f), new Vector2(0, 3.8f), new Vector2(0, 4.2f), new Vector2(0, 3.6f),
		new Vector2(0, 3.6f), new Vector2(0, 3.8f), new Vector2(0, 4.2f), new Vector2(0, 3.8f), new Vector2(0, 3.8f),
		new Vector2(0, 4.0f), new Vector2(0, 4.0f), new Vector2(0, 3.8f), new Vector2(0, 3.8f), new Vector2(0, 3.6f),
		new Vector2(0, 3.6f), new Vector2(0, 3.8f), new Vector2(0, 4.2f), new Vector2(0, 3.6f), new Vector2(0, 3.6f),
		new Vector2(0, 3.8f), new Vector2(0, 4.2f), new Vector2(0, 3.6f), new Vector2(0, 3.6f), new Vector2(0, 3.6f)};
	// Seconds after the launch at which an opponent fires at that shot (times the factor of the
	// pigeon speed): a single's first shot, or the first and the second shot of a double.
	[System.NonSerialized]
	public static float[] tutorialShootTime = {
		0.80f, 0.75f, 0.70f, 1.10f,
		0.80f, 0.75f, 0.70f, 1.10f,
		0.70f, 0.65f,
		0.65f, 0.65f,
		0.70f, 0.65f,
		0.75f, 0.80f, 0.70f, 1.10f,
		0.75f, 0.80f, 0.70f, 1.10f,
		0.80f, 0.75f, 0.80f};
	// Faster pigeons are shot sooner.
	[System.NonSerialized]
	public static float[] DifficultyKIShootTimeFactor = {1.0f, 0.8f, 0.65f};

	/// <summary>
	/// Begins a round. amountOfPlayer and reihenfolgeOpps stay: a knock-out round goes on with
	/// them. actualPlayer -1 lets the first ChangePlayer land on seat 0, which moves on only while
	/// action is below 200, so action goes back to -1 (fade in) from a finished game.
	/// </summary>
	public static void ResetVars()
	{
		action = -1;
		actualPlattform = 0;
		actualPlayer = -1;
		discNumber = 0;
		discNumberBAK = 0;
		discNumberTut = 0;
		discNumberTutBAK = 0;
		discSet = 0;
		discsDestroyed = 0;
		discsHitThisRound = 0;
		discsInAir = 0;
		DovesHitThisRound = 0;
		saveThrow = 0;
		stationsDurchgang = 1;
		for (int i = 0; i < discHitQuality.Length; i++) discHitQuality[i] = 0;
		oNewHiscore = false;
		oPause = false;
		finalSound = 0;
		nextStation = 0;
		Difficulty = MenuGameVars.iMenuLevel;
		if (MenuGameVars.iLanguage == 0) OppsName[0] = "Player";
		else OppsName[0] = "Spieler";
	}

	/// <summary>
	/// Writes the saved-game flag, the high score slots and the state of the round.
	/// </summary>
	public static void SaveGame()
	{
		int i;
		if (MenuGameVars.oHasSavedGame) PlayerPrefs.SetInt("oHasSavedGame", 1);
		else PlayerPrefs.SetInt("oHasSavedGame", 0);
		if (MenuGameVars.hiscore != null)
			for (i = 0; i < MenuGameVars.hiscore.Length; i++) PlayerPrefs.SetInt("Hiscore" + i, MenuGameVars.hiscore[i]);

		PlayerPrefs.SetInt("action", action);
		PlayerPrefs.SetInt("actualPlattform", actualPlattform);
		PlayerPrefs.SetInt("actualPlayer", actualPlayer);
		PlayerPrefs.SetInt("amountOfPlayer", amountOfPlayer);
		PlayerPrefs.SetInt("amountOfShotsTemp", amountOfShotsTemp);
		PlayerPrefs.SetInt("discsInAir", discsInAir);
		PlayerPrefs.SetInt("discsHitThisRound", discsHitThisRound);
		PlayerPrefs.SetInt("discNumber", discNumber);
		PlayerPrefs.SetInt("discNumberTut", discNumberTut);
		PlayerPrefs.SetInt("discSet", discSet);
		PlayerPrefs.SetInt("stationsDurchgang", stationsDurchgang);
		PlayerPrefs.SetInt("saveThrow", saveThrow);
		PlayerPrefs.SetInt("skyBoxNo", skyBoxNo);
		for (i = 0; i < reihenfolgeOpps.Length; i++) PlayerPrefs.SetInt("reihenfolgeOpps" + i, reihenfolgeOpps[i]);
		// sortPlayers keeps the seat count from before a knock-out cut, which Standings reads.
		PlayerPrefs.SetInt("sortPlayersLength", sortPlayers.Length);
		for (i = 0; i < sortPlayers.Length; i++) PlayerPrefs.SetInt("sortPlayers" + i, sortPlayers[i]);
		for (i = 0; i < discHitQuality.Length; i++) PlayerPrefs.SetInt("discHitQuality" + i, discHitQuality[i]);
	}

	/// <summary>
	/// Reads back the round state that SaveGame wrote; Player.SetGameAfterLoad goes on from there.
	/// </summary>
	public static void LoadGame()
	{
		int i;
		action = PlayerPrefs.GetInt("action");
		actualPlattform = PlayerPrefs.GetInt("actualPlattform");
		actualPlayer = PlayerPrefs.GetInt("actualPlayer");
		amountOfPlayer = PlayerPrefs.GetInt("amountOfPlayer");
		amountOfShotsTemp = PlayerPrefs.GetInt("amountOfShotsTemp");
		discsInAir = PlayerPrefs.GetInt("discsInAir");
		discsHitThisRound = PlayerPrefs.GetInt("discsHitThisRound");
		discNumber = PlayerPrefs.GetInt("discNumber");
		discNumberTut = PlayerPrefs.GetInt("discNumberTut");
		discSet = PlayerPrefs.GetInt("discSet");
		stationsDurchgang = PlayerPrefs.GetInt("stationsDurchgang");
		saveThrow = PlayerPrefs.GetInt("saveThrow");
		skyBoxNo = PlayerPrefs.GetInt("skyBoxNo");
		for (i = 0; i < reihenfolgeOpps.Length; i++) reihenfolgeOpps[i] = PlayerPrefs.GetInt("reihenfolgeOpps" + i);
		sortPlayers = new int[PlayerPrefs.GetInt("sortPlayersLength")];
		for (i = 0; i < sortPlayers.Length; i++) sortPlayers[i] = PlayerPrefs.GetInt("sortPlayers" + i);
		for (i = 0; i < discHitQuality.Length; i++) discHitQuality[i] = PlayerPrefs.GetInt("discHitQuality" + i);
	}

	/// <summary>
	/// Reads the 65 high score slots into MenuGameVars.hiscore; a missing slot is 0.
	/// </summary>
	public static void LoadHiscore()
	{
		if (MenuGameVars.hiscore == null || MenuGameVars.hiscore.Length < 65) MenuGameVars.hiscore = new int[65];
		for (int a = 0; a < 65; a++)
		{
			if (PlayerPrefs.HasKey("Hiscore" + a)) MenuGameVars.hiscore[a] = PlayerPrefs.GetInt("Hiscore" + a);
			else MenuGameVars.hiscore[a] = 0;
		}
	}

	/// <summary>
	/// Shows sky number no and its ambient light.
	/// </summary>
	public virtual void MakeSkyBox(int no)
	{
		skyBoxNo = no;
		RenderSettings.skybox = SkyBoxes[no];
		RenderSettings.ambientLight = ambientLight[no];
	}

	public virtual void Update()
	{
		if (oPause) return;

		// Escape during play opens the pause screen, as the touch strip does on a phone.
		if (Input.GetKeyUp("escape") && action < 200)
		{
			GetComponent<Standings>().MakePause();
			return;
		}

		// The pause's next and previous station buttons take effect once play runs again: in
		// training the shooter goes to that station, as at the end of a station.
		if (nextStation != 0)
		{
			if (MenuGameVars.iMenuScene == -1)
			{
				MenuGameVars.iTrainingStation += nextStation;
				if (MenuGameVars.iTrainingStation > 8) MenuGameVars.iTrainingStation = 1;
				if (MenuGameVars.iTrainingStation < 1) MenuGameVars.iTrainingStation = 8;
				nextStation = 0;

				// Discs still in the air belong to the station left behind.
				GameObject[] objs = GameObject.FindGameObjectsWithTag("tag_taube");
				for (int i = 0; i < objs.Length; i++) Destroy(objs[i]);

				discSet = 0;
				GetComponent<Player>().InitNewPlattform();
				discNumberBAK = discNumber;
				discNumberTutBAK = discNumberTut;
				action = -1;
			}
			else nextStation = 0;
		}
	}

	public virtual void Main() {}
}
