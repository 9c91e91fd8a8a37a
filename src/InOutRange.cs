/*
 * Fits a menu or game camera to the screen by zooming. It zooms out until the InRange marker comes
 * into view, then zooms in until an OutRange marker leaves view, and stores that zoom with the
 * screen size in MenuGameVars and PlayerPrefs. Awake applies a stored fit when the screen size
 * matches and skips the search; otherwise Update steps the camera every frame through
 * ChangeCamera. DisableAll ends the work either way: it applies the stored value or saves the one
 * found, then disables the component. isMenu selects whether the menu or the game value is used.
 */
using UnityEngine;

[System.Serializable]
public class InOutRange : MonoBehaviour
{
    public bool onlyRead;
    public bool isMenu;
    public GameObject InRange;
    public GameObject[] OutRange;
    /// <summary>
    /// Step size of each zoom move, halved at every change of direction; the inspector value is
    /// kept in InOutMoveStartBAK for Restart.
    /// </summary>
    public float InOutMoveStart = 10.0f;
    public Camera cam;
    private bool oDoInOutMoves = true;
    /// <summary>
    /// Last zoom direction: 0 for none yet, 1 for out, -1 for in.
    /// </summary>
    private int inOutMoveCount;
    private float InOutMoveStartBAK;
    public virtual void Awake()
    {
        var InOutRangeThis = this;
        if (cam == null)
            cam = Camera.main;
        // A value below 0.1 means no fit is loaded yet, so a stored one is read from PlayerPrefs,
        // together with its screen size if none is known.
        if (MenuGameVars.fCameraPosOrOrthoMenu < 0.1f && PlayerPrefs.HasKey("fCameraPosOrOrthoMenu"))
        {
            MenuGameVars.fCameraPosOrOrthoMenu = PlayerPrefs.GetFloat("fCameraPosOrOrthoMenu");
            if (MenuGameVars.iScreenX == 0)
            {
                MenuGameVars.iScreenX = PlayerPrefs.GetInt("iScreenX");
                MenuGameVars.iScreenY = PlayerPrefs.GetInt("iScreenY");
            }
        }
        if (MenuGameVars.fCameraPosOrOrthoGame < 0.1f && PlayerPrefs.HasKey("fCameraPosOrOrthoGame"))
        {
            MenuGameVars.fCameraPosOrOrthoGame = PlayerPrefs.GetFloat("fCameraPosOrOrthoGame");
            if (MenuGameVars.iScreenX == 0)
            {
                MenuGameVars.iScreenX = PlayerPrefs.GetInt("iScreenX");
                MenuGameVars.iScreenY = PlayerPrefs.GetInt("iScreenY");
            }
        }
        InOutMoveStartBAK = InOutMoveStart;
        // onlyRead applies the stored value at once, without a search and without deactivating the
        // markers.
        if (onlyRead)
        {
            InOutRangeThis.DisableAll(true);
        }
        else
        {
            // With the screen size unchanged and a stored fit for this camera kind, the fit is
            // applied and the search skipped. With a new size, the size is recorded and the search
            // runs.
            if (Screen.width == MenuGameVars.iScreenX && Screen.height == MenuGameVars.iScreenY)
            {
                if (((isMenu && Mathf.Abs(MenuGameVars.fCameraPosOrOrthoMenu) > 0.01f) || (!isMenu && Mathf.Abs(MenuGameVars.fCameraPosOrOrthoGame) > 0.01f)))
                {
                    InOutRangeThis.DisableAll(true);
                }
            }
            else
            {
                MenuGameVars.iScreenX = Screen.width;
                MenuGameVars.iScreenY = Screen.height;
            }
        }
    }

    public virtual void Restart()
    {
        InOutMoveStart = InOutMoveStartBAK;
        InRange.active = true;
        OutRange[0].active = true;
        OutRange[1].active = true;
        enabled = true;
    }

    public virtual void Update()
    {
        var InOutRangeThis = this;
        InOutRangeThis.ChangeCamera();
    }

