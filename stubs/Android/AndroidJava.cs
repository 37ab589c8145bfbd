// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass): no Java runs here.
// Every CallStatic is recorded in Calls as { method, args... }. Billing answers unpaid.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<object[]> Calls = new List<object[]>();

		public void CallStatic(string method, params object[] args)
		{
			var call = new List<object> { method };
			call.AddRange(args);
			Calls.Add(call.ToArray());
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			CallStatic(method, args);
			object answer;
			if (method == "g_PurchaseResult") answer = new string[] { "RESULT_USER_CANCELED", "", "", "" };
			else if (method == "g_PurchaseResulttstore") answer = "DlgPurchaseCancel";
			else answer = typeof(T) == typeof(string[]) ? (object)new string[0] : "";
			return (T)answer;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
