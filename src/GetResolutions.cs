/*
 * Loads shared menu settings and hiscores once, then builds the static resolution table that the
 * menu cycles through and applies a chosen entry. On desktop, Awake stores fullscreen modes first
 * with negative heights, then computed window sizes with positive heights, and sets
 * Global_Menu.iResosAmount to the total. CheckResolution, a coroutine, maps a width and height
 * pair back to its table index, calls Screen.SetResolution, waits a frame, then sets the menu
 * camera aspect and calls JoyPad.GUIResize. Global_Menu and ButtonControl read and change the
 * index through the same static fields.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GetResolutions : MonoBehaviour
{
	
	// sollte der bei mehreren Scenen genutzt werden, so statisch machen
	[NonSerialized]
	public static bool firstStart;
	
	public Camera MenuCamera;
	public int GameAspectX=16;
	public int GameAspectY=10;
	public bool allowFullscreen=true;		// grund: auf Problemfällen gestossen bei Quality
	/// <summary>
	/// The number of window sizes to generate. Awake lowers it by the number that do not fit the
	/// native screen.
	/// </summary>
	public int amountWindows=3;				// es werden erstelleln 1-12
	public	bool FsFreeAspect=true;			// alle FS-Auflösungen, die minX erfüllen
	public	bool FsAspect16x10;			// ... und Aspect16:10 erfüllen
	public	bool FsAspect16x9;
	public	bool FsAspect5x4;
	public	bool FsAspect4x3;
	public	bool FsAspect3x2;
	public	bool FsNative=true;			// Höchstauflösung
	public	bool FsNativeAspect=true;	// ... und passend nach Bildschirmverhältnis
	public	bool FsCorrectAspect=true;	// ... und volles Bild
	/// <summary>
	/// When set, CheckResolution halves the camera's viewport rect.
	/// </summary>
	public	bool FsTrauerbalken;		// halbe Auflösung und voller Bildschirm -> mindestens doppelte Performance
	public int minX=800;
	/// <summary>
	/// -1 means no upper bound; otherwise a fullscreen width must be strictly below maxX.
	/// </summary>
	public	int maxX=-1;
	/// <summary>
	/// Window size used when no computed window fits.
	/// </summary>
	public int minXIfNoWinRes=640;
	public int minYIfNoWinRes=480;

	public void Awake ()
	{
		MenuGameVars.isMobile=false;
		MenuGameVars.isWeb=false;
		
		if (!MenuGameVars.yetLoadedMenuGameVars)
		{
			MenuGameVars.yetLoadedMenuGameVars=true;
			
			MenuGameVars.oQuitQuick=true;
			MenuGameVars.RegisterCheckCalled=RegisterVars.Checked;
			if (RegisterVars.Checked) 
			{
				MenuGameVars.RegName=RegisterVars.RegName;
				MenuGameVars.oDemo=RegisterVars.ContinueDemo;
				MenuGameVars.ResetScreenX=RegisterVars.ResetScreenX;
				MenuGameVars.ResetScreenY=RegisterVars.ResetScreenY;
				MenuGameVars.DemoSplashScreen=RegisterVars.DemoSplashScreen;
				if (MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length>0) MenuGameVars.oQuitQuick=false;
			}
			
			MenuGameVars.oUpdateAvailable=false;
			if (!MenuGameVars.isMobile && !MenuGameVars.isWeb) ((wwweb) GetComponent(typeof(wwweb))).CheckUpdate();
			MenuGameVars.hiscore=new int[65];
			int a;
			// 65 hiscore slots read from keys "Hiscore0" to "Hiscore64"; missing keys give 0.
			for (a=0;a<65;a++) if (PlayerPrefs.HasKey("Hiscore"+a)) MenuGameVars.hiscore[a]=PlayerPrefs.GetInt("Hiscore"+a);
			else MenuGameVars.hiscore[a]=0;
		}

		if (MenuGameVars.isMobile)
		{
			Global_Menu.iResosAmount=0;
			// The mobile path takes the aspect from the current screen, builds no table and
			// removes this component.
			MenuGameVars.nativeAspect=Screen.width;
			MenuGameVars.nativeAspect/=(float) Screen.height;
			MenuGameVars.nativeScreenX=Screen.width;
			MenuGameVars.nativeScreenY=Screen.height;
			MenuCamera.aspect=MenuGameVars.nativeAspect;
			
			MenuGameVars.MenuCameraAspect=MenuCamera.aspect;
			Destroy (this);
		}
		else
		{
			// The static flag lets only the first run build the table; later instances leave it
			// unchanged.
			if (firstStart) return;
			firstStart=true;
			
			MenuGameVars.oTrauerbalken=FsTrauerbalken;
			Resolution[] resolutions=Screen.resolutions;
			// The last entry of Screen.resolutions is treated as the native mode.
			MenuGameVars.nativeAspect=resolutions[resolutions.Length-1].width;
			MenuGameVars.nativeAspect/=(float) resolutions[resolutions.Length-1].height;
			MenuGameVars.nativeScreenX=resolutions[resolutions.Length-1].width;
			MenuGameVars.nativeScreenY=resolutions[resolutions.Length-1].height;

			int[] AllowedAspectResoWidthsWin=null, AllowedAspectResoHeightsWin=null;
			
			float t=0;	// Seitenverhältnis des Spiels
			int x=0,y=0;

			int o=0;
			float AllowedAspectResoHeightFact=0.95f;		// Window ist nie Native
			float AllowedAspectResoHeightFact2=1;			// falls jedoch nur ein Window gewählt wird
			if (amountWindows<2) AllowedAspectResoHeightFact=AllowedAspectResoHeightFact2;
			else		// nimmt den Abstand zwischen Native und minX und teilt ihn durch die Anz-1 Fenster
			{
				// Step between window widths. Native width 1920, minX 800 and 3 windows give
				// (1824-800)/2 = 512, so widths 800, 1312 and 1824 before aspect rounding.
				AllowedAspectResoHeightFact=(AllowedAspectResoHeightFact * resolutions[resolutions.Length-1].width - minX)/ (amountWindows-1);
			}
			
			t=GameAspectX;		// bei Window-Modus erhalte ich x aus y
			t/=GameAspectY;
			int[] AllowedAspectResoWidthsFS=null, AllowedAspectResoHeightsFS=null;
			int xf=0;

			float Native=0;
			float ResAspect=0;

			Native=resolutions[resolutions.Length-1].width;
			Native/=(float) resolutions[resolutions.Length-1].height;
			
			AllowedAspectResoWidthsWin=new int[amountWindows];		// je nach Anzahl der Fenster 1-12
			AllowedAspectResoHeightsWin=new int[amountWindows];
			
			// A step of zero or less fills nothing, and every window stays at width 0 and is
			// dropped below.
			if (AllowedAspectResoHeightFact>0)
			{
				for (o=0;o<amountWindows;o++)
				{
					AllowedAspectResoWidthsWin[o]=(int) (minX + (float)o*AllowedAspectResoHeightFact);
					AllowedAspectResoHeightsWin[o]=AllowedAspectResoWidthsWin[o];
					// Height is width/t+1 truncated, and width is height*t truncated. At 16:10,
					// 800 gives height 501 and width 801; a window larger than native gets width
					// 0.
					AllowedAspectResoHeightsWin[o]=(int)(AllowedAspectResoHeightsWin[o]/t + 1);			// gibt es notfalls verzerrt
					AllowedAspectResoWidthsWin[o]=AllowedAspectResoHeightsWin[o];
					AllowedAspectResoWidthsWin[o]=(int)(AllowedAspectResoHeightsWin[o] * t);
					
					if (AllowedAspectResoHeightsWin[o]>resolutions[resolutions.Length-1].height || AllowedAspectResoWidthsWin[o]>resolutions[resolutions.Length-1].width) 
					{
						AllowedAspectResoWidthsWin[o]=0;
					}
				}
			}
			
			xf=resolutions.Length;
			AllowedAspectResoWidthsFS=new int[xf];		// je nach Anzahl der FS-Auflösungen dann definiert
			AllowedAspectResoHeightsFS=new int[xf];
			
			for (x=0;x<xf;x++)
			{
				AllowedAspectResoWidthsFS[x]=0;
			}
			
			y=0;	// tempX
			Global_Menu.iResosAmount=0;

			foreach(Resolution res in resolutions)
			{
				// y counts from 1, so y==xf marks the last, native mode.
				y++;
				if (allowFullscreen)
				{
					ResAspect=res.width;
					ResAspect/=res.height;
					
					// The aspect tests use integer division; 1680*10/16 = 1050 matches 1680x1050
					// as 16:10.
					if (FsFreeAspect || (FsNative && y==xf) || (FsNativeAspect && Mathf.Abs(ResAspect-MenuGameVars.nativeAspect)<0.00001f) ||  
						(FsAspect16x10 && (res.width*10/16)==res.height) || (FsAspect16x9 && (res.width*9/16)==res.height) || 
						(FsAspect5x4 && (res.width*4/5)==res.height) || (FsAspect4x3 && (res.width*3/4)==res.height) || 
						(FsAspect3x2 && (res.width*2/3)==res.height) )
					{
						if (res.width>=minX) 
						{
							// With maxX set, only widths below it are kept, as CheckResolution
							// accepts them.
							if ((maxX==-1) || (maxX!=-1 && res.width<maxX))
							{
								// With FsCorrectAspect, a mode's aspect must match native within
								// one pixel of width. At a native aspect of 1.6, 1280x800 passes
								// (800*1.6 = 1280) and 1280x1024 fails.
								if (!FsCorrectAspect || (FsCorrectAspect && Mathf.Abs(res.height*Native-res.width)<1))		// OHNE Trauerbalken = volles Bild
								{
									AllowedAspectResoWidthsFS[Global_Menu.iResosAmount]=res.width;
									AllowedAspectResoHeightsFS[Global_Menu.iResosAmount]=res.height;
									Global_Menu.iResosAmount++;
								}
							}
						}
					}
				}
			}
			
			int f=0;

			// Windows grow with their index, so zero widths sit at the end; lowering the count
			// drops them from the copy below.
			for (x=0;x<amountWindows;x++) if (AllowedAspectResoWidthsWin[x]<1) f++;
			amountWindows-=f;
			// If no window fits, a single window of minXIfNoWinRes by minYIfNoWinRes is used.
			if (f>0 && amountWindows==0)
			{
				amountWindows=1;
				AllowedAspectResoWidthsWin[0]=minXIfNoWinRes;
				AllowedAspectResoHeightsWin[0]=minYIfNoWinRes;
			}
			
			Global_Menu.iResosX=new int[Global_Menu.iResosAmount+amountWindows];
			Global_Menu.iResosY=new int[Global_Menu.iResosAmount+amountWindows];

			for (x=0;x<Global_Menu.iResosAmount;x++)
			{
				Global_Menu.iResosX[x]=AllowedAspectResoWidthsFS[x];
				// A negative height marks fullscreen, and CheckResolution tests that sign.
				Global_Menu.iResosY[x]=-AllowedAspectResoHeightsFS[x];
			}
			xf=Global_Menu.iResosAmount;
			if (amountWindows>0)
			{
				for (y=0;y<amountWindows;y++)
				{
					Global_Menu.iResosX[xf+y]=AllowedAspectResoWidthsWin[y];
					Global_Menu.iResosY[xf+y]=AllowedAspectResoHeightsWin[y];
				}
			}
			Global_Menu.iResosAmount+=amountWindows;
		}
	}
	
	/// <summary>
	/// x and y use the table's encoding, so y is negative for a fullscreen mode.
	/// </summary>
	public IEnumerator CheckResolution (int x, int y, bool onlySetReso)		// muss aber nur 1 mal aufgerufen werden
	{
		if (FsTrauerbalken)
		{
			MenuGameVars.fTrauerbalkenRectw=0.5f;
			MenuGameVars.fTrauerbalkenRecth=0.5f;
			MenuCamera.rect=new Rect(MenuGameVars.fTrauerbalkenRectx,MenuGameVars.fTrauerbalkenRecty,MenuGameVars.fTrauerbalkenRectw,MenuGameVars.fTrauerbalkenRecth); 
		}

		int f;
		
		if (!onlySetReso)
		{
			// The lookup does not stop at a match, so the last matching index wins; minX and maxX
			// are checked again.
			Global_Menu.iActualReso=-1;
			
			for (f=0;f<Global_Menu.iResosAmount;f++)
			{
				if (x==Global_Menu.iResosX[f] && y==Global_Menu.iResosY[f] && minX<=Global_Menu.iResosX[f]) 
				{
					if ((maxX==-1) || (maxX!=-1 && Global_Menu.iResosX[f]<maxX)) Global_Menu.iActualReso=f;
				}
			}
			// Without a match, the first windowed entry (height zero or more) is chosen.
			if (Global_Menu.iActualReso==-1) for (f=0;f<Global_Menu.iResosAmount;f++) if (Global_Menu.iActualReso==-1 && Global_Menu.iResosY[f]>=0) Global_Menu.iActualReso=f;

			// Setting the backup equal to the current index leaves action 4 in ButtonControl
			// nothing to apply.
			Global_Menu.iActualBAKReso=Global_Menu.iActualReso;

		}
		
		
		
		// A negative height means fullscreen, and it is negated back before the call.
		if (Global_Menu.iResosY[Global_Menu.iActualReso]<0)
		{
			Screen.SetResolution((Global_Menu.iResosX[Global_Menu.iActualReso]),(-Global_Menu.iResosY[Global_Menu.iActualReso]),true);
			// One frame passes after the mode change before the camera aspect is set.
			yield return null;
			// Fullscreen always uses the native aspect, whichever size was chosen.
			MenuCamera.aspect=MenuGameVars.nativeAspect;
		}
		else
		{
			Screen.SetResolution((Global_Menu.iResosX[Global_Menu.iActualReso]),(Global_Menu.iResosY[Global_Menu.iActualReso]),false);
			yield return null;
			MenuCamera.aspect=(float) Global_Menu.iResosX[Global_Menu.iActualReso];
			MenuCamera.aspect=MenuCamera.aspect/Global_Menu.iResosY[Global_Menu.iActualReso];
		}
		
		if (FsTrauerbalken) 
		{
			// This scales the aspect by the rect's width-to-height ratio, which is 1 for the
			// halved 0.5 by 0.5 rect.
			MenuCamera.aspect*=MenuGameVars.fTrauerbalkenRectw;
			MenuCamera.aspect/=MenuGameVars.fTrauerbalkenRecth;
		}

		// Stored so other code can read the final menu camera aspect.
		MenuGameVars.MenuCameraAspect=MenuCamera.aspect;
		
		((JoyPad) GetComponent(typeof(JoyPad))).GUIResize();
	}
}
