/*
 * At start, unless in demo mode, writes the registered name into every child TextMesh, in English
 * for language 0 and German otherwise.
 */
using UnityEngine;

public class ShowRegName : MonoBehaviour {

	public void Start () {
		if(MenuGameVars.oDemo == false){
			TextMesh[] listDisplayText = GetComponentsInChildren<TextMesh>();
			
			for(int i=0; i< listDisplayText.Length; i++){
				if(MenuGameVars.iLanguage == 0)
					listDisplayText[i].text = "Registered to: "+MenuGameVars.RegName;
				else
					listDisplayText[i].text = "Registriert auf: "+MenuGameVars.RegName;
			}
		}
	}
}
