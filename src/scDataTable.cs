using Boo.Lang;
using UnityEngine;
using System;
using System.IO;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Static tables of game data. init fills them from CSV files through scPackageSystem.ReadCSVObj,
/// and the rest of the game reads them through the getters below. Each reader calls Add on its
/// SortedDictionary, so a repeated index in a file, or a second call to init, throws
/// ArgumentException.
/// </summary>
[System.Serializable]public static class scDataTable{
	/// <summary>
	/// Row counts per arrange kind, set by ReadData from the length of each Doc table. LanguageSet
	/// uses them as loop bounds over consecutive ids.
	/// </summary>
	public static int iArrangeTableCountDino ;	public static int iArrangeTableCountFood ;	public static int iArrangeTableCountFaci ;	public static int iArrangeTableCountDeco ;	public static int iArrangeTableCountRoad ;	public static int iArrangeTableCountRiver ;
	/// <summary>
	/// Holds every arrange object from all Doc files, keyed by itypeid, so ids must be unique
	/// across the dino, food, deco and road tables.
	/// </summary>
	public static int iArrangeTableCountWall ;	public static Texture2D tNoneTexture ;	public static SortedDictionary<int, cArrangeObjectInfo>  scArrangeObjInfos=(new SortedDictionary<int, cArrangeObjectInfo>());


	public static SortedDictionary<int, cZoneOpenInfo> scZoneOpenInfo = (new SortedDictionary<int, cZoneOpenInfo>());
	public static int iNpcGuestCount ;
	public static int iNpcStaffCount ;
	/// <summary>
	/// Maps an NPC strTexName to its cNpcUseTextures, so NPCs sharing a texture name share one set
	/// of texture arrays.
	/// </summary>
	public static Hashtable shNpcTextures= new Hashtable();
	public static SortedDictionary<int, cNpcInfo>  scNpcInfos = new SortedDictionary<int, cNpcInfo>();
	public static SortedDictionary<int, cEventer>  scEventers  = new SortedDictionary<int, cEventer>();
	public static SortedDictionary<int, cLevelInfo> scLevelInfos = new SortedDictionary<int, cLevelInfo>();
	public static int iEventerCount ;
	public static SortedDictionary<int, cHybrid>  scHybrids = new SortedDictionary<int, cHybrid>();
	public static int iMaxLevel ;
	public static int iHybridsCount ;
    #region 공지
    public static Texture2D NoticeImg = null;
    #endregion
    #region switch.csv 데이터

    [System.Serializable]
    public class cCashInfo
    {
        public int iIndex;
        public int iCoin;
        public int iStar;
        public float fValue;
        public float fDiscount;
        public string sProductid;
        public string sitemscript;
    }

    #endregion

	#region 언어 설정 

	/// <summary>
	/// Loaded from the "lang" ini in init; its "lang" and "sound" entries choose the language
	/// tables and the HUD sound mode.
	/// </summary>
	public static IniFile InitLang = new IniFile();
	/// <summary>
	/// url and wwwfile are shared scratch state for MakePersistentFilePath, overwritten on each
	/// call.
	/// </summary>
	public static WWW wwwfile = null;
	public static string url = String.Empty;
	public static string sLang = ("NULL");
	public static string sSound = ("NULL");
	#endregion

	#region 데이터 파일 경로
	/// <summary>
	/// Row lists kept in file order and read by position through the GetCashInfo, GetDayReward,
	/// GetDayRewardBonus and GetZooGradeCheck accessors.
	/// </summary>
	public static string filePath = String.Empty;	public static UnityScript.Lang.Array aCashInfos ;	public static UnityScript.Lang.Array acDayRewards ;	public static UnityScript.Lang.Array acDayRewardBonus ;	public static UnityScript.Lang.Array SocialV ;	public static UnityScript.Lang.Array aZooGradeChecks ;	public static int iZooGradeCheckC ;
	#endregion



	#region 데이터 테이블 외부 참조용 함수
	public static string GetURLAddress(string filename )
	{
		// Prefixes the file name with the configured resource URL; no separator is added, so
		// resourceurl must end with one.
		return g.DevCfg.resourceurl + filename;
	}

	public static cHybrid GetHybrid(int iIndex)
    {
    	cHybrid kHybrids = null;
    	// TryGetValue leaves kHybrids null when the index is absent, so callers get null rather
    	// than an exception.
    	scHybrids.TryGetValue(iIndex, out kHybrids);
    	return kHybrids;
    }

	public static int GetHybridsCount()
	{
		return iHybridsCount;
	}

    //지역 정보 얻기
    public static cLevelInfo GetLevelInfo(int iLevel)
    {
    	cLevelInfo sLevelInfo = null;
    	scLevelInfos.TryGetValue(iLevel, out sLevelInfo);
    	return sLevelInfo;
    }
	//최대 레벨 값 얻기
	public static int GetMaxLevel()
	{
		return iMaxLevel;
	}

	//이벤트 정보 얻기
	public static cEventer GetEventer(int iIndex)
	{
		cEventer kEventer = null;
		scEventers.TryGetValue(iIndex, out kEventer);
		return kEventer ;
	}
	//이벤트 갯수 얻기
	public static int GetEventCount()
	{
		return iEventerCount;
	}
	public static int GetNpcGuestCount()
	{
		return iNpcGuestCount;
	}
	public static int GetNpcStaffCount()
	{
		return iNpcStaffCount;
	}
	//Npc정보 얻기
	public static cNpcInfo GetNpcInfo(int iIndex)
    {
		cNpcInfo sNpcInfo = null;
		scNpcInfos.TryGetValue(iIndex, out sNpcInfo);
		return sNpcInfo;
    }
    //존 정보 얻기
    public static cZoneOpenInfo GetZoneOpenInfo(int iIndex)
    {
    	cZoneOpenInfo sZoneOpenInfo = null;
    	scZoneOpenInfo.TryGetValue(iIndex, out sZoneOpenInfo);
    	return sZoneOpenInfo;
    }

	//공용 참조
    public static int GetArrangeInfoDinoCount()
    {
    	return iArrangeTableCountDino;
    }
   
    public static int GetArrangeInfoFoodCount()
    {
    	return iArrangeTableCountFood;
    }
   
    public static int GetArrangeInfoFaciCount()
    {
    	return iArrangeTableCountFaci;
    }
    public static int GetArrangeInfoDecoCount()
    {
    	return iArrangeTableCountDeco;
    }
   
    public static int GetArrangeInfoRoadCount()
    {
    	return iArrangeTableCountRoad;
    }
   
    public static int GetArrangeInfoRiverCount()
    {
    	return iArrangeTableCountRiver;
    }
   
    public static int GetArrangeInfoWallCount()
    {
    	return iArrangeTableCountWall;
    }
   
    #endregion

	#region initialize data talbe

	static public void init()
	{
		// StrKey.init runs before any table is read. The Doc/Art pairs load before the other
		// tables, and the language and sound settings are applied last.
		StrKey.init();
		ReadData("DinoDoc.csv", "DinoArt.csv", eArrangeType.Dino);
		ReadData( "FoodDoc.csv","FoodArt.csv",eArrangeType.Food);
		ReadData( "DecoDoc.csv","DecoArt.csv",eArrangeType.Deco);
		ReadData( "RoadDoc.csv","RoadArt.csv",eArrangeType.Road);
		ReadNpcs();
		ReadHybrid();
		ReadMapParam();
		ReadLeveInfo();
		ReadDataCashInfo();
		ReadEvent();
		ReadNotice();
		ReadDataDayReward();
		ReadDataDayRewardBonus();
		ReadZooGradeCheck();
		ReadSocialReward();
		//Read language
		bool bLang = InitLang.Load("lang");
		// Requires a HUDManager object with a HUDScript in the scene. If GameObject.Find returns
		// null, the GetComponent call throws before any language is set.
		HUDScript hs = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		if(bLang)
		{
			sLang = InitLang.Get("lang");
			sSound = InitLang.Get("sound");
			// Only "on" and "off" change the sound mode; any other value leaves the HUD as it is.
			if(sSound==("on"))
				hs.SetSoundMode(true);
			else if(sSound==("off"))
				hs.SetSoundMode(false);

			// A language value other than "kor" or "eng" initialises no language table. Only a
			// failed load of the ini reaches init_Default.
			if(sLang==("kor"))
				scMultiLanguage.init_Kor();
			else if(sLang==("eng"))
				scMultiLanguage.init_Eng();
		}
		else
		{
			scMultiLanguage.init_Default();
			hs.SetSoundMode(true);
		}
		
	}
	static public void init_yield()
	{
	
	}
	#endregion
	#region 데이터 테이블 DEV
static public void SetNoneTexture(Texture2D tnoneTex)
{
	tNoneTexture = null;
	tNoneTexture = tnoneTex;
}
/// <summary>
/// 데이터 테이블의 정보로부터 Texture를 돌려준다
/// </summary>
static public Texture2D GetTexture(int iIndex ,int iTexIndex )
{
	// Returns null when the id is unknown, when iLoadTexture is still -1 (never requested), or
	// when tTextures is unallocated. Otherwise it indexes tTextures directly, so iTexIndex must be
	// within its length.
	cArrangeObjectInfo info = null;
	scArrangeObjInfos.TryGetValue(iIndex, out info);
	if(null == info)
		return null;
	if( -1 == info.iLoadTexture)
		return null;

	if(null == info.tTextures)
		return null;
	return info.tTextures[iTexIndex];
}

public static cArrangeObjectInfo GetArrangeObjectInfo(int iIndex)
{
	cArrangeObjectInfo info = null;
	scArrangeObjInfos.TryGetValue(iIndex, out info);
	return info;
}

public static int GetArrangeObjectInfoSize(int iIndex)
{
	cArrangeObjectInfo info = null;
	scArrangeObjInfos.TryGetValue(iIndex, out info);
	// -1 is the "unknown id" result, which keeps it apart from any real size.
	if(null == info)
		return -1;
	return info.iSize;
}
  
/// <summary>
/// 데이터 테이블로부터 텍스처 방식을 얻는다
/// </summary>
public static int GetArrangeObjectInfoTexStyle(int iIndex)
{
	cArrangeObjectInfo info = null;
	scArrangeObjInfos.TryGetValue(iIndex, out info);
	if(null == info)
		return -1;
		
	return info.iTextureStyle;
}

public static void LanguageSet()
{
	// Every arrange object gets its name and zoological name from "dino_" keys, whatever its kind.
	// The loops below then overwrite sLocalName for the food, deco and road id ranges.
	foreach(int iTableIndex in scArrangeObjInfos.Keys)
	{
		String sKey = ("dino_sLocalName_" + iTableIndex);
		if(null != GetArrangeObjectInfo(iTableIndex))
		{
		GetArrangeObjectInfo(iTableIndex).sLocalName =  (string)scMultiLanguage.GetV(sKey );
		sKey = ("dino_strZoologicalName_" + iTableIndex);
		GetArrangeObjectInfo(iTableIndex).strZoologicalName =  (string)scMultiLanguage.GetV(sKey );
		}
	}
	// Food ids are taken as 2000 plus the row position, so 3 food rows give ids 2000, 2001 and
	// 2002. Ids missing from the table are skipped.
	for(int ii=0;ii<iArrangeTableCountFood;ii++)
	{
		String sKey = ("food_sLocalName_" + (2000+ii));
		if(null != GetArrangeObjectInfo(2000+ii))
			GetArrangeObjectInfo(2000+ii).sLocalName =  (string)scMultiLanguage.GetV(sKey);
	}

	for(int ii=0;ii<iArrangeTableCountDeco;ii++)
	{
		String sKey =  ("deco_sLocalName_" + (3000+ii));
		if(null != GetArrangeObjectInfo(3000+ii))
			GetArrangeObjectInfo(3000+ii).sLocalName =  (string)scMultiLanguage.GetV(sKey);
	}
	// This range starts at 4000, is bounded by the road row count, and reads "faci_" keys.
	for(int ii=0;ii<iArrangeTableCountRoad;ii++)
	{
		String sKey = ("faci_sLocalName_" + (4000+ii));
		if(null != GetArrangeObjectInfo(4000+ii))
			GetArrangeObjectInfo(4000+ii).sLocalName =   (string)scMultiLanguage.GetV(sKey);
	}
	// Staff NPCs are taken as ids 100 upward, matching the iIndex >= 100 split in ReadNpcs.
	for(int ii=0;ii<iNpcStaffCount;ii++)
	{
		String sKey =  ("staff_sLocalName_" + (100+ii));
		if(null != GetNpcInfo(100+ii))
			GetNpcInfo(100+ii).strLocalName =  (string)scMultiLanguage.GetV(sKey);
	}
}
public static void ReadEvent()
{
	UnityScript.Lang.Array kList = null;
	// If Event.csv cannot be read, iEventerCount stays 0. EnableEventTexture then keeps reporting
	// "not ready".
	kList  = scPackageSystem.ReadCSVObj("Event.csv", typeof(cEventer)
		, 3, 6);
	if(null == kList)
		return;
	iEventerCount = kList.length;
	for(int ii=0;ii<kList.length;ii++)
	{
		cEventer cEvent = (cEventer) kList[ii];
		// Counts how many of the first three URLs are not "none". strUrls must hold at least three
		// entries.
		for(int i=0;i<3;i++)
		{
			if("none"!=cEvent.strUrls[i])
			cEvent.iUrlUse++;
		}
		// The image URL is set only when a yield_Object with a yieldScript exists. Otherwise
		// vTexInfo.strUrl keeps its default value.
		yieldScript uYs = (yieldScript)GameObject.Find("yield_Object").GetComponent("yieldScript");
		if(uYs)
		{
			cEvent.vTexInfo.strUrl = ("img/event/" + cEvent.strImgName + ".png");
		}
		scEventers.Add(cEvent.iIndex, cEvent);
	}
}
public static void EventTextureLoad()
{
	for(int ii=0;ii<iEventerCount;ii++)
	{
		// Looks events up by keys 0 to iEventerCount-1. Event indices in Event.csv must therefore
		// run from 0 without gaps, or GetEventer returns null and the next line throws.
		cEventer vEvt = GetEventer(ii);
		WWW_Texture kTex = vEvt.vTexInfo;
		scPackageSystem.LoadTexture(kTex.strUrl
			, new ArgCallback(new WWW_Texture[]{kTex}, (args , tex) =>
            {
		          // The callback receives the same WWW_Texture passed in the args array. It marks
		          // that texture Done_S and stores the image, which is what EnableEventTexture
		          // polls.
		          WWW_Texture kWWW_Texture = (WWW_Texture)args[0];
		          kWWW_Texture.eState = eWWW_LOAD_STATE.Done_S;
					kWWW_Texture.Img = (Texture2D)tex;
			}
			)
		);
	}
}
/// <summary>
/// 이벤트 데이타 테이블과 이벤트 이미지 로드가 완료되었는지 확인{ 참이면 완료 거짓이면 대기중
/// </summary>
public static bool EnableEventTexture()
{
	// With no events loaded this reports false, so a caller waiting for true keeps waiting.
	if(0 == iEventerCount)
		return false;
	bool bRet = true;;
	for(int ii=0;ii<iEventerCount;ii++)
	{
		cEventer vEvt = GetEventer(ii);
		// A single event whose texture is not yet Done_S makes the whole check false.
		if(eWWW_LOAD_STATE.Done_S != vEvt.vTexInfo.eState)
		{
			bRet = false;
			break;
		}
	}
	return bRet;
}
public static void ReadNotice()
{
	UnityScript.Lang.Array kList = null;
	kList  = scPackageSystem.ReadCSVObj("Notice.csv", typeof(cNotice)
		, 3, 6);
	if(null == kList)
		return;
	// Only the first row of Notice.csv is used. NoticeImg stays null until the load callback runs.
	cNotice cNotice1 = (cNotice)kList[0];
	String sUrl =   ("img/event/" + cNotice1.strImgName + ".png");
	scPackageSystem.LoadTexture(sUrl
		, new ArgCallback(new String[]{sUrl}, (args , tex) =>
	            {
		            NoticeImg =  (Texture2D)tex;
		            return NoticeImg;
		            }));
	}
/// <summary>
/// aCashInfos is filled by ReadDataCashInfo, which must have run first.
/// </summary>
public static int GetCashInfoCount(){ return aCashInfos.length;}
public static cCashInfo GetCashInfo(int iIndex){ return (scDataTable.cCashInfo) aCashInfos[iIndex];}
public static string MakePersistentFilePath(string strFilename)
{
	string sPath = null;
		url = GetURLAddress(strFilename);
		// YieldWWW returns a finished request. The file is written only when it reports no error.
		// On error the method returns null and wwwfile keeps the failed request.
		wwwfile = scPackageSystem.YieldWWW(url);
		if(null == wwwfile.error)
		{
			//파일저장
			String path = Application.persistentDataPath + "/" + strFilename;
			// Saves the downloaded bytes under the app's persistent data folder, replacing any
			// file already there with the same name.
			File.WriteAllBytes(path, wwwfile.bytes);
			wwwfile = null;
			sPath = Application.persistentDataPath + ("/") + strFilename;
			
		}
	return sPath;
}

	#region 데이타 테이블 리드

	public static void ArtDataLink(cArrangeObjectInfo vArtData)
	{
		// Art rows are matched to Doc rows by itypeid. An art row with no matching Doc entry is
		// dropped silently.
		cArrangeObjectInfo vOriginData = GetArrangeObjectInfo(vArtData.itypeid ) ;
		if(null==vOriginData)
		{
			return;
		}
		// Only the texture, animation and collider fields are copied. Cost, name and other Doc
		// values on the original stay as they were.
		vOriginData.sTexName =  vArtData.sTexName;
		vOriginData.iTextureCount =  vArtData.iTextureCount;
		vOriginData.iTextureStyle =  vArtData.iTextureStyle;
		vOriginData.fAniSpeed =  vArtData.fAniSpeed;
		vOriginData.iAniMoveType =  vArtData.iAniMoveType;
		vOriginData.aiCollider =  vArtData.aiCollider;
	}
	public static void LanDataLink(cArrangeObjectInfo vLanData)
	{
		cArrangeObjectInfo vOriginData = GetArrangeObjectInfo(vLanData.itypeid );
		if(null==vOriginData)
		{
			return;
		}
		// Copies only the two name fields onto the existing entry with the same itypeid.
		vOriginData.sLocalName =  vLanData.sLocalName;
		vOriginData.strZoologicalName =  vLanData.strZoologicalName;
	}
	
	public static int ReadData(string sDoc, string sArt, eArrangeType eType)
	{
		UnityScript.Lang.Array kList = null;
		// The Doc file is read first, so each entry exists in scArrangeObjInfos before ArtDataLink
		// tries to merge the art columns into it.
		kList  = scPackageSystem.ReadCSVObj(sDoc, typeof(cArrangeObjectInfo)
			, 3, 6);
		// Only the counter matching eType is set. The others keep their previous values.
		if(eType == eArrangeType.Dino)
			iArrangeTableCountDino = kList.length ;
		else if(eType == eArrangeType.Food)
			iArrangeTableCountFood = kList.length ;
		else if(eType == eArrangeType.Faci)
			iArrangeTableCountFaci = kList.length ;
		else if(eType == eArrangeType.Deco)
			iArrangeTableCountDeco = kList.length ;
		else if(eType == eArrangeType.Road)
			iArrangeTableCountRoad = kList.length ;
		else if(eType == eArrangeType.River)
			iArrangeTableCountRiver = kList.length ;
		else if(eType == eArrangeType.Wall)
			iArrangeTableCountWall = kList.length ;
		for(int ii=0;ii<kList.length;ii++)
		{
			cArrangeObjectInfo cTpye = (cArrangeObjectInfo) kList[ii];
			// Stores the kind as the enum's integer value. GetObjTextureURL later turns that
			// number back into a folder name.
			cTpye.iKind = (int)eType;
			// Prices must be resolved before the entry is stored, because CalcWealth reads the raw
			// coin and snow columns.
			cTpye.CalcWealth();
			scArrangeObjInfos.Add(cTpye.itypeid, cTpye);
		}
		kList  = scPackageSystem.ReadCSVObj(sArt, typeof(cArrangeObjectInfo)
			, 3, 6);
		for(int ii=0;ii<kList.length;ii++)
		{
			cArrangeObjectInfo cTpye = (cArrangeObjectInfo) kList[ii];
			ArtDataLink(cTpye);
		}
		return 0;
	}
	public static void ReadNpcs()
	{
		UnityScript.Lang.Array kList = null;
		kList  = scPackageSystem.ReadCSVObj("Staffs.csv", typeof(cNpcInfo)
			, 3, 6);
		for(int ii=0;ii<kList.length;ii++)
		{
			cNpcInfo cNpc = (cNpcInfo) kList[ii];
			// Indices below 100 are guests (kind 0) and 100 or more are staff (kind 1). For
			// example, rows 5, 101 and 102 give one guest and two staff.
			if(cNpc.iIndex<100)
			{
				cNpc.iKind = 0;
				iNpcGuestCount++;
			}
			else
			{
				cNpc.iKind = 1; 
				iNpcStaffCount++;
			}
			// The texture set is built once per strTexName. Later NPCs with the same name reuse
			// it, including its counts from the first such row.
			cNpcUseTextures npcT = (cNpcUseTextures)shNpcTextures[cNpc.strTexName];
			if(null==npcT)
			{
				cNpcUseTextures tex = new cNpcUseTextures();
				tex.iAniCount = cNpc.iAniTexCount;
				tex.iSkillCount = cNpc.iSkillTexCount;
				tex.tx_aniTextureF = new Texture2D[tex.iAniCount];
				tex.tx_aniTextureB = new Texture2D[tex.iAniCount];
				tex.tx_SkillTextureF = new Texture2D[tex.iSkillCount];
				tex.tx_SkillTextureB = new Texture2D[tex.iSkillCount];
				for(int aniIndex=0;aniIndex<tex.iAniCount;aniIndex++)
				{
					// With strTexName "a" and 2 animation frames, the frames loaded are
					// npc/a_f_W_0, npc/a_f_W_1 and the matching _b_ back frames.
					string sWK_front = ("npc/" + cNpc.strTexName + "_f_W_" + aniIndex);
					string sWK_back = ("npc/" + cNpc.strTexName + "_b_W_" + aniIndex);
					tex.tx_aniTextureF[ aniIndex] = TMgr.Get(sWK_front);
					tex.tx_aniTextureB[ aniIndex] = TMgr.Get(sWK_back);
				}
				for(int aniIndex=0;aniIndex<tex.iSkillCount;aniIndex++)
				{
					string sWK_front = ("npc/" + cNpc.strTexName + "_f_skill_" + aniIndex);
					string sWK_back = ("npc/" + cNpc.strTexName + "_b_skill_" + aniIndex);
					tex.tx_SkillTextureF[ aniIndex] = TMgr.Get(sWK_front);
					tex.tx_SkillTextureB[ aniIndex] = TMgr.Get(sWK_back);
				}
				shNpcTextures.Add(cNpc.strTexName , tex);
				npcT = (cNpcUseTextures)shNpcTextures[cNpc.strTexName];
			}
		cNpc.vUseTexture = npcT ;
		cNpc.CalcWealth();
		scNpcInfos.Add(cNpc.iIndex, cNpc);
		}
	}
	public static void ReadLeveInfo()
	{
		UnityScript.Lang.Array kList = null;
		kList  = scPackageSystem.ReadCSVObj("Experience.csv", typeof(cLevelInfo)
			, 3, 6);
		int lstExp = 0;
		// The maximum level equals the number of rows in Experience.csv.
		iMaxLevel = kList.length;
		for(int ii=0;ii<kList.length;ii++)
		{
			cLevelInfo cLevelInfo1 = (cLevelInfo) kList[ii];
			// iExpNeed is cumulative and iLevelUpExp is the step from the previous row. For
			// example, 100, 250 and 450 give steps of 100, 150 and 200. The rows must be in level
			// order for this to hold.
			cLevelInfo1.iLevelUpExp = cLevelInfo1.iExpNeed - lstExp;
			lstExp = cLevelInfo1.iExpNeed;
			scLevelInfos.Add(cLevelInfo1.iLevel, cLevelInfo1);
		}

	}
	
	public static void ReadDataDayReward()
	{
		acDayRewards = scPackageSystem.ReadCSVObj("DayReward.csv", typeof(cDayReward)
			, 3, 6);
		for(int ii=0;ii<acDayRewards.length;ii++)
		{
			cDayReward info = (cDayReward)acDayRewards[ii];
		}
	}
	public static cDayReward GetDayReward(int iIndex)
	{
		return (cDayReward)acDayRewards[iIndex];
	}

	public static void ReadDataDayRewardBonus()
	{
		acDayRewardBonus = scPackageSystem.ReadCSVObj("DayRewardBonus.csv", typeof(cDayRewardBonus)
			, 3, 6);
		for(int ii=0;ii<acDayRewardBonus.length;ii++)
		{
			cDayRewardBonus info = (cDayRewardBonus)acDayRewardBonus[ii];
		}
	}
	public static cDayRewardBonus GetDayRewardBonus(int iIndex)
	{
		return (cDayRewardBonus)acDayRewardBonus[iIndex];
	}

	
	//캐시정보
	public static void ReadDataCashInfo()
	{
		// The cash table's file name comes from the "paymodule" game setting, not from a fixed
		// name.
		aCashInfos = scPackageSystem.ReadCSVObj(scGameSettingInfo.GetS("paymodule"), typeof(cCashInfo)
			,3, 6);
	}
	public static void ReadMapParam()
	{
		UnityScript.Lang.Array kList = null;
		kList  = scPackageSystem.ReadCSVObj("MapParam.csv", typeof(cZoneOpenInfo)
			, 3, 6);
		for(int ii=0;ii<kList.length;ii++)
		{
			cZoneOpenInfo cZoneOpenInfo1 = (cZoneOpenInfo) kList[ii];
			scZoneOpenInfo.Add(cZoneOpenInfo1.iIndex, cZoneOpenInfo1);
		}

	}
	
	public static void ReadSocialReward()
	{
		SocialV  = scPackageSystem.ReadCSVObj("SocialReward.csv", typeof(cSocialRewardInfo)
			, 3, 6);
	}
	public static void ReadHybrid()
	{
		UnityScript.Lang.Array kList = null;
		kList  = scPackageSystem.ReadCSVObj("Hybrid.csv", typeof(cHybrid)
			, 3, 6);
		iHybridsCount = kList.length;
		
		for(int ii=0;ii<kList.length;ii++)
		{
			cHybrid ch = (cHybrid) kList[ii];
			ch.CalcWealth();
			scHybrids.Add(ch.iIndex , ch);
		}

	}
	#endregion

	public static string GetObjTextureURL(int iID , int iNum)
	{
		// iID must be a loaded id, since UsingInfo is dereferenced without a null check.
		cArrangeObjectInfo UsingInfo = GetArrangeObjectInfo(iID);
        String sUrl_front = "";
        // Kinds 0 to 6 map to folders. Any other kind leaves the folder empty. For example, kind 1
        // with sTexName "x" and iNum 3 gives img/food/x3.png.
        if(UsingInfo.iKind == 0)
            sUrl_front = ("dino/");
        else if(UsingInfo.iKind == 1)
            sUrl_front = ("food/");
        else if(UsingInfo.iKind == 2)
            sUrl_front = ("faci/");
        else if(UsingInfo.iKind == 3)
            sUrl_front = ("deco/");
        else if(UsingInfo.iKind == 4)
            sUrl_front = ("road/");
        else if(UsingInfo.iKind == 5)
            sUrl_front = ("river/");
        else if(UsingInfo.iKind == 6)
            sUrl_front = ("wall/");
        string url = "img/" + sUrl_front + UsingInfo.sTexName + iNum + ".png";
		// The relative path is turned into a full URL by scPackageSystem.GetFileUrl.
		return scPackageSystem.GetFileUrl(url);
	}
	
	public static void ReadZooGradeCheck()
	{
		aZooGradeChecks = scPackageSystem.ReadCSVObj("zoograde.csv", typeof(cZooGradeCheck)
			, 3, 6);
		// Caches the row count for callers that loop over GetZooGradeCheck.
		iZooGradeCheckC = aZooGradeChecks.length;
	}
	public static cZooGradeCheck GetZooGradeCheck(int iIndex)
	{
		return (cZooGradeCheck)aZooGradeChecks[iIndex];
	}
#endregion
}
[System.Serializable]
public class cArrangeObjectInfo
{
	/// <summary>
	/// One arrange object type. Doc columns fill it first, then ArtDataLink adds art columns, and
	/// load and ownership state changes at run time.
	/// </summary>
	public int iKind  ;	
	public int itypeid  ;
	public int iSize  ;
	public int iDay  ;
	public int iLevel  ;
	public string sTexName  ;
	public string sLocalName  ;
	public string sSName  ;
	public int iTextureCount  ;
	public int iTextureStyle ;
	public int iCostCoin  ;
	public int iCostSnow  ;
	/// <summary>
	/// eWealthType/iCost and eSellWealthType/iSellCost are derived by CalcWealth from the raw coin
	/// and snow columns.
	/// </summary>
	public eWealthType eWealthType  ;
	public int iCost  ;
	public int iSellCostCoin  ;
	public int iSellCostSnow  ;	
	public eWealthType eSellWealthType  ;
	public int iSellCost  ;
	public int iRock0  ;
	public int iRock1  ;
	public int iAniMoveType  ;
	public float fAniSpeed  ;
	public float fAniReStart ;
	/// <summary>
	/// Load state: -1 means not requested, and CheckTextureLoaded sets 2 once every frame flag is
	/// true.
	/// </summary>
	public int iLoadTexture  ;
	public Texture2D[] tTextures  ;
	public bool[] bTextureLoaded  ;
	public string[] sSha1TexName;
	public int iLoadCardTex  ;
	public Texture2D tCardTexture  ;
	public bool bCardTextureLoaded  ;
	/// <summary>
	/// Changed only by Arrange and DeArrange. DeArrange has no lower bound, so the count can go
	/// negative.
	/// </summary>
	public int iOwnerCount  ;
	public int iCollectTime  ;
	public int iCollectCoin  ;
	public int iCollectExp  ;
	public int iCommonType  ;
	public int[] aigradeAttack  ;
	public int[] aiAgradeVal  ;
	public int iIncuvatorCoin  ;
	public int iIncuvatorSnow  ;
	public int iIncuvatorTime  ;
	public bool bHybired  ;
	public int iReAtkTime  ;
	public string strZoologicalName  ;
	public int iClassifled  ;
	public float iWeight  ;
	public float fLength  ;
	public int iFindSpot  ;
	public int iAge  ;
	public int iFixingExp  ;
	//콜라이더 정보 0.x - 1.y - 2.z - 3.width - 4.hwith - 5.high
	public int[] aiCollider ;


