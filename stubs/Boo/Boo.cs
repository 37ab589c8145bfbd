// Stand-in for Boo.Lang and Boo.Lang.Runtime (the runtime UnityScript code calls): only the members
// the project's files call, written from those calls.
using System;
using System.Collections;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNum(object o)
		{
			TypeCode c = Type.GetTypeCode(o.GetType());
			return c >= TypeCode.SByte && c <= TypeCode.Decimal;
		}

		public static object Coerce(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (t == typeof(string)) return v.ToString();
			if (t == typeof(UnityScript.Lang.Array) && v is IEnumerable) return new UnityScript.Lang.Array((IEnumerable)v);
			if (t.IsArray && v is IEnumerable) return new UnityScript.Lang.Array((IEnumerable)v).ToBuiltin(t.GetElementType());
			if (t.IsPrimitive && IsNum(v)) return Convert.ChangeType(v, t);
			return v;
		}

		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == b;
			if (IsNum(a) && IsNum(b))
			{
				if (Type.GetTypeCode(a.GetType()) <= TypeCode.UInt64 && Type.GetTypeCode(b.GetType()) <= TypeCode.UInt64)
					return Convert.ToInt64(a) == Convert.ToInt64(b);
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			}
			return a.Equals(b);
		}

		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool) return (bool)o;
			if (o is string) return ((string)o).Length != 0;
			return !IsNum(o) || Convert.ToDouble(o) != 0;
		}

		public static int UnboxInt32(object o) { return Convert.ToInt32(o); }
		public static long UnboxInt64(object o) { return Convert.ToInt64(o); }
		public static bool UnboxBoolean(object o) { return Convert.ToBoolean(o); }

		public static string op_Addition(string a, object b) { return a + b; }
		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(object a, string b) { return a + b; }
	}
}