    /// <summary>
    /// With InRange out of view, the camera zooms out by the full step (larger orthographic size or
    /// lower z). With InRange and both OutRange markers in view, it zooms in by a third of the
    /// step. Once either OutRange marker leaves view, the current zoom is saved. Example: from out
    /// of view with step 10 it zooms out 10 per frame; when InRange appears it zooms in 10/3 per
    /// frame, and if InRange is lost again the step halves to 5.
    /// </summary>
    private void ChangeCamera()
    {
        var InOutRangeThis = this;
        oDoInOutMoves = true;
        if (InRange.renderer.isVisible)
        {
            // The first move only sets the direction; a reversal also halves the step.
            if (inOutMoveCount == 0)
                inOutMoveCount = -1;
            else if (inOutMoveCount == 1)
            {
                InOutMoveStart /= 2;
                inOutMoveCount = -1;
            }
            // Either marker being out of view ends the search.
            if (!OutRange[0].renderer.isVisible && !OutRange[1].renderer.isVisible)
                oDoInOutMoves = false;
            else if (!OutRange[0].renderer.isVisible || !OutRange[1].renderer.isVisible)
                oDoInOutMoves = false;
            else
            {
                if (cam.orthographic)
                {
                    cam.orthographicSize = cam.orthographicSize - InOutMoveStart / 3;
                }
                else
                {
                    var PosZDummy = cam.transform.position.z + InOutMoveStart / 3;
                    Vector3 VecDummy;
                    VecDummy = cam.transform.position;
                    VecDummy.z = PosZDummy;
                    cam.transform.position = VecDummy;
                }
            }
        }
        else
        {
            if (inOutMoveCount == 0)
                inOutMoveCount = 1;
            else if (inOutMoveCount == -1)
            {
                InOutMoveStart /= 2;
                inOutMoveCount = 1;
            }
            if (cam.orthographic)
            {
                cam.orthographicSize = cam.orthographicSize + InOutMoveStart;
            }
            else
            {
                var PosZDummy = cam.transform.position.z - InOutMoveStart;
                Vector3 VecDummy;
                VecDummy = cam.transform.position;
                VecDummy.z = PosZDummy;
                cam.transform.position = VecDummy;
            }
        }
        if (!oDoInOutMoves)
        {
            InOutRangeThis.DisableAll(false);
        }
    }

    private void DisableAll(object setVars)
    {
        if (!onlyRead)
        {
            InRange.active = false;
            OutRange[0].active = false;
            OutRange[1].active = false;
        }
        // true copies the stored fit onto the camera as orthographic size or z position; false
        // saves the camera's current fit instead.
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(setVars))
            if (cam.orthographic)
                if (isMenu)
                    cam.orthographicSize = MenuGameVars.fCameraPosOrOrthoMenu;
                else
                    cam.orthographicSize = MenuGameVars.fCameraPosOrOrthoGame;
            else
            {
                if (isMenu)
                {
                    var PosZDummy = MenuGameVars.fCameraPosOrOrthoMenu;
                    Vector3 VecDummy;
                    VecDummy = cam.transform.position;
                    VecDummy.z = PosZDummy;
                    cam.transform.position = VecDummy;
                }
                else
                {
                    var PosZDummy = MenuGameVars.fCameraPosOrOrthoGame;
                    Vector3 VecDummy;
                    VecDummy = cam.transform.position;
                    VecDummy.z = PosZDummy;
                    cam.transform.position = VecDummy;
                }
            }
        else
        {
            // A fit found at a new size leaves the other scene's fit, found at the old size, stale:
            // it is dropped, so that scene searches again.
            if (PlayerPrefs.GetInt("iScreenX") != Screen.width || PlayerPrefs.GetInt("iScreenY") != Screen.height)
            {
                if (isMenu)
                    MenuGameVars.fCameraPosOrOrthoGame = 0;
                else
                    MenuGameVars.fCameraPosOrOrthoMenu = 0;
                PlayerPrefs.DeleteKey(isMenu ? "fCameraPosOrOrthoGame" : "fCameraPosOrOrthoMenu");
            }
            // Stored with the size it was found at (the resolution check may change it after Awake).
            MenuGameVars.iScreenX = Screen.width;
            MenuGameVars.iScreenY = Screen.height;
            // The value is persisted together with the screen size it belongs to.
            if (isMenu)
            {
                if (cam.orthographic)
                    MenuGameVars.fCameraPosOrOrthoMenu = cam.orthographicSize;
                else
                    MenuGameVars.fCameraPosOrOrthoMenu = cam.transform.position.z;
                PlayerPrefs.SetFloat("fCameraPosOrOrthoMenu", MenuGameVars.fCameraPosOrOrthoMenu);
                PlayerPrefs.SetInt("iScreenX", MenuGameVars.iScreenX);
                PlayerPrefs.SetInt("iScreenY", MenuGameVars.iScreenY);
            }
            else
            {
                if (cam.orthographic)
                    MenuGameVars.fCameraPosOrOrthoGame = cam.orthographicSize;
                else
                    MenuGameVars.fCameraPosOrOrthoGame = cam.transform.position.z;
                PlayerPrefs.SetFloat("fCameraPosOrOrthoGame", MenuGameVars.fCameraPosOrOrthoGame);
                PlayerPrefs.SetInt("iScreenX", MenuGameVars.iScreenX);
                PlayerPrefs.SetInt("iScreenY", MenuGameVars.iScreenY);
            }
        }
        // Stops Update until Restart re-enables the component.
        enabled = false;
    }
}
