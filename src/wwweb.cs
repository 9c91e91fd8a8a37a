using System;

using UnityEngine;

[System.Serializable]
public class wwweb : MonoBehaviour
{
	public string Link;
	public string CheckName;
	public bool CheckDemo;
	public int UpdateEveryXDays = 2;

	private bool o = false;

	/// <summary>
	/// At most once per UpdateEveryXDays, downloads a line list and flags an update when the line
	/// after CheckName holds a number above iVersion. The line after that is the update link.
	/// </summary>
	public virtual void CheckUpdate ()
	{
		// The date is encoded as YYYYMMDD; the days between the stored date and today are
		// compared with UpdateEveryXDays.
		int date = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
		int lLast = default(int);

		o = true;

		if(PlayerPrefs.HasKey("LastWWW"))
		{
			lLast = PlayerPrefs.GetInt("LastWWW");
		}
		else lLast = -1;
		
		// -1 turns the check off, and 0 checks on every call. The date is stored when a check is
		// due.
		if(UpdateEveryXDays == -1) o = false;
		else if(lLast>-1 && UpdateEveryXDays>0)
		{
			lLast = (DateTime.Today - new DateTime(lLast/10000, lLast/100%100, lLast%100)).Days;

			if(lLast <= UpdateEveryXDays) o = false;
		}
		
		if(o) PlayerPrefs.SetInt("LastWWW", date);
		
		MenuGameVars.oUpdateAvailable = false;
		
		if(o)
		{
			o = false;
			
			if(MenuGameVars.oDemo==false) o = true;
			if(CheckDemo && MenuGameVars.oDemo) o = true;
			
			if(o)
			{
				string lwwwurl = Link;
				WWW www = new WWW(lwwwurl);
				string sCheckName = CheckName;
				
				if(MenuGameVars.oDemo) sCheckName += "Demo";
				
				// Waits on the main thread, as the menu's buttons read the result when they start,
				// but sleeps meanwhile and gives up on a server that has not answered in 10 s.
				DateTime lStart = DateTime.Now;
				while(!www.isDone && (DateTime.Now - lStart).TotalSeconds < 10)
				{
					System.Threading.Thread.Sleep(10);
				}
				
				if(www.isDone && string.IsNullOrEmpty(www.error))
				{
					string ltemps = www.text;
					string[] ltemp2 = ltemps.Replace("\r", "").Split(new char[] { '\n' });
					
					// A name needs its version and link lines after it; a version that is not a
					// plain number offers no update.
					for(int i1 = 0; i1<ltemp2.Length-2; i1++)
					{
						if(ltemp2[i1] == sCheckName)
						{
							int ltempi;
							
							if(int.TryParse(ltemp2[i1+1], out ltempi) && ltempi > MenuGameVars.iVersion)
							{
								MenuGameVars.oUpdateAvailable = true;
								MenuGameVars.sUpdateLink = ltemp2[i1+2];
							}
						}
					}
				}
			}
		}
	}
}
