using UnityEngine;

/// <summary>
/// The game's Java plugin class on Android: billing and local notifications.
/// </summary>
public static class scAndroidJava
{
	private static AndroidJavaClass jc;

	public static void init()
	{
		jc = new AndroidJavaClass("com.example.parkgame.GamePlugin");
	}

	public static AndroidJavaClass GetClass()
	{
		return jc;
	}
}
