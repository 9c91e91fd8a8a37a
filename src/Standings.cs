/*
 * Switches between play and a standings screen. MakePause saves which look and movement components
 * are enabled, turns them and the player camera off, shows the menu camera and menu, dims ambient
 * light and calls MakePics to fill the player slots; EndPause undoes this and restores the saved
 * flags. When Global.action is 220, the menu hides one line and may show the new hiscore line, and
 * EndPause resets globals and starts a new platform. MakePics also formats the stored hiscore and
 * each player's points.
 */
using System;
using UnityEngine;

[Serializable]
public class Standings : MonoBehaviour
{
	public Material[] PlayerMat;

	public Camera MenuCamera;

	public GameObject MenuGame;

	public GameObject MenuLineNotIf220;

	public GameObject MenuLineIfNewHiscore;

	public GameObject[] DisableRecursGameObj;

	public GameObject[] PlayerMeshes;

	public TextMesh[] PlayerNames;

	public TextMesh LabelInfo;

	public TextMesh LabelHiscore;

	public AudioClip hiscre;

	public AudioClip wonGame;

	public ParticleEmitter firework;

	public Transform fireworkPosition;

	public TextMesh SpeedText;

	[NonSerialized]
	public static bool[] whatToEnable;

	/// <summary>
	/// Enabled states captured by MakePause and written back by EndPause, so EndPause relies on a
	/// prior MakePause.
	/// </summary>
	private bool whatToEnableMouseLook;

	private bool whatToEnableSmoothLookAtOwn;

	private bool whatToEnableGotoTransform;

	/// <summary>
	/// Menu camera and menu stay hidden until MakePause shows them.
	/// </summary>
	public virtual void Awake()
	{
		MenuCamera.gameObject.SetActiveRecursively(false);
		MenuGame.gameObject.SetActiveRecursively(false);
	}

