/*
 * Queues callbacks from any caller and runs them later, in order, each time dispatch is called; a
 * callback that throws is reported through sLog.debugtext and the rest still run.
 */
using System;
using System.Collections;

[Serializable]
public static class sWorker
{
    public static int i;

    public static Queue q = new Queue();

    public static void push(EventCallback t)
    {
        sWorker.q.Enqueue(t);
    }

    public static void push(Boo.Lang.ICallable f)
    {
        EventCallback functionCallback = new FunctionCallback(f);
        sWorker.push(functionCallback);
    }

    public static void dispatch()
    {
        // The count is taken first, so callbacks queued during dispatch wait for the next call.
        int count = sWorker.q.Count;
        while (count-- != 0)
        {
            object obj = sWorker.q.Dequeue();
            if (!(obj is EventCallback))
            {
                obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(EventCallback));
            }
            EventCallback callback = (EventCallback)obj;
            try
            {
                callback.invoke();
            }
            catch (Exception ex)
            {
                sLog.debugtext(ex);
            }
        }
    }
}
