using UnityEngine;

/// <summary>
/// The delegate types the UnityScript compiler made for the scripts' function values.
/// </summary>
public static class CompilerGenerated
{
	public delegate void bj(cZoneLocker a);
	public delegate void bo(long a, int b, int c);
	public delegate void bp(cNpcObject a);
	public delegate void bq(cNpcObject a, int b);
	public delegate void br(int a, bool b);
	public delegate void bs(cArrangeObject a);
	public delegate Texture2D bt(cArrangeObject a, cArrangeObjectInfo b);
	public delegate void bu(string a);
	public delegate void bz(UnityScript.Lang.Array a, object b);
}
