/*
 * Scales GUITexture insets and GUIText font sizes to the current screen, relative to
 * GUIDefaultScreenSize. Awake copies the inspector sizes and positions into parallel private
 * arrays, then calls GUIResize; Update calls GUIResize again whenever Screen.width or
 * Screen.height differs from the size recorded at the last resize. Each public array has its own
 * rule: stretched per axis, scaled uniformly by the smaller axis factor, or scaled and pinned with
 * its top edge at the inset origin. With OnDemand set, GUIResize disables the component after each
 * run, so Update stops checking until something enables it again.
 */
using UnityEngine;

/// <summary>
/// Resize x,y,z für GUI-Objekte, dazu die original-Groesse in GUIDefaultScreenSize angeben.
/// additional: GUITextureResizeCorrectAspect zum korrigieren weitere Objekte (Buttons oder nicht gezoomte, bzw. Hintergründe).
/// </summary>
[System.Serializable]
public class JoyPad : MonoBehaviour {
	
	/// <summary>
	/// Resolution the inspector insets were laid out for; both components are divisors in
	/// GUIResize, so a zero gives infinite or NaN scale factors.
	/// </summary>
	public UnityEngine.Vector2 GUIDefaultScreenSize = new Vector2();

	public bool OnDemand = true;
	public GUITexture[] GUICursor;
	public GUITexture[] GUITextureResize;
	public GUITexture[] GUITextureResizeCorrectAspect;

	public GUITexture[] GUITextureResizeCorrectAspectUp;
	public GUITexture[] GUITextureResizeCorrectAspectRatioUp;
	
	public GUIText[] GUITextResize;
	
	/// <summary>
	/// Starts at zero and is set only at the end of GUIResize, so Update compares against the last
	/// size actually applied.
	/// </summary>
	private UnityEngine.Vector2 GUIActualScreenSize;
	/// <summary>
	/// Each private array here matches its public array by index and is sized from it in Awake, so
	/// elements added to the public arrays later have no stored size.
	/// </summary>
	private UnityEngine.Vector2[] GUIDefaultCursorSize;
	private UnityEngine.Vector2[] GUIDefaultTextureCorrectAspectSize;

	private UnityEngine.Vector2[] GUIDefaultTextureCorrectAspectUpSize;
	private UnityEngine.Vector2[] GUIDefaultTextureCorrectAspectRatioUpSize;
	
	private UnityEngine.Vector2[] GUIDefaultTextureSize;
	private UnityEngine.Vector2[] GUIDefaultTexturePos;
	private UnityEngine.Vector2[] GUIDefaultTextureCorrectAspectPos;
	/// <summary>
	/// Unscaled font sizes, so repeated resizes scale from the original and never compound.
	/// </summary>
	private int[] GUIDefaultTextFontSize;
	