	public virtual void MakePause()
	{
		if (MenuGameVars.oMenuSound)
		{
			GetComponent<AudioSource>().Stop();
		}
		enabled = true;
		Global.oPause = true;
		Screen.lockCursor = false;
		Screen.showCursor = false;
		// Game time freezes only while action is below 220 and there is no new hiscore; otherwise
		// it keeps running while the menu is up.
		if (Global.action < 220 && !Global.oNewHiscore)
		{
			Time.timeScale = 0;
			SpeedText.gameObject.active = false;
		}
		// Read before the disables below; otherwise EndPause would restore them as false.
		whatToEnableMouseLook = GetComponent<MouseLook>().enabled;
		whatToEnableSmoothLookAtOwn = GetComponent<SmoothLookAtOwn>().enabled;
		whatToEnableGotoTransform = GetComponent<GotoTransform>().enabled;
		GetComponent<ShowFrames>().enabled = false;
		GetComponent<MouseLook>().enabled = false;
		GetComponent<SmoothLookAtOwn>().enabled = false;
		GetComponent<GotoTransform>().enabled = false;
		GetComponent<Player>().enabled = false;
		GetComponent<Player>().GUIHitAnzeiger.gameObject.SetActiveRecursively(false);
		// With Trauerbalken on, the menu viewport shrinks to the configured rect and the aspect
		// scales by width over height, e.g. 1.6 × 1 / 0.8 = 2.
		MenuCamera.aspect = GetComponent<Player>().PlayerCamera.aspect;
		if (MenuGameVars.oTrauerbalken)
		{
			MenuCamera.rect = new Rect(MenuGameVars.fTrauerbalkenRectx, MenuGameVars.fTrauerbalkenRecty, MenuGameVars.fTrauerbalkenRectw, MenuGameVars.fTrauerbalkenRecth);
			MenuCamera.aspect = MenuCamera.aspect * MenuGameVars.fTrauerbalkenRectw;
			MenuCamera.aspect = MenuCamera.aspect / MenuGameVars.fTrauerbalkenRecth;
		}
		for (int i = 0; i < DisableRecursGameObj.Length; i++)
		{
			DisableRecursGameObj[i].SetActiveRecursively(false);
		}
		if (MenuGameVars.isMobile)
		{
			GetComponent<LODQuality>().HideAll();
		}
		MenuCamera.gameObject.SetActiveRecursively(true);
		MenuGame.gameObject.SetActiveRecursively(true);
		// At action 220, the line kept for other states is hidden, and the hiscore line appears
		// only with a new hiscore, placed 20 units past the menu camera's z.
		if (Global.action == 220)
		{
			MenuLineNotIf220.SetActiveRecursively(false);
			if (Global.oNewHiscore)
			{
				Vector3 position = MenuCamera.transform.position;
				float z = position.z + 20;
				Vector3 position2 = MenuLineIfNewHiscore.transform.position;
				position2.z = z;
				MenuLineIfNewHiscore.transform.position = position2;
				MenuLineIfNewHiscore.SetActiveRecursively(true);
			}
			else
			{
				MenuLineIfNewHiscore.SetActiveRecursively(false);
			}
		}
		else
		{
			MenuLineIfNewHiscore.SetActiveRecursively(false);
		}
		GetComponent<Player>().PlayerCamera.gameObject.active = false;
		MakePics(true);
		// Color is a struct, so each channel is set on a copy and written back; the result is 0.25
		// grey ambient with alpha untouched.
		float r = 0.25f;
		Color ambientLight = RenderSettings.ambientLight;
		float r2 = ambientLight.r = r;
		Color color = RenderSettings.ambientLight = ambientLight;
		float g = 0.25f;
		Color ambientLight2 = RenderSettings.ambientLight;
		float g2 = ambientLight2.g = g;
		Color color2 = RenderSettings.ambientLight = ambientLight2;
		float b = 0.25f;
		Color ambientLight3 = RenderSettings.ambientLight;
		float b2 = ambientLight3.b = b;
		Color color3 = RenderSettings.ambientLight = ambientLight3;
		// A finalSound of 0 or less skips both firework and sound; 1 plays wonGame, and any other
		// positive value plays hiscre. It is then cleared so the next pause repeats neither.
		if (Global.finalSound <= 0)
		{
			return;
		}
		UnityEngine.Object.Instantiate(firework, fireworkPosition.position, fireworkPosition.rotation);
		if (MenuGameVars.oMenuSound)
		{
			if (Global.finalSound == 1)
			{
				GetComponent<AudioSource>().PlayOneShot(wonGame);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(hiscre);
			}
		}
		Global.finalSound = 0;
	}

