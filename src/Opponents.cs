/*
 * Chooses the line-up of a round and drives the avatar, name and ranking display. Start calls
 * ShufflePlayer, which writes the player count and the ordered ids into Global.reihenfolgeOpps.
 * ChangePlayer ranks everyone by a score entry, builds the ranking text and may set Global.action
 * to 200. Otherwise it advances Global.actualPlayer and redraws the avatar, while DrawAvatar only
 * redraws.
 */
using UnityEngine;

[System.Serializable]
public class Opponents : MonoBehaviour 
{
	public Opponents()
	{
	}


	public Texture[] OppsTexture;
	public GUITexture GUIOpp;
	public GUIText GUIName;
	public GUIText GUIPoints;
	public GUIText GUIAll;
	public TextMesh SpeedText;

	public virtual void Awake()
	{
		// Tints the three text materials yellow at 75% opacity. Color is a struct, so each copy is
		// written back.
		Color c = GUIName.material.color;
		c.r = 1;
		c.g = 1;
		c.b = 0;
		c.a = 0.75f;
		GUIName.material.color = c;

		c = GUIPoints.material.color;
		c.r = 1;
		c.g = 1;
		c.b = 0;
		c.a = 0.75f;
		GUIPoints.material.color = c;

		c = GUIAll.material.color;
		c.r = 1;
		c.g = 1;
		c.b = 0;
		c.a = 0.75f;
		GUIAll.material.color = c;
	}


	public virtual void Start()
	{
		ShufflePlayer();
	}


