/*
 * Sets a label's material color. Unless the object is tagged Manual, it also sets the label's text
 * and x position for the current language, indexing HeadlineText and HeadlineTextOffsetLanguage by
 * MenuGameVars.iLanguage.
 */
using UnityEngine;

[System.Serializable]
public class LabelControl : MonoBehaviour
{
	public Material GetColorNormal;
	public Color ColorNormal;
	public string[] HeadlineText;
	public float[] HeadlineTextOffsetLanguage;
	public virtual void Start ()
	{
		TextMesh DummyText;
		if(GetColorNormal)
			ColorNormal = GetColorNormal.color;
		renderer.material.color = ColorNormal;
		if(tag != "Manual")
		{
			DummyText = (TextMesh)GetComponent("TextMesh");
			if(HeadlineText.Length > 0)
			{
				DummyText.text = HeadlineText[MenuGameVars.iLanguage];
			}
			// An offset of -99 leaves the x position unchanged for that language.
			if(HeadlineTextOffsetLanguage.Length > 0 && HeadlineTextOffsetLanguage[MenuGameVars.iLanguage] != -99)
			{
				var PosXDummy = HeadlineTextOffsetLanguage[MenuGameVars.iLanguage];
				Vector3 VecDummy;
				VecDummy = transform.position;
				VecDummy.x = PosXDummy;
				transform.position = VecDummy;
			}
		}
	}
}
