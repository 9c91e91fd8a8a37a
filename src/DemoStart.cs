/*
 * Fills the first TextMesh with either an update notice or the demo-limit message, in English for
 * language 0 and German otherwise, and copies it to a second TextMesh when exactly two are
 * assigned.
 */
using UnityEngine;
using System;

[Serializable]
public class DemoStart : MonoBehaviour
{
	public TextMesh[] Txt;
	public bool UpdateText;
	
	public void Start ()
	{			
		if (UpdateText)
		{
			if (MenuGameVars.iLanguage==0) Txt[0].text="An Update is\navailable. Click\nonto right button\nto download!";
			else Txt[0].text="Ein Update ist\nverfügbar. Rechts\nklicken, um\nzu aktualisieren!";
		}
		else
		{
			if (MenuGameVars.iLanguage==0) Txt[0].text="In the Demo a game\nends at the\nfourth station!";
			else Txt[0].text="In der Demo endet\nein Spiel nach\nder vierten Station!";
		}
		if (Txt.Length==2) Txt[1].text=Txt[0].text;
	}
}
