/*
 * Turns scene detail on or off from the menu quality setting. Awake first deactivates all four
 * level objects, then ShowDetails reactivates each one whose quality threshold is passed and picks
 * one of two material sets for seven renderers. On non-mobile builds every condition is true, so
 * all levels and the higher material set are used.
 */
using UnityEngine;

[System.Serializable]
public class LODQuality : MonoBehaviour 
{
	public GameObject Level0;
	public GameObject Level1;
	public GameObject Level2;
	public GameObject Level3;
	public Material[] Mats;
	public GameObject[] MatObjects;

	public virtual void Awake()
	{
		HideAll();
		ShowDetails();
	}


	/// <summary>
	/// Thresholds are strict. With iMenuQuality 3 on mobile, Level0 to Level2 turn on, while Level3
	/// (needs more than 4) stays off and the lower materials are used (shadow needs more than 3).
	/// </summary>
	public virtual void ShowDetails()
	{
		//grobste Obstacles
		if(MenuGameVars.iMenuQuality > 0 || !MenuGameVars.isMobile)
			Level0.SetActiveRecursively(true);
		//feine Obstacles
		if(MenuGameVars.iMenuQuality > 1 || !MenuGameVars.isMobile)
			Level1.SetActiveRecursively(true);
		//hohe Detailmaps
		if(MenuGameVars.iMenuQuality > 2 || !MenuGameVars.isMobile)
		{
			Level2.SetActiveRecursively(true);
		}
		//Grass
		if(MenuGameVars.iMenuQuality > 4 || !MenuGameVars.isMobile)
			Level3.SetActiveRecursively(true);
		//shadow
		if(MenuGameVars.iMenuQuality > 3 || !MenuGameVars.isMobile)
		{
			// Needs at least seven MatObjects with renderers and six Mats. Objects 0-1, 2-4 and
			// 5-6 share Mats 3, 4 and 5 here, and Mats 0, 1 and 2 in the other branch.
			MatObjects[0].renderer.material = Mats[3];
			MatObjects[1].renderer.material = Mats[3];
			MatObjects[2].renderer.material = Mats[4];
			MatObjects[3].renderer.material = Mats[4];
			MatObjects[4].renderer.material = Mats[4];
			MatObjects[5].renderer.material = Mats[5];
			MatObjects[6].renderer.material = Mats[5];
		}
		else
		{
			MatObjects[0].renderer.material = Mats[0];
			MatObjects[1].renderer.material = Mats[0];
			MatObjects[2].renderer.material = Mats[1];
			MatObjects[3].renderer.material = Mats[1];
			MatObjects[4].renderer.material = Mats[1];
			MatObjects[5].renderer.material = Mats[2];
			MatObjects[6].renderer.material = Mats[2];
		}
	}
	
	
	public virtual void HideAll()
	{
		Level0.SetActiveRecursively(false);
		Level1.SetActiveRecursively(false);
		Level2.SetActiveRecursively(false);
		Level3.SetActiveRecursively(false);
	}


	public virtual void Main() {}
}
