using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Settings file under persistentDataPath, one "key=value" a line. Values are JSON (numbers read
/// back as long or double, arrays as UnityScript Arrays); a value that is not JSON reads as a
/// string. Set and SetObject write the file at once.
/// </summary>
[Serializable]
public class TextConfigFile
{
	private string path;
	private Dictionary<string, string> kv = new Dictionary<string, string>();

	public TextConfigFile(string filename)
	{
		path = Path.Combine(Application.persistentDataPath, filename);
	}

	public virtual bool Exists()
	{
		return File.Exists(path);
	}

	public virtual void Load()
	{
		foreach (string l in File.ReadAllLines(path))
		{
			int i = l.IndexOf('=');
			if (i > 0) kv[l.Substring(0, i).Trim()] = l.Substring(i + 1).Trim();
		}
	}

	public virtual int Get_int(string key, int def)
	{
		return RuntimeServices.UnboxInt32(GetObject(key, def));
	}

	public virtual bool Get_boolean(string key, bool def)
	{
		return RuntimeServices.ToBool(GetObject(key, def));
	}

	public virtual string Get_String(string key, string def)
	{
		object o = GetObject(key, def);
		return (o == null || o is string) ? (string)o : kv[key];
	}

	public virtual object GetObject(string key, object def)
	{
		string t;
		if (!kv.TryGetValue(key, out t)) return def;
		try
		{
			return FromJson(JsonDocument.Parse(t).RootElement);
		}
		catch (JsonException)
		{
			return t;
		}
	}

	public virtual void Set(string key, object v)
	{
		SetObject(key, v);
	}

	public virtual void SetObject(string key, object v)
	{
		kv[key] = JsonSerializer.Serialize(v);
		File.WriteAllLines(path, kv.Select(p => p.Key + "=" + p.Value));
	}

	private static object FromJson(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? l : (object)e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		case JsonValueKind.Array: return new UnityScript.Lang.Array(e.EnumerateArray().Select(FromJson));
		}
		return null;
	}
}
