/*
 * Keeps an ordered list of listeners and calls each of them, in the order they were added, with
 * whatever arguments an invoke overload receives. Boo callables are wrapped in FunctionCallback
 * and delegates in CallableHandler before being added. add and remove(object) never edit the list
 * in place; they assign a fresh copy to cbs. Each invoke walks the array that cbs held when it
 * started, so a listener that adds or removes listeners during an invoke changes only later
 * invokes. An exception from one listener is logged through sLog and the loop moves on, and the
 * invoke overloads, from none to twenty arguments, differ only in how many values they log and
 * pass on.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable()]
public class EventMulticaster
{
	/// <summary>
	/// When null or empty, invoke writes no log line. Otherwise each invoke logs "invoke", this
	/// name and then its arguments.
	/// </summary>
	public string name;
	/// <summary>
	/// Listener list, kept in add order. add and remove(object) assign a new array here rather than
	/// changing the old one, so an enumerator already taken over the old array keeps a stable view.
	/// </summary>
	public UnityScript.Lang.Array cbs;

	/// <summary>
	/// False on every new instance, so each constructor's check always passes and cbs always starts
	/// as an empty list. No other member of this class reads it.
	/// </summary>
	private bool initialized;

	/// <summary>
	/// Unnamed multicaster. name is left null, so invoke calls listeners without writing a log line
	/// until name is assigned.
	/// </summary>
	public EventMulticaster()
	{
		if (!(initialized))
		{
			this.cbs = new UnityScript.Lang.Array();
			initialized = true;
		}
		this.name = null;
	}

	/// <summary>
	/// Named multicaster. For example, with name "onHit", invoke(5) logs the entries "invoke",
	/// "onHit", 5 before calling the listeners.
	/// </summary>
	public EventMulticaster(string name)
	{
		if (!(initialized))
		{
			this.cbs = new UnityScript.Lang.Array();
			initialized = true;
		}
		this.name = name;
	}

	/// <summary>
	/// Copies the list first and appends to the copy, after every listener already registered. An
	/// invoke that is already looping finishes over the old contents.
	/// </summary>
	public virtual void add(EventCallback cb)
	{
		cbs = new UnityScript.Lang.Array(cbs);
		cbs.Add(cb);
	}

	public virtual void remove(object cb)
	{
		// Works on a copy like add. An invoke already looping over the old array still calls cb
		// this round, and only the next invoke skips it.
		cbs = new UnityScript.Lang.Array(cbs);
		cbs.Remove(cb);
	}

	/// <summary>
	/// Wraps f so it can sit in the list. remove(ICallable) later finds the wrapper by comparing
	/// its action with the callable it is given.
	/// </summary>
	public virtual void add(ICallable f)
	{
		this.add(new FunctionCallback(f));
	}

	/// <summary>
	/// The delegate is wrapped in CallableHandler, and that wrapper is passed to whichever add
	/// overload matches its type.
	/// </summary>
	public virtual void add(System.Delegate f)
	{
		this.add(new CallableHandler(f));
	}

	/// <summary>
	/// Adds f to m and returns that same m, so m += f keeps the existing multicaster and its
	/// listeners rather than building a new one. A null m throws NullReferenceException at m.add.
	/// </summary>
	public static EventMulticaster operator +(EventMulticaster m, System.Delegate f)
	{
		m.add(f);
		return m;
	}

	/// <summary>
	/// Removes at most one listener: the first FunctionCallback in list order whose action equals f
	/// under Boo's equality operator. If f was added twice, it takes two calls to remove both.
	/// </summary>
	public virtual void remove(ICallable f)
	{
		// The enumerator covers the array present now. The remove below swaps in a copy, so this
		// loop is not disturbed, and it stops right after the removal anyway.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			// Entries that are not FunctionCallback are run through Boo coercion to
			// FunctionCallback before the comparison.
			if (!((cbf is FunctionCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(FunctionCallback));
			}
			// The null check skips an entry whose coercion produced null. Only a non-null entry
			// has its action compared with f.
			if (cbf != null && RuntimeServices.EqualityOperator(((FunctionCallback)cbf).action, f))
			{
				// Goes through remove(object), so cbs is replaced by a copy without this entry
				// rather than edited while it is being enumerated.
				this.remove(((FunctionCallback)cbf));
				UnityRuntimeServices.Update(enumerator, ((FunctionCallback)cbf));
				// Stopping after the first match leaves any later registrations of the same
				// callable in place.
				break;
			}
		}
	}

	/// <summary>
	/// Zero-argument event. Each listener's invoke gets an empty params array. An ArgCallback
	/// therefore calls its delegate with only its bound args as the first parameter, and any
	/// further parameters are left null.
	/// </summary>
	public virtual void invoke()
	{
		// The log line is written before any listener runs, so it appears even when every listener
		// later throws.
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name });
		}
		// Captures the current cbs. A listener that calls add or remove replaces cbs, but this
		// loop keeps walking the array it started with, so a listener added now first runs on the
		// next invoke.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			// Entries that are not EventCallback are run through Boo coercion first, so the cast
			// below has a chance to succeed.
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			// The cast and the call are inside the try, so a null entry, a failed cast or a
			// throwing listener is logged and the loop goes on to the next listener. An exception
			// from the coercion above is outside this try and ends the invoke.
			try
			{
				((EventCallback)cbf).invoke();
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				// Errors go to sLog.debugtext instead of propagating, so the caller of invoke
				// never sees a listener's exception, and the listeners after it still run.
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// a1 is passed on unchanged and is also logged after name. A FunctionCallback listener hands
	/// its callable a one-element array holding a1.
	/// </summary>
	public virtual void invoke(object a1)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// Example: an ArgCallback whose delegate takes (Array, int) builds all = [args, a1, a2]. The
	/// delegate has two parameters, so a1 is coerced to int and a2 is dropped.
	/// </summary>
	public virtual void invoke(object a1, object a2)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// An ArgCallback whose delegate has six parameters gets args, then a1 to a4, and null for its
	/// sixth parameter, because only five values are supplied.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// With name set, the log entry has seven elements: "invoke", name, then a1 to a5.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4, object a5)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// The loop is the same as in the shorter forms. Only the argument count passed to sLog.writeln
	/// and to each listener's invoke changes.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// Listeners run one after another on the calling thread. Each listener receives the same ten
	/// values in the same order, so a change one listener makes to a shared argument object is
	/// visible to the listeners after it.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// An ArgCallback passes these thirteen values after its bound args, so its delegate needs
	/// fourteen parameters to receive them all.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// A FunctionCallback listener hands its callable a sixteen-element array with a1 first.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// Twenty arguments is the largest fixed form here. With name set, the log entry holds 22
	/// elements.
	/// </summary>
	public virtual void invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20)
	{
		if (!(string.IsNullOrEmpty(name)))
		{
			sLog.writeln(new object[] { "invoke", name, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20 });
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cbs);
		while (enumerator.MoveNext())
		{
			object cbf;
			cbf = enumerator.Current;
			if (!((cbf is EventCallback)))
			{
				cbf = RuntimeServices.Coerce(cbf, typeof(EventCallback));
			}
			try
			{
				((EventCallback)cbf).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20);
				UnityRuntimeServices.Update(enumerator, ((EventCallback)cbf));
			}
			catch (System.Exception err)
			{
				sLog.debugtext(err);
				continue;
			}
		}
	}

	/// <summary>
	/// Has an empty body, so calling it leaves cbs and name unchanged.
	/// </summary>
	public virtual void Main()
	{
	}
}
