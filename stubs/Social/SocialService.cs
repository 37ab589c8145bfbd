// Stand-in for the sign-in and social service behind HUDScript (Facebook login and friends, wall posts,
// KakaoTalk/e-mail/SMS invites, toasts, analytics log). Nobody is ever signed in: logins fail, friend
// lists are empty, posts are refused. Every request is recorded in Calls as "name(args)".
using System.Collections.Generic;

public static class SocialService
{
	public static readonly List<string> Calls = new List<string>();

	public static bool LoggedIn { get { return false; } }

	/// <summary>Records a request; false: not signed in, nothing done.</summary>
	public static bool Call(string request, params object[] args)
	{
		Calls.Add(request + "(" + string.Join(", ", args) + ")");
		return LoggedIn;
	}

	/// <summary>The signed-in user's friends as "name:id"; none.</summary>
	public static string[] Friends(bool force)
	{
		Call("Friends", force);
		return new string[0];
	}
}
