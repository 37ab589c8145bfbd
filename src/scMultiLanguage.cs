/*
 * Holds the localized string table and switches the UI language. init_Kor and init_Eng each reload
 * shValues from their CSV with key column 3, set scDataTable.sLang, refresh localized images, and
 * save the lang, one and sound settings to lang.txt. init_Default loads the English table but sets
 * sLang to "NULL" and saves nothing. T formats integers with comma thousand separators.
 */
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public static class scMultiLanguage  {

public static Hashtable shValues = new Hashtable();
/// <summary>
/// Resolved once, when the class is first used, by finding the HUDManager object.
/// </summary>
public static ButtonManagerScript com = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript");

public static void init_Kor (){
	bool bStatsSound0Check = true;
	shValues.Clear();
	scPackageSystem.ReadCSVky("ml_kor.csv",3,shValues);
	scDataTable.LanguageSet();
	scDataTable.sLang="kor";
	TMgr.SetLocalImg();
	scDataTable.InitLang.Set("lang","kor");
	scDataTable.InitLang.Set("one","true");
	// The saved sound setting mirrors ButtonManagerScript.bStatsSoundCheck: true writes "on",
	// false writes "off".
	if(ButtonManagerScript.bStatsSoundCheck == bStatsSound0Check)scDataTable.InitLang.Set("sound","on");
	else scDataTable.InitLang.Set("sound","off");
	scDataTable.InitLang.Save("lang.txt");
	
	}
	
	public static void init_Eng (){
	bool bStatsSound0Check = true;
	shValues.Clear();
	scPackageSystem.ReadCSVky("ml_eng.csv",3,shValues);
	scDataTable.LanguageSet();			
	scDataTable.sLang="eng";
	TMgr.SetLocalImg();
	scDataTable.InitLang.Set("lang","eng");
	scDataTable.InitLang.Set("one","true");
	if(ButtonManagerScript.bStatsSoundCheck == bStatsSound0Check)scDataTable.InitLang.Set("sound","on");
	else scDataTable.InitLang.Set("sound","off");
	scDataTable.InitLang.Save("lang.txt");
	
	}
	public static void init_Default (){
	shValues.Clear();
	scPackageSystem.ReadCSVky("ml_eng.csv",3,shValues);
	scDataTable.LanguageSet();			
		
	scDataTable.sLang="NULL";
	
	scDataTable.InitLang.Set("sound","on");
	scDataTable.InitLang.Set("one","true");
	
	}
	
	
public static string GetV ( string key){
		// Missing keys return null.
		return (string)shValues[key];
	}
	
	/// <summary>
	/// For 1234567: m=1 and r="1", then "1,234" and "1,234,567". When m is 0, the first group is
	/// taken at i=0, where Substring(i,i+3) has length 3.
	/// </summary>
	public static string T ( long n ){
		string v = n.ToString();
		var l =v.Length;
		var m = l % 3;
		var r = v.Substring(0,m);
		 for(var i = m; i < l; i+=3) {
		if(r==string.Empty)r = v.Substring(i,i+3);
		else r=r+","+v.Substring(i,3);
		}
		return r;
	}
}
