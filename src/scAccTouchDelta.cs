/*
 * Records the last ten horizontal and vertical movement deltas in two ring buffers and averages
 * them. Each Add overwrites the oldest slot and wraps its index at 10. The averages always divide
 * by ten, so after Clear followed by three AddX(1.0) calls the X average is 0.3. InversDelta flips
 * and damps the stored deltas only once, until ClearInvers arms it again.
 */
using System;
using UnityEngine;

[Serializable]
public static class scAccTouchDelta
{
    public static int iCurrentIndexX;
    public static int iCurrentIndexY;
    public static float[] fMoveDeltaX = new float[10];
    public static float[] fMoveDeltaY = new float[10];
    public static bool bInvers;
	public static void ClearInvers()
	{
		bInvers = false;
	}
	public static void InversDelta()
	{
		if(bInvers)
			return;
		// Each sample becomes -0.2 times itself, so 5.0 becomes -1.0 and the average reverses
		// direction at a fifth of its size.
		for( int i = 0; i < 10; i++ )
		{
			fMoveDeltaX[ i ] = -fMoveDeltaX[ i ] * 0.2f;
			fMoveDeltaY[ i ] = -fMoveDeltaY[ i ] * 0.2f;
		}
		bInvers = true;
	}
    public static void Clear()
    {
        for( int i = 0; i < 10; i++ )
        {
            fMoveDeltaX[ i ] = 0;
            fMoveDeltaY[ i ] = 0;
        }
        // Clear leaves bInvers unchanged.
        iCurrentIndexX = 0;
        iCurrentIndexY = 0;
    }
    public static void AddX( float fdelta )
    {
        fMoveDeltaX[ iCurrentIndexX ] = fdelta;
        iCurrentIndexX++;
        if( 10 <= iCurrentIndexX )
            iCurrentIndexX = 0;
    }
    public static void AddY( float fdelta )
    {
        fMoveDeltaY[ iCurrentIndexY ] = fdelta;
        iCurrentIndexY++;
        if( 10 <= iCurrentIndexY )
            iCurrentIndexY = 0;
    }
    public static float GetAverageDeltaX()
    {
        float fAver = 0;
        for( int i = 0; i < 10; i++ )
        {
            fAver += fMoveDeltaX[ i ];
        }
        fAver *= 0.1f;
        return fAver;
    }
    public static float GetAverageDeltaY()
    {
        float fAver = 0;
        for( int i = 0; i < 10; i++ )
        {
            fAver += fMoveDeltaY[ i ];
        }
        fAver *= 0.1f;
        return fAver;
    }
}