	public cArrangeObjectInfo()
	{
		// -1 marks fields not filled by the CSV. The getters also use -1 for "unknown".
		iKind = -1;
		itypeid = -1;
		sTexName = "";
		sLocalName = "";
		sSName = "";		
		iTextureStyle = -1;
		eWealthType = (eWealthType )(-1);
		eSellWealthType = (eWealthType )(-1);
		fAniSpeed = 1.0f;
		fAniReStart = 100.0f;
		iLoadTexture = -1;
		iLoadCardTex = -1;
		// Holds four grade values each. Collider data holds six values in the order given above.
		aigradeAttack = new int[4];	    aiAgradeVal =   new int[4];
	    strZoologicalName = "";
		iClassifled = -1;
		iWeight = -1;
		fLength = -1;
		iFindSpot = -1;
		iAge = -1;
		iFixingExp = -1;
		aiCollider = new int[6];
	}

	//부 타입을 설정한다
	public virtual void CalcWealth()
	{
		// A zero coin price means the item is paid in snow. Any non-zero coin price wins over the
		// snow column. For example, coin 0 and snow 5 give Snow and 5, while coin 10 and snow 5
		// give Coin and 10. Selling follows the same rule.
		if(0 == iCostCoin)
		{
			eWealthType = eWealthType.Snow;
			iCost = iCostSnow;
		}
		else
		{
			eWealthType = eWealthType.Coin;
			iCost = iCostCoin;
		}

		if(0 == iSellCostCoin)
		{
			eSellWealthType = eWealthType.Snow;
			iSellCost = iSellCostSnow;
		}
		else
		{
			eSellWealthType = eWealthType.Coin;
			iSellCost = iSellCostCoin;
		}
	}

