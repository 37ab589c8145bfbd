/*
 * Keeps quest definitions read from QuestTable.csv and tracks which ones the player is offered and
 * has finished. LoadQuest splits the rows into main quests and sub quests, which are linked by
 * mid. FindUserQuest and FindLevelUpQuest copy eligible main quests into the user lists, along
 * with every sub quest that has the same mid. Update periodically syncs sub quest flags from
 * sGameDB, runs each offered quest's goal check, and completes a main quest once all its offered
 * sub quests are complete. UpdateCheck then raises an end popup, and UpdateUserQuest drops
 * rewarded quests and offers the quests that require them through reqmid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using caltetix;
using caltetix.Utility;
using Array = UnityScript.Lang.Array;


[Serializable]
public class cQuestData
{
	/// <summary>
	/// Table fields: index is the key passed to sGameDB for done and complete state. mid ties a sub
	/// quest to its main quest, and a sid above zero marks a row as a sub quest. reqlev and reqmid
	/// decide when a main quest is offered. qtype picks the goal check in CheckComplete, and qval1
	/// and qval2 are that check's parameters.
	/// </summary>
	public int		index = 0;
	public int		id = 0;
	public int		reqlev = 0;
	public int		reqmid = 0;
	public int		mid = 0;
	public string	mname; 
	public int		sid = 0;
	public string	sname; 
	public string	note;
	public string	icon;
	public int		rwcoin = 0;
	public int		rwstar = 0;   
	public int		rwexp = 0;   
	public int		rwty1 = 0;   
	public int		rwex1 = 0;   
	public string	rwnote;
	public bool		qbutton = false;  
	public int		qtype = 0;  
	public int		qval1 = 0;  
	public int		qval2 = 0;  
	/// <summary>
	/// Runtime flags: bComplete means the goal is met, bSendComplete means this object has already
	/// called QuestDone, and bReward means the end popup has been raised. LoadQuest does not copy
	/// them, so every loaded quest starts with all three false.
	/// </summary>
	public bool		bComplete;
	public bool		bReward;
	public bool		bSendComplete;

	public cQuestData()
	{
	}

	/// <summary>
	/// Returns every field to zero, false or an empty string, which also clears the three runtime
	/// flags.
	/// </summary>
	public virtual void Init()
	{
		index = 0;
		id = 0;
		reqlev = 0;
		reqmid = 0;
		mid = 0;
		mname = string.Empty;  
		sid = 0;
		sname = string.Empty;   
		note = string.Empty;  
		icon = string.Empty;  
		rwcoin = 0;
		rwstar = 0;   
		rwexp = 0;   
		rwty1 = 0;   
		rwex1 = 0;   
		rwnote = string.Empty; 
		qbutton = false;   
		qtype = 0;   
		qval1 = 0;  
		qval2 = 0;  
		bComplete = false;
		bReward = false;
		bSendComplete = false;
	}

	/// <summary>
	/// A quest with mid above zero and sid below one is a main quest and completes only through its
	/// sub quests. One with both above zero is a sub quest that tests its own goal, unless sGameDB
	/// already has it done or it has already reported. A quest with mid of zero or less is never
	/// checked. A sub quest's bComplete is not set here: the goal check calls QuestDone, and
	/// scQuestMgr.UpdateCheck later copies the result from sGameDB.
	/// </summary>
	public virtual void CheckComplete( Array apQuest )
	{
		if( bComplete )
			return;

		if( mid > 0 && sid < 1 )
		{
			CheckAllSubQuestComplete( apQuest );
			return;
		}
		else if( mid > 0 && sid > 0 )
		{
			if( sGameDB.QuestIsComplete( index ) || bSendComplete )
				return;
		}
		else
			return;

		// qtype values 17, 20 and 26, and any value without a case, leave the quest unchanged.
		switch( qtype )
		{
			case 1 : CheckBuyDinoType1(); break;
			case 2 : CheckBuyDinoType2(); break;
			case 3 : CheckUpgradeDinoType1(); break;
			case 4 : CheckUpgradeDinoType2(); break;		
			case 5 : CheckBreedDinoType1(); break;
			case 6 : CheckBreedDinoType2(); break;
			case 7 : CheckBuyDecoType1(); break;
			case 8 : CheckBuyDecoType2(); break;
			case 9 : CheckBuyBuildingType1(); break;
			case 10 : CheckBuyBuildingType2(); break;
			case 11 : CheckBuyStaffType1(); break;
			case 12 : CheckBuyStaffType2(); break;
			case 13 : CheckMakeCollection(); break;
			case 14 : CheckBattleType1(); break;
			case 15 : CheckBattleType2(); break;  
			case 16 : CheckExtendMap(); break;   
			case 17 : break;
			case 18 : CheckInviteSMS(); break;   
			case 19 : CheckInviteEMail(); break;   
			case 20 : break;
			case 21 : CheckFacebookShareType1(); break;  
			case 22 : CheckDailyLogin(); break;    
			case 23 : CheckGetMoney(); break;   
			case 24 : CheckFacebookShareType2(); break;  
			case 25 : CheckDinoRank(); break;  
			case 26 : break;
			case 27 : CheckBuyFacilType1(); break;  
		}
	}

	/// <summary>
	/// Starts from true and clears the flag if any quest in the array with the same mid is
	/// incomplete. If the array holds no quest with that mid, an empty array for example, the main
	/// quest counts as complete.
	/// </summary>
	public virtual void CheckAllSubQuestComplete( Array apSubQuest )
	{
		bComplete = true;
		for( int i=0 ; i<apSubQuest.length ; ++i )
		{
			cQuestData pcData = (cQuestData)apSubQuest[i];
			if( mid == pcData.mid )
				if( pcData.bComplete == false )
					bComplete = false;
		}
	}

	/// <summary>
	/// Each goal check below follows one pattern: once its game value meets the threshold, it calls
	/// sGameDB.QuestDone(index) and sets bSendComplete so CheckComplete stops calling it. Here it
	/// is enough that a placed object exists for table index qval1.
	/// </summary>
	public virtual void CheckBuyDinoType1()
	{
		cArrangeObject Ai = scGameModel.GetArrangeObjByTableIndex( qval1 );
		if( Ai !=null )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyDinoType2()
	{
		if( scGameModel.iAObj_Dino >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckUpgradeDinoType1()
	{
		cArrangeObject Ai = scGameModel.GetArrangeObjByTableIndex( qval1 );
		// The stored grade is compared plus one, so with qval2 of 3, a grade of 2 already passes.
		if( Ai !=null && (sGameDB.GetItemGrade( Ai.iItemId )+1) >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckUpgradeDinoType2()
	{
		if( scGameModel.iAObj_AllGrade >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBreedDinoType1()
	{
		cArrangeObject Ai = scGameModel.GetArrangeObjByTableIndex( qval1 );
		if( Ai != null )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBreedDinoType2()
	{
		// This check and the other type 2 count checks for deco and buildings use qval2 as the
		// threshold, while most other counters use qval1.
		if( scGameModel.iAObj_Hybrid >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyDecoType1()
	{
		// Counts owned copies of one catalogue entry: qval1 selects the entry and qval2 is the
		// required count. An unknown qval1 only logs an error, so the quest stays open and the
		// error is logged again on every pass.
		cArrangeObjectInfo pcInfo = scDataTable.GetArrangeObjectInfo( qval1 );
		if( pcInfo == null )
			sLog2.errln( "CheckBuyDecoType1() unable Quest value", qval1 );
		else if( pcInfo.iOwnerCount >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyDecoType2()
	{
		if( scGameModel.iAObj_Deco >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyBuildingType1()
	{
		cArrangeObjectInfo pcInfo = scDataTable.GetArrangeObjectInfo( qval1 );
		if( pcInfo == null )
			sLog2.errln( "CheckBuyBuildingType1() unable Quest value", qval1 );
		else if( pcInfo.iOwnerCount >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyBuildingType2()
	{
		if( scGameModel.iAObj_Food >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyStaffType1()
	{
	}

	public virtual void CheckBuyStaffType2()
	{
	}

	public virtual void CheckMakeCollection()
	{
	}

	public virtual void CheckBattleType1()
	{
		if( sGameDB.BattleCount >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBattleType2()
	{
		if( sGameDB.BattleWin >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckExtendMap()
	{
		if( scGameModel.iZoneOpenCount >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckAddFriend()
	{
		if( sGameDB.FriendNum >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckInviteSMS()
	{
		if( sGameDB.InviteSMSCount >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckInviteEMail()
	{
		if( sGameDB.InviteEMailCount >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckFacebookShareType1()
	{
		if( sGameDB.FacebookCount >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckDailyLogin()
	{
		if( sGameDB.LoginDaysMax >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckGetMoney()
	{
		if( sGameDB.TotalReward >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckDinoRank()
	{
		// Reads the counter at position qval1 and requires strictly more than qval2, so qval2 of 2
		// needs at least 3.
		if( scGameModel.aiAObj_Grade[qval1] > qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckFacebookShareType2()
	{
		if( sGameDB.ShareCount >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyFacilType1()
	{
		// Same owned-count rule as CheckBuyDecoType1, used for goal type 27.
		cArrangeObjectInfo pcInfo = scDataTable.GetArrangeObjectInfo( qval1 );
		if( pcInfo == null )
			sLog2.errln( "CheckBuyBuildingType1() unable Quest value", qval1 );
		else if( pcInfo.iOwnerCount >= qval2 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}

	public virtual void CheckBuyFacilType2()
	{
		if( scGameModel.iAObj_Faci >= qval1 )
		{
			sGameDB.QuestDone( index );
			bSendComplete = true;
		}
	}
}




[Serializable]
public static class scQuestMgr
{
	public static HUDScript HUDMgr;
	public static PopupManager PopMgr;
	public static ButtonManagerScript com;

	public static float fUpdateTime;
	/// <summary>
	/// fTime starts at 1, so the first Update runs the checks at once unless fUpdateTime is one
	/// second or more.
	/// </summary>
	public static float fTime = 1.0f;

	/// <summary>
	/// m_apMainQuest and m_apSubQuest hold the whole catalogue from LoadQuest. The user arrays hold
	/// the currently offered subset and share the same objects, so flag changes show in both.
	/// </summary>
	public static Array m_apMainQuest = new Array();
	public static Array m_apSubQuest = new Array();

	public static Array m_apUserMainQuest = new Array();
	public static Array m_apUserSubQuest = new Array();
	public static bool bMainComplete;
	public static float m_fMainComplete = 0.0f;
	
	public static cQuestData m_pRewardQuest;
	public static int MoveIndex;

	public static bool m_bTimeQuest = false;
	public static float m_fTime = 0.0f;

	/// <summary>
	/// The three managers are looked up on the object named HUDManager rather than taken from
	/// pHUDMgr. Create must run before Update or SetNewEffect, both of which use HUDMgr.
	/// </summary>
	public static void Create( HUDScript pHUDMgr )
	{
		PopMgr = (PopupManager)GameObject.Find( "HUDManager" ).GetComponent( "PopupManager" );
		HUDMgr = (HUDScript) GameObject.Find( "HUDManager" ).GetComponent( "HUDScript" );
		com = (ButtonManagerScript)GameObject.Find( "HUDManager" ).GetComponent( "ButtonManagerScript" );
		LoadQuest(HUDMgr);
	}

	/// <summary>
	/// Each CSV row is copied field by field into a new object, and rows are appended without
	/// clearing the lists first.
	/// </summary>
	public static void LoadQuest(HUDScript HUDMgr)
	{
		Array userArray = null;
		cQuestData Data = null;

		userArray = scPackageSystem.ReadCSVObj( "QuestTable.csv",
											   typeof(cQuestData),
											   3,
											   6 );

		int iMax = userArray.length;
		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData obj = new cQuestData();
			Data = (cQuestData)userArray[i];

			obj.index	  = Data.index;
			obj.id		  = Data.id;
			obj.reqlev	  = Data.reqlev;
			obj.reqmid	  = Data.reqmid;
			obj.mid		  = Data.mid;
			obj.mname	  = Data.mname;
			obj.sid		  = Data.sid;
			obj.sname	  = Data.sname;
			obj.note	  = Data.note;
			obj.icon	  = Data.icon;
			obj.rwcoin	  = Data.rwcoin;
			obj.rwstar	  = Data.rwstar;
			obj.rwexp	  = Data.rwexp;
			obj.rwty1	  = Data.rwty1;
			obj.rwex1	  = Data.rwex1;
			obj.rwnote	  = Data.rwnote;		
			obj.qbutton	  = Data.qbutton;
			obj.qtype	  = Data.qtype;
			obj.qval1	  = Data.qval1;
			obj.qval2	  = Data.qval2;

			if( obj.sid > 0 )
				m_apSubQuest.Add( obj );
			else
				m_apMainQuest.Add( obj );
		}
	}

	/// <summary>
	/// Only raises the flag; the button and effect change on the next SetNewEffect call.
	/// </summary>
	public static void ResetEffct()
	{
		g.GameCfg.newquest = true;
	}

	/// <summary>
	/// Offers a main quest, with its sub quests, in one of two ways: its reqlev is set and reached,
	/// or it has a reqmid and the catalogue main quest whose mid equals that reqmid is complete.
	/// For example, a quest with reqlev 5 at level 4 falls through to the reqmid test. The last
	/// branch drops offered quests that sGameDB already reports complete.
	/// </summary>
	public static void FindUserQuest()
	{
		//User 레벨이 적용되는 부분
		int iLevel = scGameModel.GetGameLevel();
		int iMax = m_apMainQuest.length;

		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apMainQuest[i];

			if( pcData.reqlev > 0 && iLevel >= pcData.reqlev )
			{
				if( !HaveMainQuest( pcData.index ) && !sGameDB.QuestIsComplete( pcData.index ) )
				{
					m_apUserMainQuest.Add( m_apMainQuest[i] );
					FindUserSubQuest( pcData.mid );
				}
			}
			else if( !HaveMainQuest( pcData.index ) && pcData.reqmid > 0 && !sGameDB.QuestIsComplete( pcData.index ) )
			{
				// The last catalogue entry with a matching mid wins. If none matches, iReqIndex
				// stays 0 and the test becomes QuestIsComplete(0).
				int iReqIndex = 0;
				for( int j=0 ; j<iMax ; ++j )
				{
					cQuestData sub = (cQuestData)m_apMainQuest[j];
					if( pcData.reqmid == sub.mid )
						iReqIndex = sub.index;
				}

				if( sGameDB.QuestIsComplete( iReqIndex ) )
				{
					m_apUserMainQuest.Add( m_apMainQuest[i] );
					FindUserSubQuest( pcData.mid );
				}
			}
			else
			{
				//이미완료된 QUEST는 지권해준다.
				if( HaveMainQuest( pcData.index ) && sGameDB.QuestIsComplete( pcData.index ) )
					RemoveQuest( pcData );
			}
		}

		SetNewEffect();
	}


	/// <summary>
	/// Same selection as FindUserQuest, but each newly offered quest also sets the new-quest flag
	/// so SetNewEffect lights the button.
	/// </summary>
	public static void FindLevelUpQuest()
	{
		//User 레벨이 적용되는 부분
		int iLevel = scGameModel.GetGameLevel();
		int iMax = m_apMainQuest.length;

		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apMainQuest[i];

			if( pcData.reqlev > 0 && iLevel >= pcData.reqlev )
			{
				if( !HaveMainQuest( pcData.index ) && !sGameDB.QuestIsComplete( pcData.index ) )
				{
					g.GameCfg.newquest = true;
					m_apUserMainQuest.Add( m_apMainQuest[i] );
					FindUserSubQuest( pcData.mid );
				}
			}
			else if( !HaveMainQuest( pcData.index ) && pcData.reqmid > 0 && !sGameDB.QuestIsComplete( pcData.index ) )
			{
				int iReqIndex = 0;
				for( int j=0 ; j<iMax ; ++j )
				{
					cQuestData sub = (cQuestData)m_apMainQuest[j];
					if( pcData.reqmid == sub.mid )
						iReqIndex = sub.index;
				}

				if( sGameDB.QuestIsComplete( iReqIndex ) )
				{
					g.GameCfg.newquest = true;
					m_apUserMainQuest.Add( m_apMainQuest[i] );
					FindUserSubQuest( pcData.mid );
				}
			}
			else
			{
				//이미완료된 QUEST는 지권해준다.
				if( HaveMainQuest( pcData.index ) && sGameDB.QuestIsComplete( pcData.index ) )
					RemoveQuest( pcData );
			}
		}

		SetNewEffect();
	}


	/// <summary>
	/// Mirrors g.GameCfg.newquest onto the HUD: it either shows the button and loops effect node 5,
	/// or hides the button and stops the node.
	/// </summary>
	public static void SetNewEffect()
	{
		EffectNode effectnode = cEffectManager.GetNode(5);
		if( g.GameCfg.newquest == true )
		{
			HUDMgr.SetVisibleQuestNewBtn( true );
			effectnode.LoopPlay();
		}
		else
		{
			HUDMgr.SetVisibleQuestNewBtn( false );
			effectnode.Stop();
		}
	}


	/// <summary>
	/// Unlike SetNewEffect, this also clears the flag, so the button stays off until a new quest
	/// sets the flag again.
	/// </summary>
	public static void OffNewEffect()
	{
		HUDMgr.SetVisibleQuestNewBtn( false );

		EffectNode effectnode = cEffectManager.GetNode(5);
		effectnode.Stop();

		g.GameCfg.newquest = false;
	}

	/// <summary>
	/// Appends every catalogue sub quest with the given mid without checking for entries already
	/// listed, so callers use it only when the main quest is newly added.
	/// </summary>
	public static void FindUserSubQuest( int nMid )
	{
		int iMax = m_apSubQuest.length;
		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apSubQuest[i];
			if( nMid == pcData.mid )
				m_apUserSubQuest.Add( m_apSubQuest[i] );
		}
	}

	/// <summary>
	/// Looks only in the offered main list, comparing index.
	/// </summary>
	public static bool HaveMainQuest( int index )
	{
		int iMax = m_apUserMainQuest.length;
		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apUserMainQuest[i];
			if( pcData.index == index )
				return true;
		}

		return false;
	}

	/// <summary>
	/// Searches the full main quest catalogue by index, not the offered list, and returns null when
	/// nothing matches.
	/// </summary>
	public static cQuestData GetUserMainQuest( int nIndex )
	{
		int iMax = m_apMainQuest.length;
		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apMainQuest[i];
			if( nIndex == pcData.index )
				return pcData;
		}

		return null;
	}

	/// <summary>
	/// Searches the full sub quest catalogue by id rather than index, and returns null when nothing
	/// matches.
	/// </summary>
	public static cQuestData GetUserSubQuest( int id )
	{
		int iMax = m_apSubQuest.length;
		for( int i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apSubQuest[i];
			if( id == pcData.id )
				return pcData;
		}

		return null;
	}

	/// <summary>
	/// Returns the live list, so any change the caller makes affects the manager.
	/// </summary>
	public static Array GetUserMainQuestArray()
	{
		return m_apUserMainQuest;
	}

	public static Array GetUserSubQuestArray()
	{
		return m_apUserSubQuest;
	}

	/// <summary>
	/// Removing an entry shifts later ones down, so i is stepped back to revisit the same slot.
	/// </summary>
	public static void RemoveMainQuest()
	{
		int i = 0;
		for( i=0 ; i<m_apUserMainQuest.length ; ++i )
		{
			cQuestData Data = (cQuestData)m_apUserMainQuest[i];
			if( sGameDB.QuestIsComplete( Data.index ) )
			{
				RemoveQuest( Data );
				--i;
			}
		}
	}

	/// <summary>
	/// Drops the main quest and every offered sub quest sharing its mid, stepping j back after each
	/// removal for the same reason as RemoveMainQuest.
	/// </summary>
	public static void RemoveQuest( cQuestData pData )
	{
		for( int j=0 ; j<m_apUserSubQuest.length ; ++j )
		{
			cQuestData subdata = (cQuestData)m_apUserSubQuest[j];
			if( pData.mid == subdata.mid )
			{
				m_apUserSubQuest.Remove( subdata );
				--j;
			}
		}

		m_apUserMainQuest.Remove( pData );
	}

	public static void CheckSubQuestComplete()
	{
		for( int i=0 ; i<m_apUserSubQuest.length ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apUserSubQuest[i];
			pcData.CheckComplete( m_apUserSubQuest );
		}
	}

	/// <summary>
	/// Main quests are judged against the offered sub quest list, so their completion depends on
	/// the sub quest flags that UpdateCheck refreshed earlier in the same pass.
	/// </summary>
	public static void CheckMainQuestComplete()
	{
		for( int i=0 ; i<m_apUserMainQuest.length ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apUserMainQuest[i];
			pcData.CheckComplete( m_apUserSubQuest );
		}
	}

	/// <summary>
	/// Stores nData in MoveIndex and opens the popup matching a goal type. Paired types share one
	/// popup, and types without a case open nothing.
	/// </summary>
	public static void ShowPopup( int nType, int nData )
	{	
		MoveIndex = nData;

		switch( nType )
		{
		case 1 :
		case 2 : 
			PopMgr.SetInvokeDino(); break;

		case 3 :
		case 4 :
			PopMgr.SetInvokeIncubator(); break;

		case 5 :
		case 6 :
			PopMgr.SetInvokeHybrid(); break;

		case 7 :
		case 8 :
			PopMgr.SetInvokeDinoSotreDeco(); break;

		case 9 :
		case 10 :
			PopMgr.SetInvokeStoreFood(); break;

		case 11 :
		case 12 :
			PopMgr.SetInvokeStoreStaff(); break;

		case 17 :
		case 18 :
		case 19 :
		case 20 :
		case 26 :
			PopMgr.SetInvokeSocial(); break;

		case 14 :
		case 15 :
			PopMgr.SetInvokePopupSocialNewFriendBtn(); break;

		case 27 :
			PopMgr.SetInvokeStoreFacilities(); break;
		}
	}


	public static void Update()
	{
		// Nothing runs while sGameDB.CheckVandMy() returns false. UpdateCheck runs before the goal
		// checks, so a main quest completed in CheckMainQuestComplete gets its end popup on the
		// next pass.
		if(!sGameDB.CheckVandMy()) return;

		fTime += Time.deltaTime;
		if( fTime > fUpdateTime )
		{
			UpdateCheck();
			CheckSubQuestComplete();
			CheckMainQuestComplete();

			fTime = 0;
		}
	}

	/// <summary>
	/// Sub quests copy their done state from sGameDB, so a goal check's QuestDone shows up here
	/// rather than in CheckComplete. Each main quest that is complete but unrewarded becomes
	/// m_pRewardQuest, raises one end popup, is recorded done, and gets bReward so it is not
	/// announced again. bMainComplete ends true if any offered main quest is complete.
	/// </summary>
	public static void UpdateCheck()
	{
		int iMax = 0;
		int i = 0;

		iMax = m_apUserSubQuest.length;
		for( i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apUserSubQuest[i];

			if( pcData.bComplete == false )
				pcData.bComplete = sGameDB.QuestIsComplete( pcData.index );
		}

		bMainComplete = false;

		iMax = m_apUserMainQuest.length;
		for( i=0 ; i<iMax ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apUserMainQuest[i];

			if( pcData.bReward == false && pcData.bComplete )
			{
				pcData.bReward = sGameDB.QuestIsComplete( pcData.index );
				m_pRewardQuest = pcData;
				scAlarmPopupMgr.AddPopup( (int)POPUP_TYPE.POPUP_TYPE_QUEST_END, pcData.index, string.Empty );
				sGameDB.QuestDone( pcData.index );

				pcData.bReward = true;
			}

			if( pcData.bComplete )
				bMainComplete = true;
		}
	}

	/// <summary>
	/// iMid keeps the mid of the last offered main quest, even one just removed, and main quests
	/// that require it are added when not already offered or complete.
	/// </summary>
	public static void UpdateUserQuest()
	{
		int iMid = 0;
		int i = 0;
		int j = 0;

		for( i=0 ; i<m_apUserMainQuest.length ; ++i )
		{
			cQuestData pcData = (cQuestData)m_apUserMainQuest[i];
			if( pcData.bReward )
				RemoveQuest( pcData );

			iMid = pcData.mid;
		}

		if( iMid > 0 )
		{
			for( j=0 ; j<m_apMainQuest.length ; ++j )
			{
				cQuestData pcData = (cQuestData)m_apMainQuest[j];
				if( pcData.reqmid > 0 && pcData.reqmid == iMid && !HaveMainQuest( pcData.index ) && !sGameDB.QuestIsComplete( pcData.index ) )
				{
					m_apUserMainQuest.Add( pcData );
					FindUserSubQuest( pcData.mid );
				}
			}
		}

		SetNewEffect();
	}

	/// <summary>
	/// Runs on the quest update event registered by QuestManager and reuses the level-up search.
	/// </summary>
	public static void CheckQuest()
	{
		FindLevelUpQuest();
	}

}
