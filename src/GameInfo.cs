/*
 * Holds game data records: NPC entries with costs and an owner count, web-loaded texture state,
 * event entries with up to three URLs and memos, notices, level values, social rewards and cHybrid
 * entries. cNpcInfo and cHybrid share one currency rule: CalcWealth picks Coin unless the coin
 * price is exactly zero, and then uses the second price with Snow.
 */
using UnityEngine;
using System;

[System.Serializable]
public class cNpcInfo
{
	public int iIndex;

	public int iKind;

	public string strName;

	public int iLevel;

	public string strLocalName;

	public string strTexName;

	public int iAniTexCount;

	public int iSkillTexCount;

	public cNpcUseTextures vUseTexture;

	public float fAniSpeed;

	public int iSkillDelay;

	public int iSkillPlayCount;

	public float fMoveSpeed;

	public int iCostCoin;

	public int iCostStar;

	public eWealthType eWealthType;

	public int iCost;

	public int iOwnerCount;

	public cNpcInfo()
	{
		float fdelay = 10f;
		this.strName = string.Empty;
		this.strLocalName = string.Empty;
		this.strTexName = string.Empty;
		this.fAniSpeed = 1f;
		// Truncating the float 10 gives a default delay of 10.
		this.iSkillDelay = (int)fdelay;
		this.iSkillPlayCount = 2;
		this.fMoveSpeed = 1f;
		this.eWealthType = eWealthType.WEALTH_TYPE_NONE;
	}

	/// <summary>
	/// Until this runs, the wealth type stays WEALTH_TYPE_NONE and iCost stays 0. For example,
	/// iCostCoin 0 with iCostStar 5 gives Snow and 5, and iCostCoin 300 gives Coin and 300.
	/// </summary>
	public virtual void CalcWealth()
	{
		if (this.iCostCoin == 0)
		{
			this.eWealthType = eWealthType.Snow;
			this.iCost = this.iCostStar;
		}
		else
		{
			this.eWealthType = eWealthType.Coin;
			this.iCost = this.iCostCoin;
		}
	}

	/// <summary>
	/// Arrange and DeArrange move iOwnerCount up and down by one with no bounds check.
	/// </summary>
	public virtual void Arrange()
	{
		this.iOwnerCount++;
	}

	public virtual void DeArrange()
	{
		this.iOwnerCount--;
	}
}

[System.Serializable]
public class WWW_Texture
{
	public eWWW_LOAD_STATE eState;

	public Texture2D Img;

	public string strUrl;

	public WWW_Texture()
	{
		this.eState = eWWW_LOAD_STATE.None;
		this.strUrl = string.Empty;
	}
}

[System.Serializable]
public class cEventer
{
	public int iIndex;

	public string strImgName;

	public WWW_Texture vTexInfo;

	public string[] strUrls;

	public string[] strMemo;

	public int iUrlUse;

	public cEventer()
	{
		this.iIndex = -1;
		this.strImgName = string.Empty;
		this.vTexInfo = new WWW_Texture();
		// Three slots each, all null until filled.
		this.strUrls = (string[])new string[3];
		this.strMemo = (string[])new string[3];
	}
}

[System.Serializable]
public class cNotice
{
	public string strImgName;

	public cNotice()
	{
		this.strImgName = string.Empty;
	}
}

[System.Serializable]
public class cLevelInfo
{
	public int iLevel;

	public int iExpNeed;

	public int iCoinReward;

	public int iLevelUpExp;
}

[System.Serializable]
public class cSocialRewardInfo
{
	public int point;

	public int coin;

	public int star;
}

[System.Serializable]
public class cHybrid
{
	public int iIndex;

	public int C;

	public int A;

	public int B;

	public int coin;

	public int snow;

	public int time;

	public int Cgrade;

	public int Agrade;

	public int Bgrade;

	public eWealthType eWealthType;

	public int Cost;

	public cHybrid()
	{
		// -1 marks fields not yet set.
		this.C = -1;
		this.A = -1;
		this.B = -1;
		this.coin = -1;
		this.snow = -1;
		this.time = -1;
		this.eWealthType = eWealthType.WEALTH_TYPE_NONE;
	}

	/// <summary>
	/// Only a coin value of exactly 0 selects Snow, so the unset default of -1 gives Coin with Cost
	/// -1.
	/// </summary>
	public virtual void CalcWealth()
	{
		if (this.coin == 0)
		{
			this.eWealthType = eWealthType.Snow;
			this.Cost = this.snow;
		}
		else
		{
			this.eWealthType = eWealthType.Coin;
			this.Cost = this.coin;
		}
	}
}
