/*
 * Loads a two-way mapping between strings and numeric keys from StrKey.csv into one shared
 * Hashtable. init must run before To or From can return anything but their input.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public static class StrKey
{
    public static System.Collections.Hashtable table;
    static StrKey()
    {
        StrKey.table = new System.Collections.Hashtable();
    }
    /// <summary>
    /// Rows 0-5 are skipped; row 6 gets key 1, row 7 key 2, and so on, using the first column. Keys
    /// are stored as long, so a lookup must pass a boxed long to match.
    /// </summary>
    public static void init()
    {
        System.IO.Stream stream = scPackageSystem.OpenStreamSync("StrKey.csv");
        UnityScript.Lang.Array rows = sUtility.ReadCSV(stream);
        {
            int row = 6;
            if (row < rows.length)
            {
                do
                {
                    object item = rows[row];
                    if (!(item is UnityScript.Lang.Array))
                        item = RuntimeServices.Coerce(item, typeof(UnityScript.Lang.Array));
                    UnityScript.Lang.Array cols = (UnityScript.Lang.Array)item;
                    long k = row - 5;
                    object s = cols[0];
                    StrKey.table[k] = s;
                    StrKey.table[s] = k;
                }
                while (++row < rows.length);
            }
        }
    }
    public static object To(object s)
    {
        object c = StrKey.table[s];
        if (null == c)
            caltetix.Utility.sLog2.dbgln(new object[] { "unknown StrKey.To", s, c });
        // Falls back to the input when the entry is missing or converts to false.
        return (!RuntimeServices.ToBool(c) ? s : c);
    }
    public static object From(object k)
    {
        object c = StrKey.table[k];
        if (null == c)
            caltetix.Utility.sLog2.dbgln(new object[] { "unknown StrKey.From", k, c });
        return (!RuntimeServices.ToBool(c) ? k : c);
    }
} // class StrKey