	/// <summary>
	/// Awake records the inspector sizes and texture positions once as the base for every resize.
	/// Later resizes scale from these values, not from the current ones, so they don't grow on
	/// each call.
	/// </summary>
	void Awake () {

		int i, len;
		
		len = GUITextResize.Length;
		GUIDefaultTextFontSize = new int[len];
		if(len > 0) {
			for(i = 0; i < len; i++)
				GUIDefaultTextFontSize[i] = GUITextResize[i].fontSize;
		}
		
		len = GUITextureResize.Length;
		GUIDefaultTextureSize = new Vector2[len];
		GUIDefaultTexturePos = new Vector2[len];
		if(len > 0) {
			for(i = 0; i < len; i++) {
				GUIDefaultTextureSize[i].x = GUITextureResize[i].pixelInset.width;
				GUIDefaultTextureSize[i].y = GUITextureResize[i].pixelInset.height;
				GUIDefaultTexturePos[i].x = GUITextureResize[i].pixelInset.x;
				GUIDefaultTexturePos[i].y = GUITextureResize[i].pixelInset.y;
			}
		}
	
		len = GUICursor.Length;
		GUIDefaultCursorSize = new Vector2[len];
		if(len > 0) {
			for(i = 0; i < len; i++) {
				GUIDefaultCursorSize[i].x = GUICursor[i].pixelInset.width;
				GUIDefaultCursorSize[i].y = GUICursor[i].pixelInset.height;
			}
		}
		
		
		len = GUITextureResizeCorrectAspect.Length;
		GUIDefaultTextureCorrectAspectSize = new Vector2[len];
		GUIDefaultTextureCorrectAspectPos = new Vector2[len];
		if(len > 0) {
			for(i = 0; i < len; i++) {
				GUIDefaultTextureCorrectAspectSize[i].x = GUITextureResizeCorrectAspect[i].pixelInset.width;
				GUIDefaultTextureCorrectAspectSize[i].y = GUITextureResizeCorrectAspect[i].pixelInset.height;
				GUIDefaultTextureCorrectAspectPos[i].x = GUITextureResizeCorrectAspect[i].pixelInset.x;
				GUIDefaultTextureCorrectAspectPos[i].y = GUITextureResizeCorrectAspect[i].pixelInset.y;
			}
		}
		
		len = GUITextureResizeCorrectAspectUp.Length;
		GUIDefaultTextureCorrectAspectUpSize = new Vector2[len];
		if(len > 0) {
			for(i = 0; i < len; i++) {
				GUIDefaultTextureCorrectAspectUpSize[i].x = GUITextureResizeCorrectAspectUp[i].pixelInset.width;
				GUIDefaultTextureCorrectAspectUpSize[i].y = GUITextureResizeCorrectAspectUp[i].pixelInset.height;
			}
		}
		
		len = GUITextureResizeCorrectAspectRatioUp.Length;
		GUIDefaultTextureCorrectAspectRatioUpSize = new Vector2[len];
		if(len > 0) {
			for(i = 0; i < len; i++) {
				GUIDefaultTextureCorrectAspectRatioUpSize[i].x = GUITextureResizeCorrectAspectRatioUp[i].pixelInset.width;
				GUIDefaultTextureCorrectAspectRatioUpSize[i].y = GUITextureResizeCorrectAspectRatioUp[i].pixelInset.height;
			}
		}
		
		// Runs only after every default array is filled, since GUIResize indexes all of them.
		GUIResize();
		
	}
	
	void Update () {
		if(Screen.width != GUIActualScreenSize.x || Screen.height != GUIActualScreenSize.y) {
			GUIResize();
		}
	}
	
