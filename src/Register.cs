/*
 * Gates entry to the game behind an optional end date and a name-and-key check, then loads the
 * full or demo scene. Awake decides the path: with key checking off and the date accepted it loads
 * a scene at once; otherwise it reads the stored name and key from PlayerPrefs, validates them
 * with CheckRegKey, and either loads the game or opens a windowed registration form that OnGUI
 * draws every frame. Recalculate fits a fixed CalcScreenX by CalcScreenY layout to the window, and
 * Update reruns it on every resize. The static Username, RegKey and regOK fields are shared
 * between the OnGUI text fields and CheckRegKey, and results reach the next scene through
 * RegisterVars.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Register : MonoBehaviour
{
	/// <summary>
	/// Unity writes inspector values over serialized public fields after construction, so these
	/// assignments only act as defaults. f must hold the 34 layout values that Recalculate indexes,
	/// and fs the four base font sizes.
	/// </summary>
	public Register()
	{
		this.ScreenX = 640;
		this.ScreenY = 480;
		this.CalcScreenX = 640;
		this.CalcScreenY = 480;
		this.PruefsummeNamen = true;
		this.StringLaengeChecksum = 50;
		this.AppName = "AllTimeSkeet";
		this.checkKey = true;
		this.BlackListLink = string.Empty;
		this.UpdateBlackListEveryXDays = 5;
		this.timeRestriction = true;
		this.f = new float[34];
		this.fs = new float[4];
		this.SceenXTemp = -1;
		this.SceenYTemp = -1;
	}

	public void Awake()
	{
		// Forces normal time scale for this scene whatever value was set earlier.
		Time.timeScale = 1f;
		// After both keys are deleted, the later GetString calls return empty strings, so
		// CheckRegKey fails and the form appears.
		if (this.RemoveKeyAtStart)
		{
			PlayerPrefs.DeleteKey("Username");
			PlayerPrefs.DeleteKey("RegKey");
		}
		// The flag is static and outlives scene loads, so it is reset on every Awake before being
		// decided again.
		Register.timeRestrictionOK = false;
		if (this.timeRestriction)
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			int day = DateTime.Now.Day;
			// Encoding dates as year*10000 + month*100 + day makes any later calendar day a larger
			// integer. The end day itself still passes because the test is >=.
			this.ActualDate = year * 10000 + month * 100 + day;
			this.RunUntilDate = this.runUntilYear * 10000 + this.runUntilMonth * 100 + this.runUntilDay;
			if (this.RunUntilDate >= this.ActualDate)
			{
				Register.timeRestrictionOK = true;
			}
		}
		else
		{
			Register.timeRestrictionOK = true;
		}
		// When checkKey is off but the date has expired, control still falls into the else branch,
		// so the form shows its time-over screen.
		if (!this.checkKey && Register.timeRestrictionOK)
		{
			if (this.AllowContinueDemo)
			{
				this.CallGameDemo();
			}
			else
			{
				this.CallGame();
			}
		}
		else
		{
			Register.Username = PlayerPrefs.GetString("Username");
			Register.RegKey = PlayerPrefs.GetString("RegKey");
			// OnGUI draws nothing while this is true, so the form only appears through the failure
			// branch below, which clears it.
			this.oHasRegInfoStored = true;
			this.CheckRegKey();
			if (!Register.regOK || !Register.timeRestrictionOK)
			{
				Register.Username = string.Empty;
				Register.RegKey = string.Empty;
				this.oHasRegInfoStored = false;
				this.MainCam.enabled = true;
				this.needRegInfo = true;
				// If the desktop cannot fit ScreenX by ScreenY plus a margin of 10 and 30 pixels,
				// the window falls back to the design size CalcScreenX by CalcScreenY.
				if (Screen.currentResolution.width < this.ScreenX + 10 || Screen.currentResolution.height < this.ScreenY + 30)
				{
					Screen.SetResolution(this.CalcScreenX, this.CalcScreenY, false);
				}
				else
				{
					Screen.SetResolution(this.ScreenX, this.ScreenY, false);
				}
				Screen.showCursor = true;
				// Inspector font sizes are captured once as base values. Recalculate always scales
				// from these, so repeated resizes never compound.
				this.fs[0] = (float)this.textStyleCenter.fontSize;
				this.fs[1] = (float)this.textStyle.fontSize;
				this.fs[2] = (float)this.textStyleButton.fontSize;
				this.fs[3] = (float)this.editStyle.fontSize;
				// German texts are used only when the system language is German; every other
				// language gets English.
				this.oLang = (Application.systemLanguage.ToString() == "German");
				this.Recalculate();
			}
			else
			{
				this.CallGame();
			}
		}
	}

	public void Update()
	{
		// Both stored sizes start at -1, so the first Update always recalculates.
		if (this.SceenXTemp != Screen.width || this.SceenYTemp != Screen.height)
		{
			this.Recalculate();
		}
	}

	public void Recalculate()
	{
		this.SceenXTemp = Screen.width;
		this.SceenYTemp = Screen.height;
		// factorDef.x is the window aspect ratio and factorDef.y the design aspect ratio.
		this.factorDef.x = (float)Screen.width;
		this.factorDef.x = this.factorDef.x / (float)Screen.height;
		this.factorDef.y = (float)this.CalcScreenX;
		this.factorDef.y = this.factorDef.y / (float)this.CalcScreenY;
		this.fOffset = new Vector2(0f, 0f);
		// The layout is letterboxed. A window narrower than the design scales by width and centres
		// vertically; otherwise it scales by height and centres horizontally. For example, a
		// 1280x1024 window against 640x480 has aspect 1.25 < 1.333, giving factor 2, layout height
		// 960 and fOffset.y = (1024 - 960) / 2 = 32.
		if (this.factorDef.x < this.factorDef.y)
		{
			this.factor = (float)Screen.width;
			this.factor /= (float)this.CalcScreenX;
			this.fOffset.y = (float)Screen.height;
			this.fOffset.y = this.fOffset.y - (float)this.CalcScreenY * this.factor;
			this.fOffset.y = this.fOffset.y / 2f;
		}
		else
		{
			this.factor = (float)Screen.height;
			this.factor /= (float)this.CalcScreenY;
			this.fOffset.x = (float)Screen.width;
			this.fOffset.x = this.fOffset.x - (float)this.CalcScreenX * this.factor;
			this.fOffset.x = this.fOffset.x / 2f;
		}
		// Design-space values are written fresh on each call, so the in-place multiplication below
		// starts from unscaled numbers every time.
		this.f[0] = 2f;
		this.f[1] = 3f;
		this.f[2] = 636f;
		this.f[3] = 46f;
		this.f[4] = 640f;
		this.f[5] = 120f;
		this.f[6] = 190f;
		this.f[7] = 430f;
		this.f[8] = 90f;
		this.f[9] = 240f;
		this.f[10] = 200f;
		this.f[11] = 300f;
		this.f[12] = 30f;
		this.f[13] = 130f;
		this.f[14] = 100f;
		this.f[15] = 420f;
		this.f[16] = 40f;
		this.f[17] = 210f;
		this.f[18] = 20f;
		this.f[19] = 340f;
		this.f[20] = 600f;
		this.f[21] = 340f;
		this.f[22] = 60f;
		this.f[23] = 580f;
		this.f[24] = 270f;
		this.f[25] = 150f;
		this.f[26] = 86f;
		this.f[27] = 6f;
		this.f[28] = 12f;
		this.f[29] = 76f;
		this.f[30] = 243f;
		this.f[31] = 203f;
		this.f[32] = 135f;
		this.f[33] = 245f;
		for (int i = 0; i < 34; i++)
		{
			int num = i;
			float f = this.f[num];
			float f2 = this.factor;
			this.f[num] = f * f2;
		}
		// Scaled font sizes are truncated to whole pixels.
		int fontSize = (int)(this.fs[0] * this.factor);
		this.textStyleCenter.fontSize = fontSize;
		int fontSize2 = (int)(this.fs[1] * this.factor);
		this.textStyle.fontSize = fontSize2;
		int fontSize3 = (int)(this.fs[2] * this.factor);
		this.textStyleButton.fontSize = fontSize3;
		int fontSize4 = (int)(this.fs[3] * this.factor);
		this.editStyle.fontSize = fontSize4;
		if (this.AllowContinueDemo)
		{
			// With the demo button present, the form rows move up by 60 design pixels, scaled.
			// OnGUI adds this offset to the form rectangles but not to the demo button.
			this.RemoveIntY = (int)(-60 * this.factor);
		}
		else
		{
			this.RemoveIntY = 0;
		}
		// The background is stretched over the whole window, ignoring the letterbox offsets.
		// pixelInset is a struct, so each change is made on a copy and assigned back.
		if (this.Background)
		{
			int num2 = Screen.width;
			Rect pixelInset = this.Background.pixelInset;
			pixelInset.width = (float)num2;
			this.Background.pixelInset = pixelInset;
			int num3 = Screen.height;
			Rect pixelInset2 = this.Background.pixelInset;
			pixelInset2.height = (float)num3;
			this.Background.pixelInset = pixelInset2;
		}
	}

	public void OnGUI()
	{
		// Each clickable area is an empty GUI.Button followed by a Label on the same Rect, which
		// draws the caption in the chosen style.
		if (!this.oHasRegInfoStored && this.needRegInfo)
		{
			if (this.RemoveKeyAtStart)
			{
				GUI.Box(new Rect(this.fOffset.x, this.f[3] + this.fOffset.y, this.f[4], this.f[26]), "-----------------------------------------------------------------------------------------------------------------------");
				GUI.Label(new Rect(this.fOffset.x, this.f[3] + this.fOffset.y, this.f[4], this.f[26]), "VORSICHT!!\nREMOVEKEY ist aktiviert!!", this.textStyleCenter);
			}
			// Once the date has expired, three buttons replace the form; each of them ends the
			// application, and the first two open a web page first.
			if (!Register.timeRestrictionOK)
			{
				GUI.Box(new Rect(this.f[0] + this.fOffset.x, this.f[28] + this.fOffset.y, this.f[2], this.f[29]), string.Empty);
				if (!this.oLang)
				{
					GUI.Label(new Rect(this.fOffset.x, this.f[27] + this.fOffset.y, this.f[4], this.f[26]), "Time is Over\nPlease contact info@maker.example for another demo version", this.textStyleCenter);
					if (GUI.Button(new Rect(this.f[10] + this.fOffset.x, this.f[25] + this.fOffset.y, this.f[9], this.f[16]), string.Empty))
					{
						Application.OpenURL("http://www.maker.example/html/contacte.html");
						Application.Quit();
					}
					GUI.Label(new Rect(this.f[10] + this.fOffset.x, this.f[25] + this.fOffset.y, this.f[9], this.f[16]), "Contact Valleria", this.textStyleButton);
					if (GUI.Button(new Rect(this.f[10] + this.fOffset.x, this.f[17] + this.fOffset.y, this.f[9], this.f[16]), string.Empty))
					{
						Application.OpenURL("http://www.maker.example/html/soft1_e.html");
						Application.Quit();
					}
					GUI.Label(new Rect(this.f[10] + this.fOffset.x, this.f[17] + this.fOffset.y, this.f[9], this.f[16]), "Visit homepage", this.textStyleButton);
					if (GUI.Button(new Rect(this.f[10] + this.fOffset.x, this.f[24] + this.fOffset.y, this.f[9], this.f[16]), string.Empty))
					{
						Application.Quit();
					}
					GUI.Label(new Rect(this.f[10] + this.fOffset.x, this.f[24] + this.fOffset.y, this.f[9], this.f[16]), "End program", this.textStyleButton);
				}
				else
				{
					GUI.Label(new Rect(this.fOffset.x, this.f[27] + this.fOffset.y, this.f[4], this.f[26]), "Zeit ist vorrüber!\nBitte kontaktieren Sie info@maker.example für eine neue Demo", this.textStyleCenter);
					if (GUI.Button(new Rect(this.f[10] + this.fOffset.x, this.f[25] + this.fOffset.y, this.f[9], this.f[16]), string.Empty))
					{
						Application.OpenURL("http://www.maker.example/html/contactd.html");
						Application.Quit();
					}
					GUI.Label(new Rect(this.f[10] + this.fOffset.x, this.f[25] + this.fOffset.y, this.f[9], this.f[16]), "Valleria kontaktieren", this.textStyleButton);
					if (GUI.Button(new Rect(this.f[10] + this.fOffset.x, this.f[17] + this.fOffset.y, this.f[9], this.f[16]), string.Empty))
					{
						Application.OpenURL("http://www.maker.example/html/soft1_d.html");
						Application.Quit();
					}
					GUI.Label(new Rect(this.f[10] + this.fOffset.x, this.f[17] + this.fOffset.y, this.f[9], this.f[16]), "Homepage besuchen", this.textStyleButton);
					if (GUI.Button(new Rect(this.f[10] + this.fOffset.x, this.f[24] + this.fOffset.y, this.f[9], this.f[16]), string.Empty))
					{
						Application.Quit();
					}
					GUI.Label(new Rect(this.f[10] + this.fOffset.x, this.f[24] + this.fOffset.y, this.f[9], this.f[16]), "Programm beenden", this.textStyleButton);
				}
			}
			else
			{
				// TextAbdunkeln decides whether the header box is drawn under the label or after
				// it; drawn after, it covers the text.
				if (!this.TextAbdunkeln)
				{
					GUI.Box(new Rect(this.f[0] + this.fOffset.x, this.f[1] + this.fOffset.y, this.f[2], this.f[3]), string.Empty);
				}
				if (this.oLang)
				{
					GUI.Label(new Rect(this.fOffset.x, this.f[1] + this.fOffset.y, this.f[4], this.f[3]), "Geben Sie die Registrier-Daten ein:", this.textStyleCenter);
				}
				else
				{
					GUI.Label(new Rect(this.fOffset.x, this.f[1] + this.fOffset.y, this.f[4], this.f[3]), "Enter registration information:", this.textStyleCenter);
				}
				if (this.TextAbdunkeln)
				{
					GUI.Box(new Rect(this.f[0] + this.fOffset.x, this.f[1] + this.fOffset.y, this.f[2], this.f[3]), string.Empty);
				}
				GUI.Box(new Rect(this.f[5] + this.fOffset.x, this.f[6] + this.fOffset.y + (float)this.RemoveIntY, this.f[7], this.f[8]), string.Empty);
				GUI.Box(new Rect(this.f[9] + this.fOffset.x, this.f[10] + this.fOffset.y + (float)this.RemoveIntY, this.f[11], this.f[12]), string.Empty);
				// TextField returns the edited text every frame, and it is written straight into
				// the static fields that CheckRegKey reads.
				Register.Username = GUI.TextField(new Rect(this.f[33] + this.fOffset.x, this.f[31] + this.fOffset.y + (float)this.RemoveIntY, this.f[11], this.f[12]), Register.Username, this.editStyle);
				GUI.Box(new Rect(this.f[9] + this.fOffset.x, this.f[9] + this.fOffset.y + (float)this.RemoveIntY, this.f[11], this.f[12]), string.Empty);
				Register.RegKey = GUI.TextField(new Rect(this.f[33] + this.fOffset.x, this.f[30] + this.fOffset.y + (float)this.RemoveIntY, this.f[11], this.f[12]), Register.RegKey, this.editStyle);
				GUI.Box(new Rect(this.f[13] + this.fOffset.x, this.f[10] + this.fOffset.y + (float)this.RemoveIntY, this.f[14], this.f[12]), string.Empty);
				GUI.Box(new Rect(this.f[13] + this.fOffset.x, this.f[9] + this.fOffset.y + (float)this.RemoveIntY, this.f[14], this.f[12]), string.Empty);
				GUI.Label(new Rect(this.f[32] + this.fOffset.x, this.f[31] + this.fOffset.y + (float)this.RemoveIntY, this.f[14], this.f[12]), "User-Key:", this.textStyle);
				GUI.Label(new Rect(this.f[32] + this.fOffset.x, this.f[30] + this.fOffset.y + (float)this.RemoveIntY, this.f[14], this.f[12]), "Reg-Key:", this.textStyle);
				// OK is clickable only when both fields are non-empty; otherwise its label is
				// covered by a plain box. A failed check clears both fields. A passing check saves
				// them, so the next Awake validates silently.
				if (Register.Username.Length > 0 && Register.RegKey.Length > 0)
				{
					if (GUI.Button(new Rect(this.f[9] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), string.Empty))
					{
						this.CheckRegKey();
						if (Register.regOK)
						{
							PlayerPrefs.SetString("Username", Register.Username);
							PlayerPrefs.SetString("RegKey", Register.RegKey);
							this.CallGame();
						}
						else
						{
							Register.Username = string.Empty;
							Register.RegKey = string.Empty;
						}
					}
					GUI.Label(new Rect(this.f[9] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), "OK", this.textStyleButton);
				}
				else
				{
					GUI.Label(new Rect(this.f[9] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), "OK", this.textStyleButton);
					GUI.Box(new Rect(this.f[9] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), string.Empty);
				}
				if (GUI.Button(new Rect(this.f[15] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), string.Empty))
				{
					Application.Quit();
				}
				if (this.oLang)
				{
					GUI.Label(new Rect(this.f[15] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), "Abbruch", this.textStyleButton);
				}
				else
				{
					GUI.Label(new Rect(this.f[15] + this.fOffset.x, this.f[11] + this.fOffset.y + (float)this.RemoveIntY, this.f[5], this.f[16]), "Cancel", this.textStyleButton);
				}
				// The demo button sits at fixed design positions and does not move with
				// RemoveIntY.
				if (this.AllowContinueDemo)
				{
					if (this.DemoBox)
					{
						GUI.Box(new Rect(this.f[18] + this.fOffset.x, this.f[20] + this.fOffset.y, this.f[21], this.f[22]), string.Empty);
					}
					if (GUI.Button(new Rect(this.f[12] + this.fOffset.x, this.f[19] + this.fOffset.y, this.f[23], this.f[16]), string.Empty))
					{
						this.CallGameDemo();
					}
					if (this.oLang)
					{
						GUI.Label(new Rect(this.f[12] + this.fOffset.x, this.f[19] + this.fOffset.y, this.f[23], this.f[16]), "Mit der DEMO fortfahren...", this.textStyleButton);
					}
					else
					{
						GUI.Label(new Rect(this.f[12] + this.fOffset.x, this.f[19] + this.fOffset.y, this.f[23], this.f[16]), "continue with the DEMO...", this.textStyleButton);
					}
				}
			}
		}
	}

	/// <summary>
	/// With PruefsummeNamen on, the last four characters (the dash and three-digit checksum suffix
	/// that CheckRegKey expects) are cut off before the name goes on as RegName. Names shorter than
	/// four characters pass unchanged.
	/// </summary>
	public void CallGame()
	{
		RegisterVars.Checked = true;
		if (this.PruefsummeNamen && Register.Username.Length >= 4)
		{
			RegisterVars.RegName = Register.Username.Substring(0, Register.Username.Length - 4);
		}
		else
		{
			RegisterVars.RegName = Register.Username;
		}
		RegisterVars.ContinueDemo = false;
		RegisterVars.ResetScreenX = -1;
		RegisterVars.ResetScreenY = -1;
		Application.LoadLevel(this.LoadScene);
	}

	/// <summary>
	/// The demo gets no name. Reset sizes are passed only when ResetScreenQuit is set; otherwise -1
	/// is passed, as in CallGame.
	/// </summary>
	public void CallGameDemo()
	{
		RegisterVars.Checked = true;
		RegisterVars.RegName = string.Empty;
		RegisterVars.ContinueDemo = true;
		if (this.ResetScreenQuit)
		{
			RegisterVars.ResetScreenX = this.ScreenX;
			RegisterVars.ResetScreenY = this.ScreenY;
		}
		else
		{
			RegisterVars.ResetScreenX = -1;
			RegisterVars.ResetScreenY = -1;
		}
		RegisterVars.DemoSplashScreen = this.DemoSplashScreen;
		Application.LoadLevel(this.LoadSceneDemo);
	}

	/// <summary>
	/// The expected key is built as three sums joined by dashes, "vowel-weighted-char", from the
	/// name and AppName, and compared with RegKey. With PruefsummeNamen on, the name's checksum
	/// suffix must also match. The blacklists can then revoke a pass, and regOKBAK mirrors the
	/// final result.
	/// </summary>
	public void CheckRegKey()
	{
		int nameChecksum = 0;
		int nameSum = 0;
		int weightedSum = 0;
		int vowelSum = 0;
		int charSum = 0;
		int charCode;
		string text = Register.Username;
		string text2 = string.Empty;
		string text3;
		string key = Register.RegKey.Replace(" ", string.Empty);
		// Both flags are cleared before any early return, so empty or malformed input always
		// leaves regOK false.
		Register.regOK = false;
		Register.regOKBAK = false;
		if (text.Length == 0 || key.Length == 0)
		{
			return;
		}
		if (this.PruefsummeNamen)
		{
			nameChecksum = -1;
			// The name must end with a dash and three characters. Those three parse as the
			// expected name checksum and are removed. Without the suffix, nameChecksum stays -1,
			// and both fields are cleared before returning.
			if (text.Length > 4 && text.Substring(text.Length - 4, 1) == "-")
			{
				nameChecksum = UnityBuiltins.parseInt(text.Substring(text.Length - 3, 3));
				text = text.Substring(0, text.Length - 4);
			}
			if (nameChecksum == -1)
			{
				Register.Username = string.Empty;
				Register.RegKey = string.Empty;
				return;
			}
			// Character codes of the upper-cased, space-free name are weighted 3, 7 or 5 by
			// position. Every position past 36 takes the default weight 5.
			text2 = text.ToUpper();
			text2 = text2.Replace(" ", string.Empty);
			for (int i = 0; i < text2.Length; i++)
			{
				charCode = (int)text2[i];
				switch (i)
				{
				case 0:
				case 2:
				case 5:
				case 8:
				case 12:
				case 14:
				case 18:
				case 22:
				case 27:
				case 29:
				case 33:
				case 36:
					nameSum += charCode * 3;
					break;
				case 1:
				case 3:
				case 6:
				case 11:
				case 15:
				case 17:
				case 20:
				case 25:
				case 28:
				case 31:
				case 34:
				case 35:
					nameSum += charCode * 7;
					break;
				default:
					nameSum += charCode * 5;
					break;
				}
			}
			// Folds the sum into the range 100 to 998. For example, 2500 becomes 1502 and then
			// 504, and 60 becomes 160.
			while (nameSum > 998)
			{
				nameSum -= 998;
			}
			while (nameSum < 100)
			{
				nameSum += 100;
			}
		}
		// When PruefsummeNamen is off, text2 stays empty and the seed is only AppName upper-cased.
		// The seed doubles until it exceeds StringLaengeChecksum and is then cut: a 12-character
		// seed with limit 50 grows 24, 48, 96 and is cut to 50.
		string str = text2 + this.AppName.ToUpper();
		for (; str.Length <= this.StringLaengeChecksum; str += str)
		{
		}
		str = str.Substring(0, this.StringLaengeChecksum);
		// Position weights are 23, 17, 7 or 5. Positions from 50 on all use the default 5.
		for (int j = 0; j < str.Length; j++)
		{
			charCode = (int)str[j];
			switch (j)
			{
			case 0:
			case 6:
			case 7:
			case 9:
			case 12:
			case 20:
			case 23:
			case 27:
			case 31:
			case 34:
			case 42:
			case 47:
				weightedSum += charCode * 23;
				break;
			case 1:
			case 4:
			case 10:
			case 13:
			case 16:
			case 21:
			case 26:
			case 32:
			case 37:
			case 41:
			case 45:
			case 49:
				weightedSum += charCode * 17;
				break;
			case 2:
			case 5:
			case 8:
			case 11:
			case 14:
			case 18:
			case 24:
			case 30:
			case 36:
			case 39:
			case 44:
			case 48:
				weightedSum += charCode * 7;
				break;
			default:
				weightedSum += charCode * 5;
				break;
			}
		}
		// Only A, E, I, O, U and the dash add to this sum, each with its own constant plus its
		// position (A adds twice its position). Other characters contribute nothing.
		for (int j = 0; j < str.Length; j++)
		{
			text3 = str.Substring(j, 1);
			if (text3 == "A")
			{
				vowelSum += j * 2;
			}
			else if (text3 == "E")
			{
				vowelSum += 843 + j;
			}
			else if (text3 == "I")
			{
				vowelSum += 4958 + j;
			}
			else if (text3 == "O")
			{
				vowelSum += 57 + j;
			}
			else if (text3 == "U")
			{
				vowelSum += 765 + j;
			}
			else if (text3 == "-")
			{
				vowelSum += 897 + j;
			}
		}
		// Each code is banded: below 70 it is tripled, 70 to 79 is doubled plus 17, and the rest
		// get 23 added. For example, 'A' (65) gives 195, 'H' (72) gives 161 and 'Z' (90) gives
		// 113.
		for (int j = 0; j < str.Length; j++)
		{
			charCode = (int)str[j];
			if (charCode < 70)
			{
				charCode *= 3;
			}
			else if (charCode < 80)
			{
				charCode = charCode * 2 + 17;
			}
			else
			{
				charCode += 23;
			}
			charSum += charCode;
		}
		Register.regOK = false;
		// The built key must equal the entered RegKey string exactly.
		text3 = vowelSum + "-" + weightedSum + "-" + charSum;
		if (this.PruefsummeNamen)
		{
			if (nameChecksum == nameSum && text3 == Register.RegKey)
			{
				Register.regOK = true;
			}
		}
		else if (text3 == Register.RegKey)
		{
			Register.regOK = true;
		}
		// Blacklists are consulted only after the key matches, and they are checked against the
		// name with its suffix removed.
		if (Register.regOK && this.BlackListLink.Length > 0)
		{
			Register.regOK = this.CheckBlackList(text);
		}
		if (Register.regOK && this.BlackListDefault != null)
		{
			Register.regOK = this.CheckBlackListDefault(text);
		}
		Register.regOKBAK = Register.regOK;
	}

	/// <summary>
	/// Splits the asset on newlines, then trims and upper-cases every line and the name, returning
	/// false when any line matches. Trimming also drops a trailing carriage return, so CRLF files
	/// still match.
	/// </summary>
	public bool CheckBlackListDefault(string s)
	{
		bool result = true;
		string[] array = this.BlackListDefault.text.Split(new char[]
		{
			"\n"[0]
		});
		s = s.Trim();
		s = s.ToUpper();
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			text = text.Trim();
			text = text.ToUpper();
			if (text == s)
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// flag starts as "download the list". UpdateBlackListEveryXDays of -1 never downloads. Zero,
	/// or no stored UpdateBL value, downloads on every check. Otherwise the list is downloaded only
	/// when today's encoded date integer minus the stored one exceeds the setting. Without a
	/// download the name passes.
	/// </summary>
	public bool CheckBlackList(string s)
	{
		string text = null;
		string text2 = null;
		int num = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
		int num3;
		bool flag = true;
		if (PlayerPrefs.HasKey("UpdateBL"))
		{
			num3 = PlayerPrefs.GetInt("UpdateBL");
		}
		else
		{
			num3 = -1;
		}
		if (this.UpdateBlackListEveryXDays == -1)
		{
			flag = false;
		}
		else if (num3 > -1 && this.UpdateBlackListEveryXDays > 0)
		{
			num3 = num - num3;
			if (num3 <= this.UpdateBlackListEveryXDays)
			{
				flag = false;
			}
		}
		if (this.BlackListLink.Length > 0 && flag != false)
		{
			string url = this.BlackListLink;
			WWW www = new WWW(url);
			flag = true;
			s = s.Trim();
			s = s.ToUpper();
			// Polls isDone in a loop until the request finishes. A request error or an empty body
			// lets the name pass.
			for (;;)
			{
				bool isDone = www.isDone;
				if (isDone)
				{
					break;
				}
			}
			if (string.IsNullOrEmpty(www.error))
			{
				text = www.text;
				if (www.text.Length > 0)
				{
					string[] array = text.Split(new char[]
					{
						"\n"[0]
					});
					for (int j = 0; j < array.Length; j++)
					{
						text2 = array[j];
						text2 = text2.Trim();
						text2 = text2.ToUpper();
						if (text2 == s)
						{
							flag = false;
						}
					}
				}
			}
		}
		else
		{
			flag = true;
		}
		// A match removes UpdateBL, so the next check downloads again; a pass stores today's
		// encoded date as the last passing check.
		if (!flag && PlayerPrefs.HasKey("UpdateBL"))
		{
			PlayerPrefs.DeleteKey("UpdateBL");
		}
		if (flag)
		{
			PlayerPrefs.SetInt("UpdateBL", num);
		}
		return flag;
	}

	/// <summary>
	/// When a splash scene name is set, quitting is cancelled and that scene is loaded instead.
	/// </summary>
	public void OnApplicationQuit()
	{
		if (this.DemoSplashScreen.Length > 0)
		{
			Application.CancelQuit();
			if (this.DemoSplashScreen.Length > 0)
			{
				Application.LoadLevel(this.DemoSplashScreen);
			}
		}
	}

	/// <summary>
	/// Requested window size, also handed on as the reset size for the demo.
	/// </summary>
	public int ScreenX;

	public int ScreenY;

	/// <summary>
	/// Design resolution of the layout, and the fallback window size.
	/// </summary>
	public int CalcScreenX;

	public int CalcScreenY;

	public bool ResetScreenQuit;

	public GUIStyle textStyle;

	public GUIStyle textStyleCenter;

	public GUIStyle editStyle;

	public GUIStyle textStyleButton;

	/// <summary>
	/// When true, names must carry a "-NNN" checksum suffix.
	/// </summary>
	public bool PruefsummeNamen;

	/// <summary>
	/// Length the seed string is cut to before the three sums are taken.
	/// </summary>
	public int StringLaengeChecksum;

	public string AppName;

	public bool checkKey;

	public string BlackListLink;

	public TextAsset BlackListDefault;

	/// <summary>
	/// -1 disables downloading; 0 downloads on every check.
	/// </summary>
	public int UpdateBlackListEveryXDays;

	public int runUntilYear;

	public int runUntilMonth;

	public int runUntilDay;

	public bool timeRestriction;

	public Camera MainCam;

	public bool RemoveKeyAtStart;

	public bool AllowContinueDemo;

	public string LoadScene;

	public string LoadSceneDemo;

	public bool TextAbdunkeln;

	public bool DemoBox;

	public GUITexture Background;

	public string DemoSplashScreen;

	/// <summary>
	/// Static values survive scene loads but are not saved.
	/// </summary>
	[NonSerialized]
	public static bool timeRestrictionOK;

	[NonSerialized]
	public static bool regOK;

	[NonSerialized]
	public static bool regOKBAK;

	[NonSerialized]
	public static string Username = string.Empty;

	[NonSerialized]
	public static string RegKey = string.Empty;

	private float factor;

	/// <summary>
	/// Layout values scaled by factor; they are read only by OnGUI.
	/// </summary>
	private float[] f;

	private float[] fs;

	private Vector2 factorDef;

	private Vector2 fOffset;

	private int SceenXTemp = -1;

	private int SceenYTemp = -1;

	/// <summary>
	/// Scaled upward shift of the form rows, zero without the demo button.
	/// </summary>
	private int RemoveIntY;

	/// <summary>
	/// While true, OnGUI draws nothing.
	/// </summary>
	private bool oHasRegInfoStored;

	private int ActualDate;

	private int RunUntilDate;

	private bool needRegInfo;

	private bool oLang;
}