	/// <summary>
	/// Reverses MakePause; timeScale always returns to 1 and SpeedText stays hidden.
	/// </summary>
	public virtual void EndPause()
	{
		MakePics(false);
		Global.oPause = false;
		Screen.lockCursor = true;
		Time.timeScale = 1;
		SpeedText.gameObject.active = false;
		Global.oPause = false;
		GetComponent<MouseLook>().enabled = whatToEnableMouseLook;
		GetComponent<SmoothLookAtOwn>().enabled = whatToEnableSmoothLookAtOwn;
		GetComponent<GotoTransform>().enabled = whatToEnableGotoTransform;
		GetComponent<Player>().enabled = true;
		// At action 220, x, y and z of the rotation are zeroed one write at a time while w keeps
		// its value. MouseLook's yaw is synced to the result, globals reset, and a new platform
		// starts with MouseLook off regardless of the saved flag.
		if (Global.action == 220)
		{
			int x = 0;
			Quaternion rotation = transform.rotation;
			float x2 = rotation.x = x;
			Quaternion quaternion = transform.rotation = rotation;
			int y = 0;
			Quaternion rotation2 = transform.rotation;
			float y2 = rotation2.y = y;
			Quaternion quaternion2 = transform.rotation = rotation2;
			int z = 0;
			Quaternion rotation3 = transform.rotation;
			float z2 = rotation3.z = z;
			Quaternion quaternion3 = transform.rotation = rotation3;
			GetComponent<MouseLook>().rotationX = transform.eulerAngles.y;
			Global.ResetVars();
			Global.stationsDurchgang = 1;
			Global.action = -1;
			GetComponent<Player>().InitNewPlattform();
			GetComponent<MouseLook>().enabled = false;
		}
		GetComponent<MouseLook>().rotationY = 0;
		enabled = false;
		GetComponent<Player>().GUIHitAnzeiger.gameObject.SetActiveRecursively(true);
		for (int i = 0; i < DisableRecursGameObj.Length; i++)
		{
			DisableRecursGameObj[i].SetActiveRecursively(true);
		}
		if (MenuGameVars.isMobile)
		{
			GetComponent<LODQuality>().ShowDetails();
		}
		GetComponent<Player>().PlayerCamera.gameObject.active = true;
		MenuCamera.gameObject.SetActiveRecursively(false);
		MenuGame.gameObject.SetActiveRecursively(false);
		// Ambient light goes back to the colour stored for the current skybox index.
		RenderSettings.ambientLight = GetComponent<Global>().ambientLight[Global.skyBoxNo];
		if (MenuGameVars.oMenuSound)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Shows or hides the standings slots and always refreshes the hiscore label. num is how many
	/// of the ten slots are used and num2 is the first one; e.g. scene 2 with iMenuPlayers 2 uses
	/// slots 2 to 7, and scene 0 uses only slot 4.
	/// </summary>
	public virtual void MakePics(bool show)
	{
		int num = 1;
		int num2 = 4;
		if (MenuGameVars.iMenuScene == 1)
		{
			num = 2;
			num2 = 4;
		}
		else if (MenuGameVars.iMenuScene == 2)
		{
			switch (MenuGameVars.iMenuPlayers)
			{
				case 0:
					num = 3;
					num2 = 3;
					break;
				case 1:
					num = 4;
					num2 = 3;
					break;
				case 2:
					num = 6;
					num2 = 2;
					break;
				case 3:
					num = 8;
					num2 = 1;
					break;
				default:
					num = 10;
					num2 = 0;
					break;
			}
		}
		LabelInfo.text = MenuGameVars.titleOfGame;
		// Hiscore table index: scene 0 uses 0 and scene 1 uses 1 plus players. Scene 2 starts at
		// 25 and later scenes at 55, each adding 5 per player count plus opponent skill; e.g.
		// scene 2, players 1, skill 3 gives 33.
		int num3 = 0;
		switch (MenuGameVars.iMenuScene)
		{
			case 0:
				num3 = 0;
				break;
			case 1:
				num3 = 1 + MenuGameVars.iMenuPlayers;
				break;
			case 2:
				num3 = 25 + MenuGameVars.iMenuPlayers * 5 + MenuGameVars.iMenuOppSkill;
				break;
			default:
				num3 = 55 + MenuGameVars.iMenuPlayers * 5 + MenuGameVars.iMenuOppSkill;
				break;
		}
		// The stored hiscore packs three values in base 1000, one per level; 12345678 splits into
		// 12, 345 and 678, and iMenuLevel (0 to 2) picks one of them.
		int[] array = new int[3];
		array[0] = Mathf.FloorToInt(MenuGameVars.hiscore[num3] / 1000000);
		array[1] = Mathf.FloorToInt(MenuGameVars.hiscore[num3] / 1000 - array[0] * 1000);
		array[2] = Mathf.FloorToInt(MenuGameVars.hiscore[num3] - Mathf.FloorToInt(MenuGameVars.hiscore[num3] / 1000) * 1000);
		if (MenuGameVars.iLanguage == 0)
		{
			LabelHiscore.text = "High Score: " + array[MenuGameVars.iMenuLevel];
		}
		else
		{
			LabelHiscore.text = "Rekord: " + array[MenuGameVars.iMenuLevel];
		}
		if (show)
		{
			string text;
			if (MenuGameVars.iLanguage == 0)
			{
				text = "\nPts: ";
			}
			else
			{
				text = "\nPkt: ";
			}
			// Slot i takes its material from the reihenfolgeOpps order; reading material gives
			// each renderer its own instance, so each slot keeps its own tint.
			for (int i = 0; i < num; i++)
			{
				PlayerMeshes[i + num2].GetComponent<Renderer>().material = PlayerMat[Global.reihenfolgeOpps[i]];
				// Slots at or past amountOfPlayer get a grey mesh and a red name with no points,
				// then skip the rest of the loop.
				if (i >= Global.amountOfPlayer)
				{
					float r = 0.5f;
					Color color = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color;
					float r2 = color.r = r;
					Color color2 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color = color;
					float g = 0.5f;
					Color color3 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color;
					float g2 = color3.g = g;
					Color color4 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color = color3;
					float b = 0.5f;
					Color color5 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color;
					float b2 = color5.b = b;
					Color color6 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color = color5;
					int r3 = 1;
					Color color7 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float r4 = color7.r = r3;
					Color color8 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color7;
					int g3 = 0;
					Color color9 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float g4 = color9.g = g3;
					Color color10 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color9;
					int b3 = 0;
					Color color11 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float b4 = color11.b = b3;
					Color color12 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color11;
					PlayerNames[i + num2].text = Global.OppsName[Global.reihenfolgeOpps[i]];
					continue;
				}
				// Names are lime for actualPlayer and yellow for the other active players, and
				// those players' meshes are set to untinted white.
				if (i == Global.actualPlayer)
				{
					float r5 = 0.75f;
					Color color13 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float r6 = color13.r = r5;
					Color color14 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color13;
					int g5 = 1;
					Color color15 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float g6 = color15.g = g5;
					Color color16 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color15;
					int b5 = 0;
					Color color17 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float b6 = color17.b = b5;
					Color color18 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color17;
				}
				else
				{
					int r7 = 1;
					Color color19 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float r8 = color19.r = r7;
					Color color20 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color19;
					int g7 = 1;
					Color color21 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float g8 = color21.g = g7;
					Color color22 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color21;
					int b7 = 0;
					Color color23 = PlayerNames[i + num2].GetComponent<Renderer>().material.color;
					float b8 = color23.b = b7;
					Color color24 = PlayerNames[i + num2].GetComponent<Renderer>().material.color = color23;
				}
				int r9 = 1;
				Color color25 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color;
				float r10 = color25.r = r9;
				Color color26 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color = color25;
				int g9 = 1;
				Color color27 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color;
				float g10 = color27.g = g9;
				Color color28 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color = color27;
				int b9 = 1;
				Color color29 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color;
				float b10 = color29.b = b9;
				Color color30 = PlayerMeshes[i + num2].GetComponent<Renderer>().material.color = color29;
				// Each player owns 26 discHitQuality entries with the total at offset 25. When
				// action is 200 or more in scene 2, slot i shows the total of the sortPlayers
				// entry read from the array's end, while the name still follows slot order.
				if (Global.action >= 200 && MenuGameVars.iMenuScene == 2)
				{
					PlayerNames[i + num2].text = Global.OppsName[Global.reihenfolgeOpps[i]] + text + Global.discHitQuality[25 + Global.sortPlayers[Global.sortPlayers.Length - i - 1] * 26];
				}
				else
				{
					PlayerNames[i + num2].text = Global.OppsName[Global.reihenfolgeOpps[i]] + text + Global.discHitQuality[25 + i * 26];
				}
			}
		}
		// All ten slots are hidden first, then the used range is set to show, so show false leaves
		// every slot hidden; both arrays need ten entries.
		for (int j = 0; j < 10; j++)
		{
			PlayerMeshes[j].gameObject.active = false;
			PlayerNames[j].gameObject.active = false;
		}
		for (int k = 0; k < num; k++)
		{
			PlayerMeshes[k + num2].gameObject.active = show;
			PlayerNames[k + num2].gameObject.active = show;
		}
	}

	public virtual void Main()
	{
	}
}