	/// <summary>
	/// Resize or change the x,y,z position of the GUIsystem.
	/// </summary>
	public void GUIResize() {

		float newScaleX, newScaleY;
		
		// In full screen the factors come from MenuGameVars.nativeScreenX and nativeScreenY
		// instead of Screen.width and Screen.height. Example: default 1024x768 and a 1280x720
		// window give newScaleX 1.25 and newScaleY 0.9375.
		if(Screen.fullScreen) {
			newScaleX = MenuGameVars.nativeScreenX / GUIDefaultScreenSize.x;
			newScaleY = MenuGameVars.nativeScreenY / GUIDefaultScreenSize.y;
		} else {
			newScaleX = Screen.width / GUIDefaultScreenSize.x;
			newScaleY = Screen.height / GUIDefaultScreenSize.y;
		}

		int i, len;
		float newSizeX, newSizeY;
		float newScale;
		Rect inset;
		
		// Smaller factor, so uniformly scaled items fit both axes; with the example it is 0.9375,
		// and a font size of 20 becomes (int)18.75, truncated to 18.
		if(newScaleX > newScaleY)
			newScale = newScaleY;
		else
			newScale = newScaleX;
		
		len = GUITextResize.Length;
		if(len > 0) {
			for(i = 0; i < len; i++)
				GUITextResize[i].fontSize = (int)((float)newScale * (float)GUIDefaultTextFontSize[i]);
		}
		
		len = GUITextureResize.Length;
		if(len > 0) {
			for(i = 0; i < len; i++)
			{
				inset = GUITextureResize[i].pixelInset;
				// Stretched per axis, position included: a 100x100 inset at (40, 40) becomes
				// 125x93.75 at (50, 37.5) with the example factors.
				newSizeX = newScaleX * GUIDefaultTextureSize[i].x;
				inset.width = newSizeX;
				newSizeY = newScaleY * GUIDefaultTextureSize[i].y;
				inset.height = newSizeY;
				inset.x = GUIDefaultTexturePos[i].x * newScaleX;
				inset.y = GUIDefaultTexturePos[i].y * newScaleY;
				GUITextureResize[i].pixelInset = inset;
			}
		}
		
		len = GUICursor.Length;
		if(len > 0) {
			for(i = 0; i < len; i++)
			{
				// Cursors get only a uniform size change; their inset x and y are left as they
				// are.
				inset = GUICursor[i].pixelInset;
				newSizeX = GUIDefaultCursorSize[i].x * newScale;
				inset.width = newSizeX;
				newSizeY = GUIDefaultCursorSize[i].y * newScale;
				inset.height = newSizeY;
				GUICursor[i].pixelInset = inset;
			}
		}
		
		len = GUITextureResizeCorrectAspect.Length;
		if(len > 0) {
			for(i = 0; i < len; i++)
			{
				// Size and position both use the smaller factor, keeping the texture's aspect
				// ratio.
				inset = GUITextureResizeCorrectAspect[i].pixelInset;
				newSizeX = newScale * GUIDefaultTextureCorrectAspectSize[i].x;
				inset.width = newSizeX;
				newSizeY = newScale * GUIDefaultTextureCorrectAspectSize[i].y;
				inset.height = newSizeY;
				inset.x = GUIDefaultTextureCorrectAspectPos[i].x * newScale;
				inset.y = GUIDefaultTextureCorrectAspectPos[i].y * newScale;
				GUITextureResizeCorrectAspect[i].pixelInset = inset;
			}
		}
		
		len = GUITextureResizeCorrectAspectUp.Length;
		if(len > 0) {
			for(i = 0; i < len; i++) {
				inset = GUITextureResizeCorrectAspectUp[i].pixelInset;
				newSizeX = newScale * GUIDefaultTextureCorrectAspectUpSize[i].x;
				inset.width = newSizeX;
				newSizeY = newScale * GUIDefaultTextureCorrectAspectUpSize[i].y;
				inset.height = newSizeY;
				
				// x is fixed at 0 and y at minus the new height, so the texture's top edge sits on
				// the inset origin at any size.
				int newParX = 0;
				inset.x = newParX;
				float newParY = -inset.height;
				inset.y = newParY;
				GUITextureResizeCorrectAspectUp[i].pixelInset = inset;
			}
		}
		
		float sizeImgWidth;
		// sizeImgWidth takes the larger factor, so these textures grow until the wider screen axis
		// is covered: a 100x80 inset becomes 125x100 with the example factors.
		if(newScaleX >= newScaleY) {
			newScale = newScaleY;
			newScale /= newScaleX;
			sizeImgWidth = newScaleX;
		} else {
			newScale = newScaleX;
			newScale /= newScaleY;
			sizeImgWidth = newScaleY;
		}
		
		len = GUITextureResizeCorrectAspectRatioUp.Length;
		if(len > 0) {
			for(i = 0; i < len; i++) {
				inset = GUITextureResizeCorrectAspectRatioUp[i].pixelInset;
				newSizeX = sizeImgWidth * GUIDefaultTextureCorrectAspectRatioUpSize[i].x;
				inset.width = newSizeX;
				newSizeY = sizeImgWidth * GUIDefaultTextureCorrectAspectRatioUpSize[i].y;
				inset.height = newSizeY;
				
				int newParX = 0;
				inset.x = newParX;
				float newParY = -inset.height;
				inset.y = newParY;
				GUITextureResizeCorrectAspectRatioUp[i].pixelInset = inset;
			}
		}
		
		// Recorded after all groups are resized, so Update's check stays false until the screen
		// size changes again.
		GUIActualScreenSize.x = Screen.width;
		GUIActualScreenSize.y = Screen.height;
		
		if(OnDemand)
			enabled = false;
	}
	
}
