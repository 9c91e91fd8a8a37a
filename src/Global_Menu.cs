/*
 * Runs the main menu scene. On the first load it picks the language, loads saved settings and
 * applies quality. It then opens page 0, or the manual page when no settings were ever saved;
 * later loads just reopen a page. Menu pages are objects in menuSeiten, and the one shown is
 * indexed by the static iMenu, which newMenu and HitKeys switch. Static fields survive scene
 * reloads, so changeLanguage can reload the scene and have Start reopen page 1. A GUITexture moved
 * to the mouse stands in for the hidden system cursor, and writeManual pages the manual text into
 * a fixed set of TextMesh lines.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Global_Menu : MonoBehaviour
{
    public Camera MenuCamera;
    public GameObject[] menuSeiten;
    public GUITexture CursorPic;
    public AudioClip soundMouseEnter;
    public AudioClip soundMouseKlick;
    public TextAsset[] manualText;
    public TextMesh[] manualLines;
    public Texture[] manualPicTexture;
    public GameObject manualPicPic;
    [System.NonSerialized]
    public static bool oYetLoadedGlobalMenu;
    [System.NonSerialized]
    public static int iMenu;
    [System.NonSerialized]
    public static Vector3 posVector;
    [System.NonSerialized]
    public static int iTextInfoPage;
    [System.NonSerialized]
    public static bool ChangedLanguage;
    [System.NonSerialized]
    public static int[] iResosX;
    [System.NonSerialized]
    public static int[] iResosY;
    [System.NonSerialized]
    public static int iResosAmount;
    [System.NonSerialized]
    public static int iActualReso;
    [System.NonSerialized]
    public static int iActualBAKReso;
    /// <summary>
    /// Saved window size filled by MenuGameVars.LoadVars. A negative LoadScreenY means the size was
    /// saved in full screen, and LoadScreenX is 0 when no size was saved.
    /// </summary>
    [System.NonSerialized]
    public static int LoadScreenX;
    [System.NonSerialized]
    public static int LoadScreenY;
    private int iMenuLevel;
    private int iMenuLevelMax;
    public virtual void Awake()
    {
        MenuGameVars.oVeryFirstStartForManual = false;
        Time.timeScale = 1.0f;
        // First-time setup only, so a language chosen through changeLanguage is not overwritten by
        // the system language on reload.
        if (!oYetLoadedGlobalMenu)
        {
            Screen.showCursor = false;
            if (Application.systemLanguage.ToString() == "German")
                MenuGameVars.iLanguage = 1;
            else
                MenuGameVars.iLanguage = 0;
            iMenuLevel = 1;
            iMenuLevelMax = 10;
            ((MenuGameVars)GetComponent(typeof(MenuGameVars))).LoadVars();
            ChangeQuality(MenuGameVars.iMenuQuality);
            iMenuLevel = PlayerPrefs.GetInt("iLevel");
            // Clamped into 1..iMenuLevelMax, e.g. a stored 0 becomes 1 and 14 becomes 10.
            if (iMenuLevel < 1)
                iMenuLevel = 1;
            if (iMenuLevel > iMenuLevelMax)
                iMenuLevel = iMenuLevelMax;
            // A missing oMenuSound key means SaveVars has never run, so the manual is opened on
            // its first page instead of the main page.
            if (PlayerPrefs.HasKey("oMenuSound"))
                iMenu = 0;
            else
            {
                iTextInfoPage = 0;
                writeManual(0);
                // Reset to false at the top of every Awake, so it only stays true for the scene
                // run that opened the manual first.
                MenuGameVars.oVeryFirstStartForManual = true;
                iMenu = 3;
            }
        }
        else
            iMenu = 0;
    }

    public virtual void Start()
    {
        int a;
        Rect insetDummy;
        // Parks the cursor picture off the left edge until OnGUI first places it at the mouse.
        insetDummy = CursorPic.pixelInset;
        insetDummy.x = -50f;
        CursorPic.pixelInset = insetDummy;
        if (MenuGameVars.isMobile)
            CursorPic.enabled = false;
        // After a language toggle the scene was reloaded from page 1, so that page is opened
        // again.
        if (ChangedLanguage)
        {
            iMenu = 1;
            ChangedLanguage = false;
        }
        // Hides every page, then shows only the current one.
        for (a = 0; a < menuSeiten.Length; a++)
        {
            menuSeiten[a].SetActiveRecursively(false);
        }
        menuSeiten[iMenu].SetActiveRecursively(true);
        if (!MenuGameVars.isMobile && !MenuGameVars.isWeb)
        {
            // On first load the saved window size goes to the CheckResolution coroutine of
            // GetResolutions; on later loads the stored camera aspect and letterbox rectangle are
            // reapplied.
            if (!oYetLoadedGlobalMenu)
            {
                ((GetResolutions)GetComponent(typeof(GetResolutions))).StartCoroutine_Auto(((GetResolutions)GetComponent(typeof(GetResolutions))).CheckResolution(LoadScreenX, LoadScreenY, false));
            }
            else
            {
                ((GetResolutions)GetComponent(typeof(GetResolutions))).MenuCamera.aspect = MenuGameVars.MenuCameraAspect;
                if (MenuGameVars.oTrauerbalken)
                {
                    MenuCamera.rect = new Rect(MenuGameVars.fTrauerbalkenRectx, MenuGameVars.fTrauerbalkenRecty, MenuGameVars.fTrauerbalkenRectw, MenuGameVars.fTrauerbalkenRecth);
                    // Scales the aspect by the rectangle's width over its height, e.g. 1.6 with w
                    // 1 and h 0.8 gives 2.0.
                    MenuCamera.aspect = MenuCamera.aspect * MenuGameVars.fTrauerbalkenRectw;
                    MenuCamera.aspect = MenuCamera.aspect / MenuGameVars.fTrauerbalkenRecth;
                }
            }
        }
        oYetLoadedGlobalMenu = true;
    }

    public virtual void OnGUI()
    {
        Vector2 mousePos;
        Rect insetDummy;
        mousePos = (Vector2)Input.mousePosition;
        insetDummy = CursorPic.pixelInset;
        // The picture is shifted left by a twelfth of its width and down by its full height, so
        // its top edge sits at the pointer; e.g. a 48×48 picture with the mouse at (100, 200) gets
        // inset x 96, y 152.
        insetDummy.x = mousePos.x - CursorPic.pixelInset.width / 12;
        CursorPic.pixelInset = insetDummy;
        insetDummy = CursorPic.pixelInset;
        insetDummy.y = mousePos.y - CursorPic.pixelInset.height;
        CursorPic.pixelInset = insetDummy;
    }

    /// <summary>
    /// Maps a menu quality setting to a Unity quality level and also applies expensive changes. On
    /// mobile, 0 and 1 map directly, 2 and 3 both use level 2, and anything else uses 3. On
    /// desktop, 0–4 map directly and anything else, negatives included, uses 5.
    /// </summary>
    public virtual void ChangeQuality(int qual)
    {
        if (MenuGameVars.isMobile)
        {
            switch (qual)
            {
                case 0:
                    QualitySettings.SetQualityLevel(0, true);
                    break;
                case 1:
                    QualitySettings.SetQualityLevel(1, true);
                    break;
                case 2:
                    QualitySettings.SetQualityLevel(2, true);
                    break;
                case 3:
                    QualitySettings.SetQualityLevel(2, true);
                    break;
                case 4:
                    QualitySettings.SetQualityLevel(3, true);
                    break;
                default:
                    QualitySettings.SetQualityLevel(3, true);
                    break;
            }

        }
        else
        {
            switch (qual)
            {
                case 0:
                    QualitySettings.SetQualityLevel(0, true);
                    break;
                case 1:
                    QualitySettings.SetQualityLevel(1, true);
                    break;
                case 2:
                    QualitySettings.SetQualityLevel(2, true);
                    break;
                case 3:
                    QualitySettings.SetQualityLevel(3, true);
                    break;
                case 4:
                    QualitySettings.SetQualityLevel(4, true);
                    break;
                default:
                    QualitySettings.SetQualityLevel(5, true);
                    break;
            }
        }
    }

    public virtual void writeManual(int add)
    {
        int a;
        TextMesh DummyMesh;
        string[] allLines;
        iTextInfoPage += add;
        allLines = manualText[MenuGameVars.iLanguage].text.Split(new char[] { "\n"[0] });
        if(iTextInfoPage >= 0 && iTextInfoPage * ((Array)manualLines).Length < ((Array)allLines).Length)
        {
            DummyMesh = null;
            for (a = 0; a < manualLines.Length; a++)
            {
                DummyMesh = (TextMesh)manualLines[a].GetComponent("TextMesh");
                if (allLines.Length > a + iTextInfoPage * ((Array)manualLines).Length)
                {
                    DummyMesh.text = allLines[a + iTextInfoPage * ((Array)manualLines).Length];
                }
                else
                {
                    DummyMesh.text = string.Empty;
                }
            }
        }
        else
        {
            iTextInfoPage -= add;
        }
        // The language's picture is only shown on the first page.
        if (iTextInfoPage == 0)
        {
            manualPicPic.renderer.material.mainTexture = manualPicTexture[MenuGameVars.iLanguage];
            manualPicPic.active = true;
        }
        else
        {
            manualPicPic.active = false;
        }
    }

    /// <summary>
    /// Hides the current page and shows page numbr. A number of 255 or more hides the page and
    /// shows none, while iMenu still takes that number.
    /// </summary>
    public virtual void newMenu(int numbr)
    {
        menuSeiten[iMenu].SetActiveRecursively(false);
        if (numbr < 255)
            menuSeiten[numbr].SetActiveRecursively(true);
        iMenu = numbr;
    }

    /// <summary>
    /// lang -1 toggles between languages 0 and 1 and flags Start to reopen page 1; any other value
    /// is taken as the language directly. The scene is then reloaded so every label reads the new
    /// language in its Start.
    /// </summary>
    public virtual void changeLanguage(int lang)
    {
        if (lang == -1)
        {
            if (MenuGameVars.iLanguage == 0)
                MenuGameVars.iLanguage = 1;
            else
                MenuGameVars.iLanguage = 0;
            ChangedLanguage = true;
        }
        else
        {
            MenuGameVars.iLanguage = lang;
            ChangedLanguage = false;
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void startGame()
    {
        ((MenuGameVars)GetComponent(typeof(MenuGameVars))).SaveVars();
        CursorPic.enabled = false;
    }

    public virtual void lineEnter()
    {
        // The hover sound is skipped on mobile, where MobileTouch sends OnMouseEnter with every
        // touch.
        if (MenuGameVars.oMenuSound && !MenuGameVars.isMobile)
            audio.PlayOneShot(soundMouseEnter);
    }

    public virtual void lineClick()
    {
        if (MenuGameVars.oMenuSound)
            audio.PlayOneShot(soundMouseKlick);
    }

    public virtual void OnApplicationQuit()
    {
        // Unless oQuitQuick is set, quitting is cancelled; a demo then loads its splash scene by
        // name instead.
        if (!MenuGameVars.oQuitQuick)
        {
            Application.CancelQuit();
            if (MenuGameVars.oDemo && MenuGameVars.DemoSplashScreen.Length > 0)
                Application.LoadLevel(MenuGameVars.DemoSplashScreen);
        }
    }
}