	//Texture Read Complete Check
	public virtual void CheckTextureLoaded()
	{
		bool Check = true;
		// An empty flag array counts as fully loaded and sets the state to 2 at once.
		for(int ii=0;ii<bTextureLoaded.Length;ii++)
		{
			if(false == bTextureLoaded[ii])
			{
				Check = false;
				break;
			}
		}
		if(Check)
			iLoadTexture = 2;
	}
	
	//설정용
	/// <summary>
	///설정됨을 나타낸다
	/// </summary>
	public virtual void Arrange()
	{
		// Call once per placed instance, and call DeArrange once when that instance is removed.
		iOwnerCount ++ ;
	}

	/// <summary>
	///설정 해지를 나타낸다
	/// </summary>
	public virtual void DeArrange()
	{
		iOwnerCount -= 1;
	}
}

[System.Serializable]
public class cZoneOpenInfo
{
	public int iIndex  ;
	public int iCost  ;
	public int iTimeMin  ;
	public cZoneOpenInfo()
	{
		// -1 marks a zone row whose columns were not filled.
		iIndex = -1;
		iCost = -1;
		iTimeMin = -1;
	}
}
[System.Serializable]
public class cNpcUseTextures
{
	/// <summary>
	/// Shared by every NPC with the same strTexName. The F and B arrays hold front and back frames,
	/// indexed by frame number and sized by the two counts.
	/// </summary>
	public int iAniCount  ;
	public int iSkillCount  ;
	public Texture2D[] tx_aniTextureF  ;
	public Texture2D[] tx_aniTextureB  ;
	public Texture2D[] tx_SkillTextureF  ;
	public Texture2D[] tx_SkillTextureB  ;
}
