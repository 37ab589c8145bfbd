using System;
using System.Reflection;
using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// A listener EventMulticaster and sWorker can hold; invoke takes any number of arguments.
/// </summary>
[Serializable]
public class EventCallback
{
	public virtual void invoke(params object[] a)
	{
	}
}

/// <summary>
/// Calls a Boo callable with the invoke arguments.
/// </summary>
[Serializable]
public class FunctionCallback : EventCallback
{
	public ICallable action;

	public FunctionCallback(ICallable f)
	{
		action = f;
	}

	public override void invoke(params object[] a)
	{
		action.Call(a);
	}
}

/// <summary>
/// Calls a delegate with the bound args first, then the invoke arguments; arguments past the
/// delegate's parameters are dropped, missing ones are null, the rest are coerced to the types.
/// </summary>
[Serializable]
public class ArgCallback : EventCallback
{
	public UnityScript.Lang.Array args;
	public Delegate f;

	public ArgCallback(UnityScript.Lang.Array args, Action<UnityScript.Lang.Array> f) : this(args, (Delegate)f)
	{
	}

	public ArgCallback(System.Array args, Action<UnityScript.Lang.Array, object> f) : this(args, (Delegate)f)
	{
	}

	public ArgCallback(System.Array args, Func<UnityScript.Lang.Array, object, object> f) : this(args, (Delegate)f)
	{
	}

	public ArgCallback(UnityScript.Lang.Array args, Delegate f)
	{
		this.args = args;
		this.f = f;
	}

	public override void invoke(params object[] a)
	{
		object[] all = new object[a.Length + 1];
		all[0] = args;
		a.CopyTo(all, 1);
		Call(f, all);
	}

	public static object Call(Delegate f, object[] a)
	{
		ParameterInfo[] p = f.Method.GetParameters();
		object[] v = new object[p.Length];
		for (int i = 0; i < p.Length && i < a.Length; i++)
		{
			v[i] = RuntimeServices.Coerce(a[i], p[i].ParameterType);
		}
		return f.Method.Invoke(f.Target, BindingFlags.DoNotWrapExceptions, null, v, null);
	}
}
