using System;
using System.Collections.Generic;

/// <summary>
/// Timed callbacks, run by Dispatch each frame once their time (ms on sUtility.Milli's clock) has
/// come. SetDelay is also called from socket threads, so the list is locked.
/// </summary>
public static class sTimer
{
	public class Element
	{
		public long t;
		public Action f;
	}

	private static List<Element> q = new List<Element>();

	private static Element Add(long t, Action f)
	{
		Element e = new Element();
		e.t = t;
		e.f = f;
		lock (q) q.Add(e);
		return e;
	}

	public static void SetDelay(long ms, ArgCallback cb)
	{
		Add(sUtility.Milli() + ms, () => cb.invoke());
	}

	/// <summary>
	/// timeSec is absolute, on sUtility.Sec's base.
	/// </summary>
	public static Element Set(long timeSec, Action f)
	{
		return Add(timeSec * 1000, f);
	}

	public static void KillDo(Element e)
	{
		lock (q) q.Remove(e);
	}

	public static long Remain_Sec(Element e)
	{
		return (e.t - sUtility.Milli()) / 1000;
	}

	public static void Dispatch()
	{
		long now = sUtility.Milli();
		List<Element> due;
		lock (q)
		{
			due = q.FindAll(e => e.t <= now);
			q.RemoveAll(e => e.t <= now);
		}
		foreach (Element e in due)
		{
			// A failing callback is logged and the others still run, as in sWorker.
			try
			{
				e.f();
			}
			catch (Exception ex)
			{
				caltetix.Utility.sLog2.errln(ex);
			}
		}
	}
}
