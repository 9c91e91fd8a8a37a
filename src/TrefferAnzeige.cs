/*
 * Updates a 25-icon hit strip and a score label for one player, reading per-player results from
 * Global.discHitQuality in blocks of 26 whose last entry is the point total.
 */
using System;
using UnityEngine;

[Serializable]
public class TrefferAnzeige : MonoBehaviour
{
	public GUITexture[] GUIHitAnzeiger;

	public Texture[] GUIHitTexture;

	public GUIText GUITextScore;

	public virtual void Hide()
	{
	}

	public virtual void ResetAll()
	{
		for (int i = 0; i < 25; i++)
		{
			GUIHitAnzeiger[i].texture = GUIHitTexture[0];
		}
		if (MenuGameVars.iLanguage == 0)
		{
			GUITextScore.text = "Pts: 0";
		}
		else
		{
			GUITextScore.text = "Pkt: 0";
		}
	}

	public virtual void Draw(int doveNo, int texNo, int pts)
	{
		// A negative doveNo or pts leaves that part unchanged.
		if (doveNo > -1)
		{
			GUIHitAnzeiger[doveNo].texture = GUIHitTexture[texNo];
		}
		if (pts > -1)
		{
			if (MenuGameVars.iLanguage == 0)
			{
				GUITextScore.text = "Pts: " + pts;
			}
			else
			{
				GUITextScore.text = "Pkt: " + pts;
			}
		}
	}

	public virtual void DrawPreview(int doveFirst, int doveLast, int texNo)
	{
		// Both ends are inclusive.
		for (int i = doveFirst; i <= doveLast; i++)
		{
			GUIHitAnzeiger[i].texture = GUIHitTexture[texNo];
		}
	}

	public virtual void RedrawAll(int plyr, int untilDove)
	{
		for (int i = 0; i < 25; i++)
		{
			// Icons after untilDove are blank. Up to it, quality 0 shows texture 1, quality 2
			// shows texture 3 and any other value shows texture 2; e.g. plyr 1 reads entries 26 to
			// 50 and its score from 51.
			if (i > untilDove)
			{
				GUIHitAnzeiger[i].texture = GUIHitTexture[0];
			}
			else if (Global.discHitQuality[i + plyr * 26] == 0)
			{
				GUIHitAnzeiger[i].texture = GUIHitTexture[1];
			}
			else if (Global.discHitQuality[i + plyr * 26] == 2)
			{
				GUIHitAnzeiger[i].texture = GUIHitTexture[3];
			}
			else
			{
				GUIHitAnzeiger[i].texture = GUIHitTexture[2];
			}
		}
		if (MenuGameVars.iLanguage == 0)
		{
			GUITextScore.text = "Pts: " + Global.discHitQuality[25 + plyr * 26];
		}
		else
		{
			GUITextScore.text = "Pkt: " + Global.discHitQuality[25 + plyr * 26];
		}
	}

	public virtual void Main()
	{
	}
}
