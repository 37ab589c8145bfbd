/*
 * Event handling runs through one shared dictionary, ms, which maps each event name to its list of
 * handlers. add appends a handler to a fresh copy of the stored list, while remove edits the
 * stored list itself. The invoke overloads run handlers at once with zero to four arguments. The
 * post overloads wrap the matching invoke in a callable and push it to sWorker, so it runs later.
 * Every path coerces the event object to string before it looks up the name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Named events mapped to their handler lists; names are coerced to string.
/// </summary>
[Serializable]
public static class sEventManager
{
    /// <summary>
    /// Keys are event names after coercion to string, and values hold handlers in the order they
    /// were added; this map is the only state the class keeps.
    /// </summary>
    public static Dictionary<string, Array> ms = new Dictionary<string, Array>();

    /// <summary>
    /// Unknown names get an empty list, which is stored, so lookups also create entries.
    /// </summary>
    public static Array _get(string e)
    {
        Array value = null;
        // TryGetValue finds the list in a single lookup, so the list is created and stored only
        // when the name is missing.
        if (!sEventManager.ms.TryGetValue(e, out value))
        {
            value = new Array();
            sEventManager.ms[e] = value;
        }
        return value;
    }

    /// <summary>
    /// add does not check for duplicates, so adding the same handler twice stores it twice and
    /// invoke then calls it twice.
    /// </summary>
    public static void add(object e, ICallable h)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        // A copy takes the new handler, so an invoke already looping finishes over the old list.
        Array handlers = new Array(sEventManager._get((string)o));
        handlers.Add(h);
        // Writing the copy back replaces the dictionary entry, so later lookups see the new list
        // while any reference taken earlier still holds the old one.
        sEventManager.ms[(string)o] = handlers;
    }

    public static void remove(object e, ICallable h)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        // Removing a handler that was never added does nothing.
        sEventManager._get((string)o).Remove(h);
    }

    /// <summary>
    /// Calls each handler in order of adding, with no arguments.
    /// </summary>
    public static void invoke(object e)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        // The list is fetched once, before the loop, so a handler that adds another handler during
        // this call does not run the new one until the next invoke.
        Array handlers = sEventManager._get((string)o);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(handlers);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is ICallable))
            {
                current = RuntimeServices.Coerce(current, typeof(ICallable));
            }
            ICallable callable = (ICallable)current;
            // If a handler throws, the exception leaves the loop, and the handlers after it get no
            // call for this event.
            callable.Call(new object[0]);
            // Writes the handler back into the list through the enumerator after it is called.
            UnityRuntimeServices.Update(enumerator, callable);
        }
    }

    /// <summary>
    /// This overload and the ones after it differ only in the length of the argument array; for
    /// example, invoke("x", 5) calls each handler with the single argument 5.
    /// </summary>
    public static void invoke(object e, object a)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        Array handlers = sEventManager._get((string)o);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(handlers);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is ICallable))
            {
                current = RuntimeServices.Coerce(current, typeof(ICallable));
            }
            ICallable callable = (ICallable)current;
            callable.Call(new object[1] { a });
            UnityRuntimeServices.Update(enumerator, callable);
        }
    }

    public static void invoke(object e, object a, object b)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        Array handlers = sEventManager._get((string)o);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(handlers);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is ICallable))
            {
                current = RuntimeServices.Coerce(current, typeof(ICallable));
            }
            ICallable callable = (ICallable)current;
            callable.Call(new object[2] { a, b });
            UnityRuntimeServices.Update(enumerator, callable);
        }
    }

    public static void invoke(object e, object a, object b, object c)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        Array handlers = sEventManager._get((string)o);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(handlers);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is ICallable))
            {
                current = RuntimeServices.Coerce(current, typeof(ICallable));
            }
            ICallable callable = (ICallable)current;
            callable.Call(new object[3] { a, b, c });
            UnityRuntimeServices.Update(enumerator, callable);
        }
    }

    public static void invoke(object e, object a, object b, object c, object d)
    {
        object o = e;
        if (!(e is string))
        {
            o = RuntimeServices.Coerce(o, typeof(string));
        }
        Array handlers = sEventManager._get((string)o);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(handlers);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is ICallable))
            {
                current = RuntimeServices.Coerce(current, typeof(ICallable));
            }
            ICallable callable = (ICallable)current;
            callable.Call(new object[4] { a, b, c, d });
            UnityRuntimeServices.Update(enumerator, callable);
        }
    }

    /// <summary>
    /// Defers the invoke to the next sWorker.dispatch; the arguments are captured now and read when
    /// it runs.
    /// </summary>
    public static void post(object e)
    {
        // The delegate captures e and any arguments, but invoke looks up the handler list only
        // when it runs. Handlers added between post and that run are therefore included.
        ICallable f = new ActionCallable(delegate
        {
            sEventManager.invoke(e);
        });
        // push only queues the callable, so post returns before any handler has run.
        sWorker.push(f);
    }

    public static void post(object e, object a)
    {
        ICallable f = new ActionCallable(delegate
        {
            sEventManager.invoke(e, a);
        });
        sWorker.push(f);
    }

    public static void post(object e, object a, object b)
    {
        ICallable f = new ActionCallable(delegate
        {
            sEventManager.invoke(e, a, b);
        });
        sWorker.push(f);
    }

    public static void post(object e, object a, object b, object c)
    {
        ICallable f = new ActionCallable(delegate
        {
            sEventManager.invoke(e, a, b, c);
        });
        sWorker.push(f);
    }

    public static void post(object e, object a, object b, object c, object d)
    {
        ICallable f = new ActionCallable(delegate
        {
            // All four arguments are captured as they are now, so an argument object that changes
            // before the queued call runs is seen in its changed state.
            sEventManager.invoke(e, a, b, c, d);
        });
        sWorker.push(f);
    }
}