	public virtual void ShufflePlayer()
	{
		int first = 0, last = 0;
		// Scene 0 gets one player with id 0, and scene 1 gets two entries, 0 and iMenuPlayers+1.
		// Scene 2 or above gets 3, 4, 6, 8 or 10 players depending on iMenuPlayers.
		if(MenuGameVars.iMenuScene <= 0)
		{
			Global.amountOfPlayer = 1;
			Global.reihenfolgeOpps[0] = 0;
		}
		if(MenuGameVars.iMenuScene == 1)
		{
			Global.amountOfPlayer = 2;
			if(Random.Range(0,2) == 0)
			{
				Global.reihenfolgeOpps[0] = 0;
				Global.reihenfolgeOpps[1] = MenuGameVars.iMenuPlayers+1;
			}
			else
			{
				Global.reihenfolgeOpps[0] = MenuGameVars.iMenuPlayers+1;
				Global.reihenfolgeOpps[1] = 0;
			}
			Global.reihenfolgeOpps[1] = 0;
			Global.reihenfolgeOpps[0] = MenuGameVars.iMenuPlayers+1;
		}
		if(MenuGameVars.iMenuScene == 2)
		{
			if(MenuGameVars.iMenuPlayers == 0)
				Global.amountOfPlayer = 3;
			if(MenuGameVars.iMenuPlayers == 1)
				Global.amountOfPlayer = 4;
			if(MenuGameVars.iMenuPlayers == 2)
				Global.amountOfPlayer = 6;
			if(MenuGameVars.iMenuPlayers == 3)
				Global.amountOfPlayer = 8;
			if(MenuGameVars.iMenuPlayers >= 4)
				Global.amountOfPlayer = 10;
		}
		// Skill level and player count pick an inclusive id range first..last, and harder skills
		// move it up. For example, skill 2 with 8 players gives ids 7 to 18. If iMenuOppSkill is
		// outside 0-4, both values stay 0.
		if(MenuGameVars.iMenuOppSkill == 0)
			if(Global.amountOfPlayer <= 6)
			{
				first = 1;
				last = 8;
			}
			else if(Global.amountOfPlayer <= 10)
			{
				first = 1;
				last = 12;
			}
			else
			{
				first = 1;
				last = 18;
			}
		if(MenuGameVars.iMenuOppSkill == 1)
			if(Global.amountOfPlayer <= 6)
			{
				first = 5;
				last = 12;
			}
			else if(Global.amountOfPlayer <= 10)
			{
				first = 5;
				last = 16;
			}
			else
			{
				first = 2;
				last = 19;
			}
		if(MenuGameVars.iMenuOppSkill == 2)
			if(Global.amountOfPlayer <= 6)
			{
				first = 9;
				last = 16;
			}
			else if(Global.amountOfPlayer <= 10)
			{
				first = 7;
				last = 18;
			}
			else
			{
				first = 4;
				last = 21;
			}
		if(MenuGameVars.iMenuOppSkill == 3)
			if(Global.amountOfPlayer <= 6)
			{
				first = 13;
				last = 20;
			}
			else if(Global.amountOfPlayer <= 10)
			{
				first = 9;
				last = 20;
			}
			else
			{
				first = 5;
				last = 22;
			}
		if(MenuGameVars.iMenuOppSkill == 4)
			if(Global.amountOfPlayer <= 6)
			{
				first = 17;
				last = 24;
			}
			else if(Global.amountOfPlayer <= 10)
			{
				first = 13;
				last = 24;
			}
			else
			{
				first = 7;
				last = 24;
			}
		if(MenuGameVars.iMenuScene >= 2)
		{
			int i = 0;
			int Shuffle, help;

			// Each candidate id is stored as one char, so the string acts as a shrinking pool.
			// Drawing a position and cutting it out yields ids without repetition, provided the
			// pool holds at least amountOfPlayer ids.
			string ArrayNo = string.Empty;
			char haha;
			for(i=first; i < last+1; i++)
			{
				haha = (char)i;
				ArrayNo += haha;
			}

			for(i = 0; i < Global.amountOfPlayer; i++)
			{
				Shuffle = Random.Range(0, ArrayNo.Length);
				help = ArrayNo[Shuffle];
				Global.reihenfolgeOpps[i] = help;
				ArrayNo = ArrayNo.Substring(0, Shuffle) + ArrayNo.Substring(Shuffle+1, ArrayNo.Length-(Shuffle+1));
			}
			// One random slot is then overwritten with id 0, so id 0 takes a random turn position.
			i = Random.Range(0, Global.amountOfPlayer);
			Global.reihenfolgeOpps[i] = 0;
		}
	}

	
	public virtual void ChangePlayer(bool sortHiscore, bool noChange)
	{
		if(sortHiscore)
			if(Global.amountOfPlayer != 1)
			{
				int i;
				string Buffer;
				
				Global.sortPlayers = new int[Global.amountOfPlayer];
				// The key is score*1000 plus a tag: 50+i for id 0 without stechen, otherwise 20-i.
				// For example, index 2 scoring 7 gives 7018, while id 0 at index 1 scoring 7 gives
				// 7051. On equal scores, id 0 therefore sorts higher, and lower indices sort
				// higher.
				for(i = 0; i < Global.amountOfPlayer; i++)
					if(Global.reihenfolgeOpps[i] == 0 && !Global.allowStechen)
						Global.sortPlayers[i] = Global.discHitQuality[25+i*26] * 1000 + 50 + i;
					else
						Global.sortPlayers[i] = Global.discHitQuality[25+i*26] * 1000 + 20 - i;
				System.Array.Sort(Global.sortPlayers);
				for(i = 0; i < Global.amountOfPlayer; i++)
				{
					// Removes the score and decodes the tag back to an index: 18 becomes 20-18 =
					// 2, and 51 becomes 1. The array then holds indices in ascending score order.
					Global.sortPlayers[i] = Global.sortPlayers[i] - (Global.sortPlayers[i]/1000)*1000;
					if(Global.sortPlayers[i] >= 50)
						Global.sortPlayers[i] = (Global.sortPlayers[i] - 50);
					else
						Global.sortPlayers[i] = 20 - Global.sortPlayers[i];
				}

				Buffer = string.Empty;
				// Each line is prepended, so the highest score comes first.
				for(i = 0; i < Global.amountOfPlayer; i++)
					Buffer = Global.OppsName[Global.reihenfolgeOpps[Global.sortPlayers[i]]] + ": " + Global.discHitQuality[25+Global.sortPlayers[i]*26] + "\n" + Buffer;
				// Only on platform 8, or in demo from platform 4, and only after the last player's
				// turn, is action set to 200. That value also skips the avatar change below.
				if(Global.actualPlattform == 8 || (MenuGameVars.oDemo && Global.actualPlattform >= 4))
					if(Global.actualPlayer == Global.amountOfPlayer - 1 && Global.action < 200)
					{
						Global.action = 200;
						
						if(Global.allowStechen)
						{
							for(i = 0; i < Global.amountOfPlayer; i++)
								Global.stechenOpps[i] = -1;
							// Collects every index whose score equals the best one. A second entry
							// means a tie, and the tied names are appended to the text.
							for(i = 0; i < Global.amountOfPlayer; i++)
								if(Global.discHitQuality[25+Global.sortPlayers[Global.amountOfPlayer-1-i]*26] == Global.discHitQuality[25+Global.sortPlayers[Global.amountOfPlayer-1]*26])
									Global.stechenOpps[i] = Global.sortPlayers[Global.amountOfPlayer-1-i];
							if(Global.stechenOpps[1] != -1)
							{
								for(i = 0; i < Global.amountOfPlayer; i++)
								{
									if(Global.stechenOpps[i] != -1)
										Buffer = Buffer + " " + Global.OppsName[Global.reihenfolgeOpps[Global.stechenOpps[i]]];
								}
								Buffer = Buffer + "\n\n";
							}
						}
					}
				GUIAll.text = Buffer;
			}
			else
			{
				GUIAll.text = string.Empty;
				if(Global.actualPlattform == 8 || (MenuGameVars.oDemo && Global.actualPlattform >= 4))
					if(!noChange)
						Global.action = 200;
			}

		//Ändere Avatar & Name
		if(Global.action < 200)
		{
			// noChange keeps the current player. Otherwise the index moves on and wraps to 0 after
			// the last player.
			if(!noChange)
				Global.actualPlayer += 1;
			if(Global.actualPlayer >= Global.amountOfPlayer)
				Global.actualPlayer = 0;
			
			GUIOpp.texture = OppsTexture[Global.reihenfolgeOpps[Global.actualPlayer]];
			if(Global.reihenfolgeOpps[Global.actualPlayer] > 0)
				GUIName.text = Global.OppsName[Global.reihenfolgeOpps[Global.actualPlayer]] + " (" + Global.OppsSkill[Global.reihenfolgeOpps[Global.actualPlayer]] + "%)";
			else
			{
				// Id 0 is shown without a skill percentage, and it also resets time scale to 1 and
				// hides the speed text.
				GUIName.text = Global.OppsName[Global.reihenfolgeOpps[Global.actualPlayer]];
				Time.timeScale = 1;
				SpeedText.gameObject.active = false;
			}
		}
	}

	
	public virtual void DrawAvatar()
	{
		// Same display as in ChangePlayer, but without moving on or changing time scale.
		GUIOpp.texture = OppsTexture[Global.reihenfolgeOpps[Global.actualPlayer]];
		if(Global.reihenfolgeOpps[Global.actualPlayer] > 0)
			GUIName.text = Global.OppsName[Global.reihenfolgeOpps[Global.actualPlayer]] + " (" + Global.OppsSkill[Global.reihenfolgeOpps[Global.actualPlayer]] + "%)";
		else
			GUIName.text = Global.OppsName[Global.reihenfolgeOpps[Global.actualPlayer]];
	}


	public virtual void Main() {}
}
