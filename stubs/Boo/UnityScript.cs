// Stand-in for UnityScript.Lang (UnityScript's Array and loop helpers): only the members the
// project's files call, written from those calls.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array(params object[] items) { InnerList.AddRange(items); }
		public Array(IEnumerable items) { foreach (object o in items) InnerList.Add(o); }

		public object this[int i] { get { return InnerList[i]; } set { InnerList[i] = value; } }

		public int length { get { return Count; } }

		public int Add(object o) { return InnerList.Add(o); }
		public int push(object o) { InnerList.Add(o); return Count; }
		public void Remove(object o) { InnerList.Remove(o); }
		public System.Array ToBuiltin(Type t) { return InnerList.ToArray(t); }

		public static implicit operator Array(System.Array a) { return a == null ? null : new Array(a); }
	}

	// A loop over a list walks it by index, so Update can write the loop variable back.
	public static class UnityRuntimeServices
	{
		class ListEnumerator : IEnumerator
		{
			public IList l;
			public int i = -1;
			public bool MoveNext() { return ++i < l.Count; }
			public object Current { get { return l[i]; } }
			public void Reset() { i = -1; }
		}

		public static IEnumerator GetEnumerator(object o)
		{
			if (o is IList) return new ListEnumerator { l = (IList)o };
			return o == null ? new object[0].GetEnumerator() : ((IEnumerable)o).GetEnumerator();
		}

		public static void Update(IEnumerator e, object v)
		{
			ListEnumerator le = e as ListEnumerator;
			if (le != null) le.l[le.i] = v;
		}

		public static Type GetTypeOf(object o) { return o.GetType(); }
	}

	public delegate object BuiltinFunction(object arg);
}
