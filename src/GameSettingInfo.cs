/*
 * Loads settings in two stages. init reads the "GameSetting" ini file and keeps its paymodule
 * value. init2 then fills shValues from two CSV files and overwrites "paymodule" with that ini
 * value, so init must run first.
 */
using System;
using System.Collections;
using caltetix;
using UnityEngine;

[Serializable]
static public class scGameSettingInfo
{
    static public IniFile f;
    static public Hashtable shValues = new Hashtable();
    static public string sMoneyPath = string.Empty;

    static public string GetP(string s) { return f.Get(s); }

    static public string GetS(string s) {
        // Missing or non-string entries give null.
        return (shValues[s] as string);
    }

    static public void init()
    {
        f = new IniFile();
        f.Load("GameSetting");

        sMoneyPath = f.Get("paymodule");
    }

    static public void init2()
    {
        scPackageSystem.ReadCSVky("GameSetting.csv", 6, shValues);
        scPackageSystem.ReadCSVky("GameInfo.csv", 6, shValues);

        shValues["paymodule"] = sMoneyPath;
    }
}

[Serializable]
public class GameSettingInfo : MonoBehaviour
{
    virtual public void Update() { }
    virtual public void Main() { }
}
