/*
 * Plain serializable records for daily rewards by level, day-count bonuses, and zoo grade counts;
 * none contain logic.
 */
using UnityEngine;
using System;

[System.Serializable]
public class cDayReward
{
	public int level;

	public int coin;
}

[System.Serializable]
public class cDayRewardBonus
{
	public int days;

	public int coinrate;

	public int star;
}

[System.Serializable]
public class cZooGradeCheck
{
	public int ilevel;

	public int idinocount;

	public int idinograde;

	public int iZonecount;

	public int ifoodcount;

	public int idecocount;
}
