/*
 * The array overloads wrap an object[] as a UnityScript Array, use offset 0, the full length and a
 * tab delimiter, coerce the formatter to ICallable, and pass everything to the six-argument
 * tostring, writeln or debugtext. Every writeln path ends in log, which hands one string to
 * sLog2.logln. debugtext sends its text to sLog2.errln and then to the HUD.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using caltetix.Utility;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Logging helpers; writeln formats text that log writes to log.txt through sLog2, while
/// debugtext reports through sLog2 and the HUD.
/// </summary>
[Serializable]
public static class sLog
{
    public static void log(object s)
    {
        sLog2.logln(new object[] { s });
    }

    /// <summary>
    /// A null value, or any other that RuntimeServices.ToBool judges false, prints as &lt;nil&gt;.
    /// </summary>
    public static string tolog(object s)
    {
        if (RuntimeServices.ToBool(s))
        {
            return s.ToString();
        }
        return "<nil>";
    }

    /// <summary>
    /// Builds s followed by the elements from offset to offset + length - 1, with deli before every
    /// element except the first when s is empty. For example, s = ids, elements 1 and null, a comma
    /// as deli and no formatter give ids,1,&lt;nil&gt;; with s null the result is 1,&lt;nil&gt;.
    /// </summary>
    public static string tostring(string s, Array a, long offset, long length, string deli, ICallable fmtfn)
    {
        string text = (string.IsNullOrEmpty(s) ? string.Empty : s);
        for (long i = offset; i < offset + length; i = i + 1)
        {
            if (i > offset || !string.IsNullOrEmpty(s))
            {
                text = RuntimeServices.op_Addition(text, deli);
            }
            object t_;
            // A formatter receives every element, null included, so the <nil> text is used only
            // when there is no formatter.
            if (fmtfn != null)
            {
                t_ = fmtfn.Call(new object[1]
                {
                    a[(int)i]
                });
            }
            else if (RuntimeServices.EqualityOperator(null, a[(int)i]))
            {
                t_ = "<nil>";
            }
            else
            {
                t_ = a[(int)i].ToString();
            }
            text = RuntimeServices.op_Addition(text, t_);
        }
        return text;
    }

    public static string tostring(object[] a, object fmtfn)
    {
        Array a2 = (Array)(System.Array)a;
        long offset = 0L;
        long length = a.Length;
        string deli = "\t";
        object o = fmtfn;
        if (!(fmtfn is ICallable))
        {
            o = RuntimeServices.Coerce(o, typeof(ICallable));
        }
        return tostring(null, a2, offset, length, deli, (ICallable)o);
    }

    public static string tostring(object[] a)
    {
        return tostring(a, null);
    }

    public static void writeln(object s)
    {
        string s2 = tolog(s);
        log(s2);
    }

    public static void writeln(string s, Array a, long offset, long length, string deli, ICallable fmtfn)
    {
        object s2 = tostring(s, a, offset, length, deli, fmtfn);
        writeln(s2);
    }

    public static void writeln(object[] a, object fmtfn)
    {
        Array a2 = (Array)(System.Array)a;
        long offset = 0L;
        long length = a.Length;
        string deli = "\t";
        object o = fmtfn;
        if (!(fmtfn is ICallable))
        {
            o = RuntimeServices.Coerce(o, typeof(ICallable));
        }
        writeln(null, a2, offset, length, deli, (ICallable)o);
    }

    public static void writeln(params object[] a)
    {
        writeln(a, null);
    }

    /// <summary>
    /// Each byte becomes two uppercase hex digits through gs, joined by spaces; bytes 10 and 255
    /// log as 0A FF.
    /// </summary>
    public static void writeln(byte[] a)
    {
        writeln(null, (Array)(System.Array)a, 0L, (long)a.Length, " ", new ByteFormatCallable(gs));
    }

    public static void debugtext(object s)
    {
        string text = tolog(s);
        // The error channel gets the text even when no HUD is present.
        sLog2.errln(new object[1]
        {
            text
        });
        // GameObject.Find returns null when no "HUDManager" exists, and GetComponent is then
        // skipped.
        GameObject hudObject = GameObject.Find("HUDManager");
        HUDScript hUDScript = (hudObject != null) ? (HUDScript)hudObject.GetComponent("HUDScript") : null;
        if ((bool)hUDScript)
        {
            hUDScript.SetDebugText(text);
        }
    }

    public static void debugtext(string s, Array a, long offset, long length, string deli, ICallable fmtfn)
    {
        object s2 = tostring(s, a, offset, length, deli, fmtfn);
        debugtext(s2);
    }

    public static void debugtext(object[] a, object fmtfn)
    {
        Array a2 = (Array)(System.Array)a;
        long offset = 0L;
        long length = a.Length;
        string deli = "\t";
        object o = fmtfn;
        if (!(fmtfn is ICallable))
        {
            o = RuntimeServices.Coerce(o, typeof(ICallable));
        }
        debugtext(null, a2, offset, length, deli, (ICallable)o);
    }

    public static void debugtext(params object[] a)
    {
        debugtext(a, null);
    }

    internal static string gs(byte b)
    {
        return b.ToString("X2");
    }
}
