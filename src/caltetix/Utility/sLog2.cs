/*
 * Appends numbered, tagged lines to log.txt under Unity's persistent data path. The dbg, wrn and
 * err levels also echo each line to the Unity console at the matching severity. A line reads as
 * id:seconds:tag: followed by tab-separated values or space-separated hex bytes. The file is
 * created, replacing any existing one, before the class is first used.
 */
using UnityEngine;
using System.IO;

namespace caltetix.Utility {
  public static class sLog2 {
    private static TextWriter logw = File.CreateText(Application.persistentDataPath + "/log.txt");
    private static long logid = 0;
    private static long ts = System.DateTime.Now.ToFileTimeUtc();

    public static void writeln(string s) {
      logw.WriteLine(s);
      // Flushing after every line keeps the file complete if the app stops without closing the
      // writer.
      logw.Flush();
    }

    /// <summary>
    /// Counts seconds since class initialization: FILETIME ticks are 100 ns, so 20,000,000 ticks
    /// give 2.0.
    /// </summary>
    public static double sec() { return (System.DateTime.Now.ToFileTimeUtc() - ts) * 1.0e-7; }

    public static string tolog(string c, string s) {
      logid++;
      return string.Format("{0}:{1}:{2}: {3}", logid, sec(), c, s);
    }

    public static string tostring(object[] a) {
      string s = string.Empty;
      foreach (object o in a) s += "\t" + (o != null ? o.ToString() : "<null>");
      return s;
    }

    public static string tostring(byte[] a) {
      string s = string.Empty;
      foreach (byte b in a) s += " " + b.ToString("X2");
      return s;
    }

    public static void logln(params object[] a) {
      string s = tolog("log", tostring(a));
      writeln(s);
    }

    public static void logln(byte[] a) {
      string s = tolog("log", tostring(a));
      writeln(s);
    }

    public static void dbgln(params object[] a) {
      string s = tolog("dbg", tostring(a));
      writeln(s);
      Debug.Log(s);
    }

    public static void dbgln(byte[] a) {
      string s = tolog("dbg", tostring(a));
      writeln(s);
      Debug.Log(s);
    }

    public static void wrnln(params object[] a) {
      string s = tolog("wrn", tostring(a));
      writeln(s);
      Debug.LogWarning(s);
    }

    public static void wrnln(byte[] a) {
      string s = tolog("wrn", tostring(a));
      writeln(s);
      Debug.LogWarning(s);
    }

    public static void errln(params object[] a) {
      string s = tolog("err", tostring(a));
      writeln(s);
      Debug.LogError(s);
    }

    public static void errln(byte[] a) {
      string s = tolog("err", tostring(a));
      writeln(s);
      Debug.LogError(s);
    }


  }
}
