/*
 * Keeps string key/value pairs in two parallel arrays, found by linear search, and reads or writes
 * them as one "key=value" line per pair. Set overwrites a known key and appends an unknown one, so
 * Load works by clearing both arrays and feeding each parsed line through Set; a repeated key
 * keeps its last value. Load tries a ".txt" file in the persistent data folder first, then a
 * TextAsset under "Text/" in Resources. Save writes under the name exactly as given.
 */
using UnityEngine;

using System;
using System.IO;


[System.Serializable]
public class IniFile : ScriptableObject
{
	/// <summary>
	/// Index i of keys always pairs with index i of values; Set, Remove and Load change both arrays
	/// together to keep that pairing.
	/// </summary>
	public UnityScript.Lang.Array keys = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array values = new UnityScript.Lang.Array();
	static IniFile instance;

	public virtual string Get(string key)
	{
		// The first match wins. A missing key yields an empty string, not null.
		for(int i=0; i<keys.length; i++)
		if(object.Equals(keys[i], key))
		{
			return (string)values[i];
		}
		return string.Empty;
	}
	
	public virtual void Set(string key,string val)
	{
		for(int i=0; i<keys.length; i++)
		if(object.Equals(keys[i], key))
		{
			values[i] = val;
			return;
		}
		// An unknown key is appended to both arrays so the pair shares one index.
		keys.push(key);
		values.push(val);
	}
	
	public virtual void Remove(string key)
	{
		for(int i=0; i<keys.length; i++)
		if(object.Equals(keys[i], key))
		{
			keys.RemoveAt(i);
			values.RemoveAt(i);
			// Keys added through Set are unique, so stopping at the first match removes the only
			// entry.
			break;
		}
	}
	
	public virtual void Save(string fileName)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		StreamWriter writer = new StreamWriter(path);
		for(int i=0; i<keys.length; i++)
		{
			writer.WriteLine(keys[i]+"="+values[i]);
		}
		writer.Close();
		caltetix.Utility.sLog2.dbgln(new object[] {("IniFile.Saved "+path)});
	}
	
	public virtual bool Load(string fileName)
	{
		// Clearing happens before the try, so a failed load leaves the object empty rather than
		// holding old pairs.
		keys = new UnityScript.Lang.Array();
		values = new UnityScript.Lang.Array();
		string line = "-";
		int index = 0;
		StreamReader sr = null;
		string path = Application.persistentDataPath + "/" + fileName;

		try
		{
			System.IO.MemoryStream contextStream = null;
			// For example, Load("lang") reads <persistentDataPath>/lang.txt, while the Resources
			// fallback uses the bare name, since Resources paths take no extension.
			path+=".txt";
			bool isFind=false;
			if(System.IO.File.Exists(path))
			{
				sr = new StreamReader(path, true);
				line = sr.ReadLine();
				isFind=true;
			}
	
			if(!isFind)
			{
				TextAsset languageFile= null;
				path = "Text/" + fileName;
				languageFile = Resources.Load(path, typeof(TextAsset)) as TextAsset;

				// If no such TextAsset exists, languageFile is null and this line throws; the
				// catch below turns that into a false return.
				contextStream = new MemoryStream(languageFile.bytes );
				sr = new StreamReader(contextStream, true);
				line = sr.ReadLine();
			}
			while(line != null)
			{
				index = line.IndexOf("=");
				// index > 0 skips lines with no '=' and lines that start with '=', so an empty key
				// is never stored; "title=Hello=World" stores key "title" with value
				// "Hello=World".
				if(index > 0)
					Set(line.Substring(0, index), line.Substring(index+1));
				line = sr.ReadLine();
			}
			
			sr.Close();
			caltetix.Utility.sLog2.dbgln(new object[] {("IniFile.Loaded "+path)});
			return true;
		}
		catch(Exception) {
			caltetix.Utility.sLog2.dbgln(new object[] {("IniFile.Load failed: "+path)});
			return false;
		}
	}
	
	public virtual void SaveData()
	{
		string filePath = Application.persistentDataPath + "/lang.txt";
		
		// The fixed name lang.txt matches the path LoadData checks; File.CreateText overwrites any
		// existing file.
		StreamWriter sw = File.CreateText( filePath );
		for(int i=0; i<keys.length; i++)
		{
			sw.WriteLine(keys[i]+"="+values[i]);
		}
		sw.Close();
		caltetix.Utility.sLog2.dbgln(new object[] {"File is Saved"});
	}
	
	public virtual bool LoadData()
	{
		string path = Application.persistentDataPath + "/lang.txt";
		caltetix.Utility.sLog2.dbgln(new object[] {"File is Loading"});
		WWW www1=null;
		if( System.IO.File.Exists( path ) ) 
		{
			// Polls isDone in a loop on the calling thread, then only logs the text; the stored
			// pairs are left unchanged.
			www1 = new WWW("file://"+path);
			while(true)
			{
				if(www1.isDone==true)
				{
					Debug.Log(www1.text);
					return true;
				}
			}
		} 
		else
		{
			caltetix.Utility.sLog2.dbgln(new object[] {"File is not"});
			return false;

		}
	}
	static public string A(string key)
    {
    	return null;
    }
	public void Main(){}
}
