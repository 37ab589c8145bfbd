/*
 * Holds the park's live state in static fields: an 80×80 node grid split into an 8×8 grid of
 * zones, each 10×10 nodes; up to 2048 placed objects; up to 128 staff NPCs; and the hybrid and
 * incubator timers. init must run first. It allocates the arrays, marks every node blocked, opens
 * zone 27 and subscribes to sGameEvent. Requests from the player (ObjectArrange, ObjectDelete,
 * ObjectReArrangeDo) only go to sGameDB. The local grid changes when item update and delete events
 * reach UpdateItem and DeleteItem, which call _ObjectArrange and _ObjectDelete. Node type 0 means
 * free, 1 means blocked, and 2–8 means occupied by an object kind.
 */
using System;
using System.Collections;
using UnityEngine;
using caltetix.Utility;

[Serializable]
public static class scGameModel
{
	/// <summary>
	/// Snapshot of the placed objects, filled by SetMyArrangeObj; it stays null until a copy is
	/// made.
	/// </summary>
	public static cArrangeObject[] acMyArrangeObject = null;
	public static int iMyArrangeObjectCount = 0;
	public static cNode[] acNodes = null;
	/// <summary>
	/// Placed objects in 2048 slots; a slot's index is stored back into the object as iIndex and
	/// into each covered node as iArrangeIndex.
	/// </summary>
	public static cArrangeObject[] acArrangeObject = null;
	/// <summary>
	/// High-water mark of used slots, not a live count: _ObjectDelete and AllAObjDelete null slots
	/// without lowering it, so every loop bounded by it must skip null entries.
	/// </summary>
	public static int iArrangeObjectCount = 0;
	/// <summary>
	/// Per-grade tally of placed dinosaurs, indexed by the grade from sGameDB.GetItemGrade, so
	/// grades must fall in 0..3.
	/// </summary>
	public static int[] aiAObj_Grade = new int[4];
	public static int iAObj_Dino = 0;
	public static int iAObj_Food = 0;
	public static int iAObj_Deco = 0;
	public static int iAObj_Faci = 0;
	public static int iAObj_Hybrid = 0;
	public static int iAObj_Grade = 0;
	public static int iAObj_AllGrade = 0;
	public static cArrangeObject cBackUpArrangeObject = null;
	public static string strCoupon = string.Empty;
	public static cZoneLocker[] acZoneLockers = null;
	public static cIncubator[] m_Incubator = null;
	public static cHybrids[] m_Hybrid = null;
	public static cNpcObject[] acNpcObject = null;
	public static int iNpcObjectCount = 0;
	/// <summary>
	/// sTimer element returned by ReservationBattleTime; BattleTimeClear and BattleRemainTime cast
	/// it back with as.
	/// </summary>
	public static object kBattleTimeKey = null;
	public static MainObjectScript vMos;
	/// <summary>
	/// Zone indices whose lockers get bContentCheck and an eZoneLockerAdd call in init; NewZoneLock
	/// restyles their covers.
	/// </summary>
	public static UnityScript.Lang.Array avContentsUseZone = new UnityScript.Lang.Array();
	public static int iReservationZoneOpenIndex = -1;

	public const int final_iHibridCount = 3;
	/// <summary>
	/// One reservation per hybrid slot, sized by final_iHibridCount and indexed by slot number in
	/// the Hibrid methods.
	/// </summary>
	public static cReservation[] kHibridReservation;
	public const int final_iIncubatorCount = 4;		// 부화기추가
	public static cReservation[] kIncubatorReservation;
	/// <summary>
	/// Slot index of the object being moved, set by ObjectReArrangeBegin; -1 means no move is in
	/// progress.
	/// </summary>
	public static int iReArrangeObj = -1;
	public static bool bReservationZoneOpen = false;
	public static object kReservationZoneOpenKey = null;
	/// <summary>
	/// Number of valid entries at the front of aiZoneOpenIndeces; NpcArrange picks from these, and
	/// ZooGradeCheck compares this value.
	/// </summary>
	public static int iZoneOpenCount = 0;
	/// <summary>
	/// Opened zone indices in opening order, padded with -1; 64 entries suffice because ZoneOpen
	/// refuses an already open zone.
	/// </summary>
	public static int[] aiZoneOpenIndeces = null;
	public static bool bPurchaseInit = false;
	/// <summary>
	/// Notification ids passed to the Android g_AlarmNotiSet and g_AlarmNotiDel calls; AlarmCheck
	/// deletes ids 0 through iArarmNoti_Num-1 before scheduling new ones.
	/// </summary>
	public const int iArarmNoti_00 = 0;
	public const int iArarmNoti_GetMoney = 1;
	public const int iArarmNoti_Breed00 = 2;
	public const int iArarmNoti_Breed01 = 3;
	public const int iArarmNoti_Breed02 = 4;
	public const int iArarmNoti_Inqu00 = 5;
	public const int iArarmNoti_Inqu01 = 6;
	public const int iArarmNoti_Inqu02 = 7;
	public const int iArarmNoti_Land = 8;
	public const int iArarmNoti_Bp = 9;
	public const int iArarmNoti_DB = 10;
	public const int iArarmNoti_Num = 11;

	/// <summary>
	/// Reservation life cycle: None means idle, Ing means a timer is running, and Done means the
	/// timer fired.
	/// </summary>
	[Serializable] public enum eReservationType : int { None=0, Ing, Done }
	/// <summary>
	/// Timer slot shared by the hybrid and incubator tables: eRType is the state, iIndex is the
	/// data-table index being produced, and kKey holds the sTimer element.
	/// </summary>
	[Serializable] public class cReservation {
		public cReservation() {
			eRType = eReservationType.None;
			iIndex = -1;
		}
		/// <summary>
		/// Returns the slot to idle; HibirdClear calls this after killing the timer in kKey.
		/// </summary>
		public virtual void Clear() {
			eRType = eReservationType.None;
			iIndex = -1;
			kKey = null;
		}
		/// <summary>
		/// Marks completion but keeps iIndex, so the finished item can still be read after the
		/// timer is gone.
		/// </summary>
		public virtual void Done() {
			eRType = eReservationType.Done;
			kKey = null;
		}
		public eReservationType eRType;
		public int iIndex;
		public object kKey;
	};

	/// <summary>
	/// Lets a C# delegate be registered on Boo event lists: Call forwards the argument array to
	/// DynamicInvoke, so the count and types raised by the event must match the delegate.
	/// </summary>
	private sealed class CallableFunction : Boo.Lang.ICallable
	{
		private readonly Delegate m_Function;
		public CallableFunction(Delegate function) { m_Function = function; }
		public object Call(object[] args) { return m_Function.DynamicInvoke(args); }
	}
	
	/// <summary>
	/// Notification hubs raised by this class: eNpcArrange gets (npc, node), eNpcDeArrange gets the
	/// npc before its slot is nulled, eObjectRankSet gets each newly placed object, and the zone
	/// events get lockers or indices.
	/// </summary>
	public static EventMulticaster eNpcArrange = new EventMulticaster();
	public static EventMulticaster eNpcDeArrange = new EventMulticaster();
	public static EventMulticaster eObjectRankSet = new EventMulticaster();
	public static EventMulticaster eZoneLockerAdd = new EventMulticaster();
	public static EventMulticaster eZoneNotUseAdd = new EventMulticaster();
	public static EventMulticaster eZoneLockerOpen = new EventMulticaster();
	public static EventMulticaster efnReservationZoneOpen = new EventMulticaster();
	public static EventMulticaster eIncubatorEndChange = new EventMulticaster();

	public static int GetMyAObjCount() { return iMyArrangeObjectCount; }
	public static cArrangeObject GetMyAObj(int id) { return acMyArrangeObject[id]; }
	/// <summary>
	/// Linear scan of the snapshot for the first object with the given table index; returns null
	/// when none matches or the snapshot is empty.
	/// </summary>
	public static cArrangeObject GetMyAObjByTableIndex(int iTabelIndex) {
		int i = 0;
		while (i < iMyArrangeObjectCount) {
			cArrangeObject iter = acMyArrangeObject[i];
			if ( null != iter && iTabelIndex == iter.iArrangeObjTableIndex ) return iter;
			i++;
		}
		return null;
	}
	
	/// <summary>
	/// With bCopy true, copies the first iArrangeObjectCount live slots into a fresh 2048-slot
	/// array; with false, drops the snapshot and zeroes its count.
	/// </summary>
	public static void SetMyArrangeObj(bool bCopy) {
		if ( bCopy ) {
			iMyArrangeObjectCount = iArrangeObjectCount;
			acMyArrangeObject = new cArrangeObject[2048];
			for (int i = 0; i < iMyArrangeObjectCount; i++ ) {
				acMyArrangeObject[i] = acArrangeObject[i];
			}
		} else {
			acMyArrangeObject = null;
			iMyArrangeObjectCount = 0;
		}
	}
	
	public static string GetCoupon() { return strCoupon; }
	public static bool SetCoupon(string text) {
		if ( "123" == text || "111" == text ) return true;
		return false;
	}
	
	public static void BattleTimeClear() {
		sTimer.Element element = kBattleTimeKey as sTimer.Element;
		sTimer.KillDo(element);
	}	
	/// <summary>
	/// Schedules a timer 300 seconds from now with an empty callback; only its remaining time is
	/// used, through BattleRemainTime.
	/// </summary>
	public static void ReservationBattleTime() { kBattleTimeKey = sTimer.Set(GetCurrentTimeSec()+300, () => {}); }
	public static long BattleRemainTime() { 
		sTimer.Element element = kBattleTimeKey as sTimer.Element;
		return sTimer.Remain_Sec(element);
	}
	
	public static int GetNpcObjectCount() { return iNpcObjectCount; }
	public static cNpcObject GetNpcObject(int iIndex) { return acNpcObject[iIndex]; }
	public static long GetCurrentTimeSec() { return (long)sUtility.Sec(); }
		
	/// <summary>
	/// Marks the staff info as arranged, then places the NPC at a random open node; NpcArrange's
	/// result is ignored, so the info can stay arranged even when no NPC object is created.
	/// </summary>
	public static void Npc_StaffBuy(int iInfoIndex) {		
		cNpcInfo npcInfo = scDataTable.GetNpcInfo(iInfoIndex);
		if ( null == npcInfo ) return;
		npcInfo.Arrange();
		NpcArrange(iInfoIndex, -1);
	}
	
	/// <summary>
	/// Walks all 128 slots; NpcDeArrange returns early on empty ones, so iNpcObjectCount only drops
	/// for real NPCs.
	/// </summary>
	public static void NpcDeArrangeAll() {
		int acNpcCount = acNpcObject.Length;
		for ( int i = 0; i < acNpcCount; i++ ) {
			NpcDeArrange(i);
		}
	}
	
	/// <summary>
	/// Removes one NPC: releases its info entry, raises eNpcDeArrange while the slot still holds
	/// the object, then empties the slot and lowers the count.
	/// </summary>
	public static void NpcDeArrange(int iIndex) {
		if ( null == acNpcObject[iIndex] ) return;
		
		cNpcInfo npcInfo = scDataTable.GetNpcInfo(acNpcObject[iIndex].iInfoIndex);
		npcInfo.DeArrange();
		// Listeners get the object before the slot is nulled, so they can still read its fields.
		eNpcDeArrange.invoke(acNpcObject[iIndex]);
		acNpcObject[iIndex] = null;
		iNpcObjectCount--;
	}
	
	/// <summary>
	/// 직원 정보 인덱스로 직원 삭제
	/// </summary>
	/// <param name="IIndex">직원 정보 인덱스.</param>
	public static void NpcDeArrageByInfoIndex(int IIndex) {
		// Stops at the first NPC with a matching info index, so each call removes at most one NPC
		// even if several share it.
		for ( int i = 0; i < acNpcObject.Length; i++ ) {
			if ( null == acNpcObject[i] ) continue;
				
			if ( IIndex == acNpcObject[i].iInfoIndex  ) {
				cNpcInfo npcInfo = scDataTable.GetNpcInfo(acNpcObject[i].iInfoIndex);
				npcInfo.DeArrange();
				eNpcDeArrange.invoke(acNpcObject[i]);
				acNpcObject[i] = null;
				iNpcObjectCount--;
				break;
			}
		}
	}
	
	/// <summary>
	/// Creates an NPC on a random free node of an open zone. It returns true only when a free NPC
	/// slot existed and a node was found. Only iNode == -1 can succeed: any other value leaves
	/// bCanMove false and returns false.
	/// </summary>
	public static bool NpcArrange(int iInfoIndex, int iNode) {
		bool bUseMaker = false;
		int iMakerIndex = 0;
		int i = 0;
		// Finds the first empty slot among the 128 created by init; if all are full, bUseMaker
		// stays false and no NPC is made.
		for ( i = 0; i < 128; i++ ) {
			if ( null == acNpcObject[i] ) {
				bUseMaker = true;
				iMakerIndex = i;
				break;
			}
		}
		bool bCanMove = false;
		// One open zone is chosen once, then up to 20 random nodes inside it are tried; if none is
		// free, the method gives up.
		if ( -1 == iNode && 0 < iZoneOpenCount ) {
			int iZoneList = UnityEngine.Random.Range(0,iZoneOpenCount);
			for (int RecursiveCut = 0;RecursiveCut < 20; RecursiveCut++ )
			{
				// Zone index z maps to zone row z/8 and column z%8. The zone's first node is
				// row*800 + col*10, because a zone is 10 grid rows of 80 nodes and 10 columns
				// wide. Zone 27 gives 3*800 + 3*10 = 2430.
				int iX = aiZoneOpenIndeces[iZoneList] / 8;
				int iY = aiZoneOpenIndeces[iZoneList] % 8;
				int iZonecutnode = iX * 800 + iY * 10;
				int iFinalpos_x = UnityEngine.Random.Range(0, 10);
				int iFinalpos_y = UnityEngine.Random.Range(0, 10);
				// Adds a row offset of 0–9 (×80) and a column offset of 0–9. In zone 27 with x=4
				// and y=7 this gives 2430 + 560 + 4 = 2994.
				iNode = iZonecutnode + (iFinalpos_y * 80 + iFinalpos_x);
				if ( 0 == acNodes[iNode].iNodeUseType ) {
					bCanMove = true;
					break;
				}
			}
		}
		if ( false == bCanMove ) return false;
		
		int iFinalNode = iNode;
		// Picks a walk target next to the start node: 0 is right, 1 is the next row, 2 is left and
		// 3 is the previous row. Values 4 and 5 keep the start node. Each check keeps the target
		// inside the 80×80 grid, but its occupancy is not tested.
		int randMoveNode = UnityEngine.Random.Range(0,6);
		if ( 0 == randMoveNode ) {
			if ( 0 != (iNode+1) % 80 ) iFinalNode = iNode+1;
		} else if ( 1 == randMoveNode ) {
			if ( iNode < 6320 ) iFinalNode = iNode+80;
		} else if ( 2 == randMoveNode ) {
			if ( 0 != iNode%80 ) iFinalNode = iNode-1;
		} if ( 3 == randMoveNode ) {
			if ( iNode > 79 ) iFinalNode = iNode-80;
		} 
		
		// The NPC starts idle at iNode, heading to iFinalNode; eNpcArrange gets the start node.
		if ( bUseMaker ) {
			acNpcObject[iMakerIndex] = new cNpcObject();
			cNpcObject npcObj = acNpcObject[iMakerIndex];
			
			acNpcObject[iMakerIndex].iInfoIndex = iInfoIndex;
			npcObj.faccSkillGenTime = 0;
			npcObj.iCurrentAniIndex = 0;
			npcObj.iCurrentSkillPlayCount = 0;
			npcObj.iNpcAction = 0;
			npcObj.iNpcMoveCurrent = iNode;
			npcObj.iNpcMoveDestination = iFinalNode;
			
			iNpcObjectCount++;
			
			eNpcArrange.invoke(npcObj, iNode);
		}
		
		return bUseMaker;
	}
	
	/// <summary>
	/// Builds the whole model from scratch and must run before any other member is used. It finds
	/// the MainObject script, allocates the node, object, NPC, zone and reservation arrays, opens
	/// zone 27, and hooks the park-load and item events. Calling it again replaces all arrays and
	/// adds the event handlers a second time.
	/// </summary>
	public static void init() {
		vMos = (MainObjectScript)GameObject.Find("MainObject").GetComponent("MainObjectScript");
		
		acNpcObject			= new cNpcObject[128];
		acArrangeObject		= new cArrangeObject[2048];
		cBackUpArrangeObject = new cArrangeObject();
		iArrangeObjectCount = 0;
		acNodes = new cNode[6400];
		// Each node's centre (x+0.5, y+0.5) is scaled by √2, rotated 45° and has its y halved,
		// which makes an isometric layout. fOriginx comes out as about cx−cy and fOriginy as about
		// (cx+cy)/2, so node 0 maps to about (0, 0.5).
		float fRotater = 45*Mathf.PI/180;
		for ( int y = 0; y < 80; y++ ) {
			for ( int x = 0; x < 80; x++ ) {
				int iNodeIndex = y*80+x;
				
				acNodes[iNodeIndex] = new cNode();
				acNodes[iNodeIndex].fCenterx = 0.5f + x;
				acNodes[iNodeIndex].fCentery = 0.5f + y;
				acNodes[iNodeIndex].iNodeUseType = 1;
				float fFirstCalc_x = acNodes[iNodeIndex].fCenterx * 1.4142135f;
				float fFirstCalc_y = acNodes[iNodeIndex].fCentery * 1.4142135f;
				acNodes[iNodeIndex].fOriginx = fFirstCalc_x * Mathf.Cos(fRotater) - fFirstCalc_y * Mathf.Sin(fRotater);
				acNodes[iNodeIndex].fOriginy = ( fFirstCalc_x * Mathf.Sin(fRotater) + fFirstCalc_y * Mathf.Cos(fRotater) ) * 0.5f;
			}
		}

		// Lists zones 9–13, 17–21, 25–29, 33–37 and 41–45, which form the 5×5 block at zone rows
		// 1–5 and columns 1–5.
		for ( int j = 0; j < 5; j ++ )
		{
			for ( int k = 0; k < 5; k++ ) 
			{
				int iNodeIndexOfZone = 9 + j * 8 + k;
				avContentsUseZone.Add(iNodeIndexOfZone);
			}
		}
		
		// All 64 zones start locked. vPos steps +10 x and +5 z per column and −10 x and +5 z per
		// row, at a fixed y of −99.
		acZoneLockers = new cZoneLocker[64];
		for ( int i = 0; i < 8; i++ ) {
			for ( int j = 0; j < 8; j++ ) {
				int iCurrentZoneIndex = i*8+j; 
				
				acZoneLockers[iCurrentZoneIndex] = new cZoneLocker();
				cZoneLocker zl = acZoneLockers[iCurrentZoneIndex];
				zl.iIndex = iCurrentZoneIndex;
				zl.bLock = true;
				zl.vPos = new Vector3(0-i*10+10*j , -99 ,5+i*5+5*j);
				for ( int p = 0; p < avContentsUseZone.length; p++ )
				{
					if ( object.Equals(avContentsUseZone[p], iCurrentZoneIndex) )
					{
						eZoneLockerAdd.invoke(zl);
						zl.bContentCheck = true;
					}
				}
			}
		}
		
		// Clears the open-zone list; iZoneOpenCount is not reset here.
		aiZoneOpenIndeces = new int[64];
		for ( int __i = 0; __i < aiZoneOpenIndeces.Length; __i++ ) aiZoneOpenIndeces[__i] = -1;
		
		// Three incubator objects but final_iIncubatorCount (4) incubator reservations; the two
		// tables are sized separately.
		m_Incubator = new cIncubator[3];
		for ( int __i = 0; __i < 3; __i++ ) {
			m_Incubator[__i] = new cIncubator();
			m_Incubator[__i].iStatus = 0;
			m_Incubator[__i].bLock = true;
			m_Incubator[__i].iCost = 100;
		}
		
		// Only the first hybrid slot starts with status 1; all three stay locked and cost 100.
		m_Hybrid = new cHybrids[3];
		for ( int __i = 0; __i < 3; __i++ ) {
			m_Hybrid[__i] = new cHybrids();
			if ( 0 == __i ) m_Hybrid[__i].iStatus = 1;
			else		   m_Hybrid[__i].iStatus = 0;
			
			m_Hybrid[__i].bLock = true;
			m_Hybrid[__i].iCost = 100;
		}

		kIncubatorReservation = new cReservation[final_iIncubatorCount];
		for ( int __i = 0; __i < final_iIncubatorCount; __i++ ) {
			kIncubatorReservation[__i] = new cReservation();
			kIncubatorReservation[__i].Clear();
		}

		kHibridReservation = new cReservation[final_iHibridCount];
		for ( int __i = 0; __i < final_iHibridCount; __i++ ) {
			kHibridReservation[__i] = new cReservation();
			kHibridReservation[__i].Clear();
		}

		NpcArrange(0, -1);
		
		SetGameLevel(0);
		SetGameExp(0);
		
		// Zone 27 is opened with bServerPush true, so its 10×10 nodes become free without
		// ServerLoadAddTrash being called.
		ZoneOpen(27, true);
		
		Camera.main.transform.position = new Vector3(0, 30, 35);
		// Each handler is wrapped in CallableFunction so the event lists can call it by
		// reflection, with arguments matching the Action type.
		sGameEvent.onParkLoad.add( new CallableFunction(new Action(AfterServerDataLaod)) );
		sGameEvent.onItemUpdate.add( new CallableFunction(new Action<sGameDB.Item>(UpdateItem)) );
		sGameEvent.onItemDelete.add( new CallableFunction(new Action<long>(DeleteItem)) );
	}

	/// <summary>
	/// Type ids 100–199 are staff and go through Npc_StaffBuy. Any other item is placed if unknown,
	/// or deleted and placed again when its node or rotation changed. The neighbour update runs for
	/// known items whether or not they moved.
	/// </summary>
	private static void UpdateItem(sGameDB.Item item) {
		if ( 100 <= item.iTypeId && 200 > item.iTypeId ) Npc_StaffBuy(item.iTypeId);
		else {
			cArrangeObject ao = FindItem(item.iItemId);
			if ( null != ao ) {
				bool bRot = false;
				if ( 0 < item.iRot ) bRot = true;
				if ( ao.iArrangeNodeIndex != item.iPos || ao.bRot != bRot ) {
					_ObjectDelete(item.iItemId);
					_ObjectArrange(item.iItemId, item.iPos, item.iTypeId, 0 != item.iRot);
				}
				vMos.ObjectNeighbor(ao);
			} else _ObjectArrange(item.iItemId, item.iPos, item.iTypeId, 0 != item.iRot);
		}
	}

	/// <summary>
	/// The item is read before deletion to tell staff from objects; if the lookup returns null, it
	/// is treated as an object and removed by item id.
	/// </summary>
	private static void DeleteItem(long iItemId) {
		sGameDB.Item item = sGameDB.GetItem(iItemId);
		if ( null != item && 100 <= item.iTypeId && 200 > item.iTypeId ) NpcDeArrageByInfoIndex(item.iTypeId);
		else _ObjectDelete(iItemId);
	}
	
	/// <summary>
	/// Rebuilds the park after server data arrives. The zones are relocked, then each zone is
	/// opened or reserved from the server's open times. Object footprints are rewritten afterwards,
	/// because ZoneOpen resets every node in a zone to free. Reversing that order would erase the
	/// occupancy of placed objects.
	/// </summary>
	public static void AfterServerDataLaod() { 
		NewZoneLock();

		scUseMainCamera.CameraClear();
		
		if ( sGameDB.CheckVandMy() ) {
			vMos.ChangeBaseMoveSel(0); 
			AlarmCheck();
		} else vMos.ChangeBaseMoveSel(3);
		
		// 모든 구역 열기
		for (int i = 0; i < 64; i++ ) {
			long iZoneOpenTime = -1;
			// The -1111 park id uses a fixed set of open zones (18, 19, 26, 27) instead of the
			// server's zone info.
			if ( -1111 == sGameDB.vdb.park.iParkId ) {
				switch (i) {
				// 튜토리얼에서 열리는 구역
				case 18:
				case 19:
				case 26:
				case 27:
				iZoneOpenTime = 0;
				break;
				}
			} else {	
					iZoneOpenTime = sGameDB.GetZoneInfo(i);
			}
			
			// An open time of 0 opens the zone now, -1 leaves it locked, and any other value
			// starts the reservation display through funcReservationZoneOpen.
			if ( 0 == iZoneOpenTime ) ZoneOpen(i, true);
			else if ( -1 == iZoneOpenTime ) continue;
			else vMos.funcReservationZoneOpen.Invoke(GetZoneLocker(i));
		}
		// Passes bCallOther true, so the existing aiUseNodeIndexes are kept for sizes 2–4 and only
		// the node grid is repainted.
		for ( int i = 0; i < iArrangeObjectCount; i++ ) {
			ObjectArrangeInfoWrite(i,true);
		}
		vMos.ServerLoadAddTrash();

		vMos.ZumRateSet(1.4285f);


		// Resets the camera to x 0, z 35 and orthographic size 5, keeping its current height.
		Vector3 vCameraPos = Camera.main.transform.position;
		vCameraPos.x = 0;
		Camera.main.transform.position = vCameraPos;
		vCameraPos = Camera.main.transform.position;
		vCameraPos.z = 35;
		Camera.main.transform.position = vCameraPos;
		Camera.main.orthographicSize = 5;
		
		HUDScript Cs_HUD = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		if ( sGameDB.CheckVandMy() ) {
			Cs_HUD.SetGradeSettting();
			Cs_HUD.SetDinopurchase();
		}
		if ( true == Cs_HUD.HUDLoading.gameObject.active ) {
			Cs_HUD.HUDLoading.gameObject.SetActiveRecursively(false);
		}
		if ( true == Cs_HUD.HUDLoadingText.gameObject.active ) {
			Cs_HUD.HUDLoadingText.gameObject.SetActiveRecursively(false);
		}

		firstmake firstMake = (firstmake)GameObject.Find("MainGameCamera").GetComponent("firstmake");
		firstMake.SetLoading();

		// Existing NPCs are removed before staff are recreated from the downloaded items, so staff
		// are not duplicated when the park reloads.
		NpcDeArrangeAll();
		
		//  서버에서 아이템을 다운받은 후 직원을 생성
		Cs_HUD.SetRandomguest();	// 노점상 생성
		foreach (DictionaryEntry entry in sGameDB.vdb.items) {
			sGameDB.Item item = (sGameDB.Item)entry.Value;
			if ( 100 <= item.iTypeId && 200 > item.iTypeId )
				Npc_StaffBuy(item.iTypeId);
		}
	}
	
	/// <summary>
	/// Returns the slot's eReservationType as an int; an unset slot counts as None.
	/// </summary>
	public static int HibridState(int iIndex) {
		cReservation iHibrid = kHibridReservation[iIndex];
		if ( null == iHibrid ) return (int)eReservationType.None;
		
		return (int)iHibrid.eRType;
	}
	
	/// <summary>
	/// Starts a hybrid timer only when the slot is idle and the hybrid table has an entry for
	/// iUseIndex; otherwise nothing changes. The timer length is hibridInfo.time seconds from now.
	/// </summary>
	public static void ReservationHibrid(int iIndex, int iUseIndex) {
		cReservation iReserveHibrid = kHibridReservation[iIndex];
		if ( null == iReserveHibrid ) return;		
		if ( eReservationType.None != iReserveHibrid.eRType ) return;
		
		cHybrid hibridInfo = scDataTable.GetHybrid(iUseIndex);
		if ( null == hibridInfo ) return;
		
		iReserveHibrid.eRType = eReservationType.Ing;
		iReserveHibrid.iIndex = iUseIndex;
		// The lambda captures this slot and iIndex, so on expiry it marks that slot Done and
		// raises onHibridReserveFinish with the slot number.
		iReserveHibrid.kKey = sTimer.Set(GetCurrentTimeSec()+hibridInfo.time, () => { 
			iReserveHibrid.Done();
			sGameEvent.onHibridReserveFinish.invoke(iIndex);
		} );
	}
	
	/// <summary>
	/// Remaining seconds while the slot is Ing; -1 for idle, finished or missing slots.
	/// </summary>
	public static long HibirdRemainTime(int iIndex) {
		cReservation iHibrid = kHibridReservation[iIndex];
		if ( null == iHibrid ) return -1;
		if ( eReservationType.Ing != iHibrid.eRType ) return -1;
		sTimer.Element element = iHibrid.kKey as sTimer.Element;
		return sTimer.Remain_Sec(element);
	}
	
	/// <summary>
	/// Kills any pending timer and returns the slot to None; returns -1 only when the slot itself
	/// is null.
	/// </summary>
	public static int HibirdClear(int iIndex) {
		cReservation iHibrid = kHibridReservation[iIndex];
		if ( null == iHibrid ) return -1;
		sTimer.Element element = iHibrid.kKey as sTimer.Element;
		sTimer.KillDo(element);
		iHibrid.Clear();
		return 0;
	}
	
	// 부화기추가
	public static int IncubatorState(int iIndex) {
		cReservation iInc = kIncubatorReservation[iIndex];
		if ( null == iInc ) return (int)eReservationType.None;
		
		return (int)iInc.eRType;
	}

	public static bool ZoneOpenState() { return bReservationZoneOpen; }
	public static cZoneOpenInfo ZoneOpenInfo() { return scDataTable.GetZoneOpenInfo(iZoneOpenCount); }
	
	/// <summary>
	/// Puts every zone back to the locked state: it clears white trash, relocks open zones and
	/// blocks their nodes, removes each zone's trash objects, restores the covers of the content
	/// zones, and empties the open-zone list. Callers must reopen zones afterwards.
	/// </summary>
	public static void NewZoneLock() {
		vMos.DestroyAllWhiteTrash();
		for ( int index = 0; index < acZoneLockers.Length; index++ ) {
			cZoneLocker zoneLock = null;
			zoneLock = acZoneLockers[index];
			// Only zones that were open are relocked and announced through eZoneLockerAdd; their
			// 100 nodes go back to type 1.
			if ( false == zoneLock.bLock ) {
				zoneLock.bLock = !zoneLock.bLock;
				eZoneLockerAdd.invoke(zoneLock) ;
				int iX = index / 8;
				int iY = index % 8;
				int iZonecutnode = iX * 800 + iY * 10;
				for ( int indexcut_X = 0; indexcut_X < 10; indexcut_X++ )
				{
					for (int indexcut_Y = 0; indexcut_Y < 10; indexcut_Y++ )
					{
						acNodes[iZonecutnode + ( indexcut_X*80 + indexcut_Y )].iNodeUseType = 1;
					}
				}
			}
			
			// Trash cleanup and the cover reset run for every zone, locked or not.
			zoneLock.bAddTrash = false;
			if ( null != zoneLock.avTrash ) {
				for ( int i = 0; i < zoneLock.avTrash.length; i++ ) {
					GameObject kGo = (GameObject)zoneLock.avTrash[i];
					vMos.DestroyGameObject(kGo);
				}
				zoneLock.avTrash = null;
			}
			// Makes the cover fully opaque and hides the four opener objects after resetting them
			// to white.
			if ( true == zoneLock.bContentCheck ) {
				Color coverColor = zoneLock.ViewObject.transform.Find("view_zonecover").renderer.material.color;
				coverColor.a = 1;
				zoneLock.ViewObject.transform.Find("view_zonecover").renderer.material.color = coverColor;
				zoneLock.ViewObject.transform.Find("ZoneOpener00").gameObject.renderer.material.color = Color.white;
				zoneLock.ViewObject.transform.Find("ZoneOpener01").gameObject.renderer.material.color = Color.white;
				zoneLock.ViewObject.transform.Find("ZoneOpener02").gameObject.renderer.material.color = Color.white;
				zoneLock.ViewObject.transform.Find("ZoneOpener03").gameObject.renderer.material.color = Color.white;
				zoneLock.ViewObject.transform.Find("ZoneOpener00").gameObject.active = false;
				zoneLock.ViewObject.transform.Find("ZoneOpener01").gameObject.active = false;
				zoneLock.ViewObject.transform.Find("ZoneOpener02").gameObject.active = false;
				zoneLock.ViewObject.transform.Find("ZoneOpener03").gameObject.active = false;
			}
		}
		
		// Resets the list after the loop so a later ZoneOpen starts filling from entry 0.
		for ( int i = 0; i < aiZoneOpenIndeces.Length; i++ ) aiZoneOpenIndeces[i] = -1;
		iZoneOpenCount = 0;
	}
	
	/// <summary>
	/// Opens a locked zone: it appends the zone to the open list, unlocks it, raises
	/// eZoneLockerOpen, and frees its 10×10 nodes by setting them to 0. This overwrites any object
	/// occupancy in those nodes.
	/// </summary>
	public static void ZoneOpen(int iZoneIndex, bool bServerPush) {
		cZoneLocker zoneLock = acZoneLockers[iZoneIndex];
		// Opening an already open zone does nothing, which keeps aiZoneOpenIndeces free of
		// duplicates.
		if ( false == zoneLock.bLock )
		{
			return;
		}
		aiZoneOpenIndeces[iZoneOpenCount] = iZoneIndex;
		iZoneOpenCount++;
		
		zoneLock.bLock = !zoneLock.bLock;
		eZoneLockerOpen.invoke(iZoneIndex, bServerPush);
		int iX = iZoneIndex / 8;
		int iY = iZoneIndex % 8;
		int iZonecutnode = iX * 800 + iY * 10;
		for (int indexcut_X = 0; indexcut_X < 10; indexcut_X++ )
		{
			for (int indexcut_Y = 0; indexcut_Y < 10; indexcut_Y++ )
			{
				acNodes[iZonecutnode + ( indexcut_X*80 + indexcut_Y )].iNodeUseType = 0;
			}
		}	
		
		// Trash is added only when the zone is opened locally, not when the server is pushing
		// state.
		if ( false == bServerPush ) {
			vMos.ServerLoadAddTrash();
		}
	}
	
	/// <summary>
	/// Kills the pending zone-open timer only while bReservationZoneOpen is true; the flag itself
	/// is left unchanged.
	/// </summary>
	public static void ZoneOpenClear() {
		bool onFade = true;
		if ( onFade == bReservationZoneOpen ) {
			sTimer.Element element = kReservationZoneOpenKey as sTimer.Element;
			sTimer.KillDo(element);
		}
	}
	
	public static cZoneLocker GetZoneLocker(int iZoneIndex) { return acZoneLockers[iZoneIndex]; }
	public static cIncubator GetIncubator(int iIndex) { return m_Incubator[iIndex]; }
	public static cHybrids GetHybrid(int iIndex) { return m_Hybrid[iIndex]; }

	public static void SetGameLevel(int iValue) { sGameDB.Level = iValue; }
	public static int GetGameLevel() { return sGameDB.Level; }
	public static void SetGameExp(int iValue) { sGameDB.Exp = iValue; }
	public static int GetGameExp() { return (int)sGameDB.Exp; }
	public static bool GameExpAdd(int iExp) { 
		sGameDB.Exp += iExp;	// 경험치를 더한다.
		
		return true;
	}
	
	/// <summary>
	/// Scans all 2048 slots, not just up to the high-water mark; returns the first object with the
	/// item id, or null.
	/// </summary>
	public static cArrangeObject FindItem(long iItemId) {
		cArrangeObject item = null;
		for (int i=0;i<scGameModel.acArrangeObject.Length;i++ ) {
			item = scGameModel.acArrangeObject[i];
			if ( null != item ) {
				if ( item.iItemId == iItemId ) return item;
			}
		}
		return null;	
	}
	
	/// <summary>
	/// Same scan as FindItem but returns the slot index, or -1 when absent.
	/// </summary>
	public static int FindItemIndex(long iItemId) {
		cArrangeObject item = null;
		for (int i=0;i<scGameModel.acArrangeObject.Length;i++ ) {
			item = scGameModel.acArrangeObject[i];
			if ( null != item ) {
				if ( item.iItemId == iItemId ) return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Asks sGameDB to grant the reward for a filled slot; false is returned in both branches.
	/// </summary>
	public static bool GetArrangeReward(int iArrangeIndex) {
		// iArrangeIndex 배치 정보 배열의 인덱스.
		if ( null == acArrangeObject[iArrangeIndex] ) return false;
		sGameDB.ItemReward(acArrangeObject[iArrangeIndex].iItemId);
		return false;
	}
	
	public static void AddTrashMoney() { 
		sLog2.dbgln("sGameDB.Money += (20)");
	}

	/// <summary>
	/// -1 gives null; any other index is read directly from the slot array.
	/// </summary>
	public static cArrangeObject GetArrangeObject(int iIndex) { return -1==iIndex?null:acArrangeObject[iIndex]; }
	public static cArrangeObject GetReArrangeObj() { return -1==iReArrangeObj?null:acArrangeObject[iReArrangeObj]; }
	/// <summary>
	/// Starts moving an object: it records the slot and frees every node of its footprint, so
	/// EnableArrange treats those nodes as empty and the object can land partly over its old place.
	/// If the slot is empty, iReArrangeObj is still set.
	/// </summary>
	public static void ObjectReArrangeBegin(int iArrangeID) {
		iReArrangeObj = iArrangeID;
		cArrangeObject ao = acArrangeObject[iArrangeID];
		if ( null == ao ) return;
		cArrangeObjectInfo aoInfo = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
		
		for ( int n = 0; n < aoInfo.iSize*aoInfo.iSize; n++ ) {
			int iNodeIndex = ao.aiUseNodeIndexes[n];
			acNodes[iNodeIndex].iNodeUseType = 0;
			acNodes[iNodeIndex].iArrangeIndex = -1;
		}
	}
	
	/// <summary>
	/// Ends a move. If the node and rotation are unchanged, it is treated as a cancel. Otherwise
	/// the new position goes to sGameDB.ItemSetPos. Either way, the old node and rotation are
	/// written back to the grid here. The object only moves locally when UpdateItem later sees a
	/// different iPos or rotation.
	/// </summary>
	public static void ObjectReArrangeDo(int iNode, bool bRot, bool bCancle) {
		if ( -1 == iReArrangeObj ) return;
		if ( null == acArrangeObject[iReArrangeObj] ) return;
		cArrangeObject ao = acArrangeObject[iReArrangeObj];
		// aiUseNodeIndexes[0] is always the anchor node for every size, so it matches the node the
		// player chose.
		if ( ao.aiUseNodeIndexes[0] == iNode && ao.bRot == bRot ) bCancle = true;
		if ( false == bCancle ) sGameDB.ItemSetPos(ao.iItemId, iNode, true == bRot ? 1 : 0);
		iNode = ao.iArrangeNodeIndex;
		bRot = ao.bRot;
		
		ao.iIndex = iReArrangeObj;
		ao.bRot = bRot;
		ao.iArrangeNodeIndex = iNode;
		// bCallOther false rebuilds aiUseNodeIndexes and re-marks the footprint that
		// ObjectReArrangeBegin freed.
		ObjectArrangeInfoWrite(iReArrangeObj, false);

		if ( bCancle ) ao.ViewObject.SetActiveRecursively(true);
		iReArrangeObj = -1;
	}
	
	/// <summary>
	/// Finds the object covering the node and asks sGameDB to sell it; local removal happens in
	/// _ObjectDelete when the delete event arrives.
	/// </summary>
	public static void ObjectDelete(int iNode) {
		int iAObjIndex = acNodes[iNode].iArrangeIndex;
		cArrangeObject iArrangeObj = acArrangeObject[iAObjIndex];
		sGameDB.ItemSell(iArrangeObj.iItemId);
	}

	/// <summary>
	/// Removes an object locally: it raises onGameLogicDeArrangeObj while the object is still in
	/// place, frees its footprint, releases the table entry, empties the slot and recounts. An
	/// unknown id does nothing.
	/// </summary>
	public static void _ObjectDelete(long iItemId) { 
		int index = FindItemIndex(iItemId);
		if ( -1 >= index ) return;
		cArrangeObject ao = acArrangeObject[index];
		cArrangeObjectInfo ap = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
		sGameEvent.onGameLogicDeArrangeObj.invoke(ao);
		for ( int n = 0; n < ap.iSize*ap.iSize; n++ ) {
			int iNodeIndex = ao.aiUseNodeIndexes[n];
			acNodes[iNodeIndex].iNodeUseType = 0;
			acNodes[iNodeIndex].iArrangeIndex = -1;
		}
		
		ap.DeArrange();
		acArrangeObject[index] = null;
		
		SetAInfos();
	}
	
	/// <summary>
	/// Removes every placed object the same way as _ObjectDelete, skipping empty slots, then
	/// recounts once at the end.
	/// </summary>
	public static void AllAObjDelete() {
		int aoLength = acArrangeObject.Length;
		for ( int i = 0; i < aoLength; i++ ) {
			cArrangeObject ao = acArrangeObject[i];
			if ( null == ao ) continue;
			cArrangeObjectInfo ai = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
			sGameEvent.onGameLogicDeArrangeObj.invoke(ao);
			for ( int n = 0; n < ai.iSize*ai.iSize; n++ ) { 
				int iNodeIndex = ao.aiUseNodeIndexes[n];
				acNodes[iNodeIndex].iNodeUseType = 0;
				acNodes[iNodeIndex].iArrangeIndex = -1;
			}
			
			ai.DeArrange();
			acArrangeObject[i] = null;
		}
		
		SetAInfos();
	}
	
	/// <summary>
	/// Only slots below the high-water mark are searched; returns the first object with the table
	/// index, or null.
	/// </summary>
	public static cArrangeObject GetArrangeObjByTableIndex(int iTabelIndex) {
		int i = 0;
		while (i < iArrangeObjectCount) {
			cArrangeObject iter = acArrangeObject[i];
			if ( null != iter && iTabelIndex == iter.iArrangeObjTableIndex ) return iter;
			i++;
		}
		return null;
	}
	
	/// <summary>
	/// Recomputes the kind and grade counters from scratch by walking the live slots. Objects with
	/// no table entry are logged and skipped.
	/// </summary>
	static void SetAInfos() {
		iAObj_Dino = 0;
		iAObj_Food = 0;
		iAObj_Deco = 0;
		iAObj_Faci = 0;
		iAObj_Hybrid = 0;
		iAObj_Grade = 0;
		iAObj_AllGrade = 0;
		for ( int g = 0; g < aiAObj_Grade.Length; g++ ) aiAObj_Grade[g] = 0;
		
		for ( int i = 0; i < iArrangeObjectCount; i++ ) {
			cArrangeObject j = acArrangeObject[i];
			if ( null == j ) continue;
			cArrangeObjectInfo k = scDataTable.GetArrangeObjectInfo(j.iArrangeObjTableIndex);
			if ( null == k ) {
				Debug.Log("Not Object" + j.iArrangeObjTableIndex);
				continue;
			} 

			// Kind 0 counts as dino, 1 as food, 2 as facility and 3 as decoration; other kinds are
			// not counted.
			if (0 == k.iKind) {
				++iAObj_Dino;
			} else if (1 == k.iKind) {
				++iAObj_Food;
			} else if (3 == k.iKind) {
				++iAObj_Deco;
			} else if (2 == k.iKind) {
				++iAObj_Faci;
			}
			
			if (0 == k.iKind && true == k.bHybired) {
				++iAObj_Hybrid;
			}
			
			// For dinos, the grade tally, the grade sum and the count of grades 1–3 are updated.
			// Grades 0, 2 and 3 give aiAObj_Grade [1,0,1,1], iAObj_Grade 5 and iAObj_AllGrade 2.
			if ( 0 == k.iKind ) {
				int iTrashGrade = sGameDB.GetItemGrade(j.iItemId);
				aiAObj_Grade[iTrashGrade]++;
				iAObj_Grade += iTrashGrade;
				iAObj_AllGrade = aiAObj_Grade[1] + aiAObj_Grade[2] + aiAObj_Grade[3];
			}
		}
	}
	
	public static int GetArrangeObjCount() { return iArrangeObjectCount; }
	public static int GetArrangeObjCountUse() { return iArrangeObjectCount; }
	
	/// <summary>
	/// Marks an object's footprint on the grid with its node type and slot index, and sets
	/// iConnerIndex. When bCallOther is false, it also rebuilds aiUseNodeIndexes. Size 1 rebuilds
	/// the array always; sizes 2–4 only when bCallOther is false. Entry 0 is always the anchor.
	/// </summary>
	public static void ObjectArrangeInfoWrite(int iArrangeID, bool bCallOther) {
		cArrangeObject ao = acArrangeObject[iArrangeID];
		if ( null == ao ) return;
		cArrangeObjectInfo ai = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
		if ( null == ai ){
			Debug.Log("Not data" + ao.iArrangeObjTableIndex);
			return ;
		}
		
		// Node type is kind + 2 for kinds 0–6; any other kind writes 0, which leaves the nodes
		// looking free.
		int iNodeType = 0;
		if ( 0 == ai.iKind ) iNodeType=2;
		else if ( 1 == ai.iKind ) iNodeType=3;
		else if ( 2 == ai.iKind ) iNodeType=4;
		else if ( 3 == ai.iKind ) iNodeType=5;
		else if ( 4 == ai.iKind ) iNodeType=6;
		else if ( 5 == ai.iKind ) iNodeType=7;
		else if ( 6 == ai.iKind ) iNodeType=8;
		int iNodeIndex = ao.iArrangeNodeIndex;
		
		acNodes[iNodeIndex].iNodeUseType = iNodeType;
		acNodes[iNodeIndex].iArrangeIndex = ao.iIndex;
		// Size 1 covers only the anchor, which is also the corner.
		if ( 1 == ai.iSize ) {
			ao.aiUseNodeIndexes = new int[1];
			ao.aiUseNodeIndexes[0] = iNodeIndex;
			ao.iConnerIndex = iNodeIndex;
		} 
		else if ( 2 == ai.iSize ) {
			// Size 2 treats the anchor as the top-left corner and covers +1, +80 and +81.
			acNodes[iNodeIndex+1].iNodeUseType = iNodeType;
			acNodes[iNodeIndex+80].iNodeUseType = iNodeType;
			acNodes[iNodeIndex+81].iNodeUseType = iNodeType;
			acNodes[iNodeIndex+1].iArrangeIndex = ao.iIndex;
			acNodes[iNodeIndex+80].iArrangeIndex = ao.iIndex;
			acNodes[iNodeIndex+81].iArrangeIndex = ao.iIndex;
			
			if (false==bCallOther)
			{
				ao.aiUseNodeIndexes = new int[4];
				ao.aiUseNodeIndexes[0] = iNodeIndex;
				ao.aiUseNodeIndexes[1] = iNodeIndex + 1;
				ao.aiUseNodeIndexes[2] = iNodeIndex + 80;
				ao.aiUseNodeIndexes[3] = iNodeIndex + 81;
			}

			ao.iConnerIndex = iNodeIndex;
		}
		else if ( 3 == ai.iSize ) {
			// Size 3 is centred on the anchor and covers ±1 column and ±1 row; the corner is
			// anchor−81. For anchor 2435 this covers 2354–2356, 2434–2436 and 2514–2516.
			acNodes[(iNodeIndex-81)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-80)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-79)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-1)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+1)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+79)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+80)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+81)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-81)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-80)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-79)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-1)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+1)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+79)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+80)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+81)].iArrangeIndex = ao.iIndex;
			
			if (false == bCallOther)
			{
				ao.aiUseNodeIndexes = new int[9];
				ao.aiUseNodeIndexes[0] = iNodeIndex;
				ao.aiUseNodeIndexes[1] = iNodeIndex - 81;
				ao.aiUseNodeIndexes[2] = iNodeIndex - 80;
				ao.aiUseNodeIndexes[3] = iNodeIndex - 79;
				ao.aiUseNodeIndexes[4] = iNodeIndex - 1;
				ao.aiUseNodeIndexes[5] = iNodeIndex + 1;
				ao.aiUseNodeIndexes[6] = iNodeIndex + 79;
				ao.aiUseNodeIndexes[7] = iNodeIndex + 80;
				ao.aiUseNodeIndexes[8] = iNodeIndex + 81;
			}

			ao.iConnerIndex = iNodeIndex - 81;
		}
		else if ( 4 == ai.iSize ) {
			// Size 4 covers rows −1 to +2 and columns −1 to +2 around the anchor, so the anchor is
			// the second cell of the second row, and the corner is anchor−81.
			acNodes[(iNodeIndex-81)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-80)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-79)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-78)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-1)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+1)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+2)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+79)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+80)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+81)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+82)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+159)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+160)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+161)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex+162)].iNodeUseType = iNodeType;
			acNodes[(iNodeIndex-81)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-80)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-79)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-78)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex-1)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+1)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+2)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+79)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+80)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+81)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+82)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+159)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+160)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+161)].iArrangeIndex = ao.iIndex;
			acNodes[(iNodeIndex+162)].iArrangeIndex = ao.iIndex;
			
			if (false == bCallOther)
			{
				ao.aiUseNodeIndexes = new int[16];
				ao.aiUseNodeIndexes[0] = iNodeIndex;
				ao.aiUseNodeIndexes[1] = iNodeIndex - 81;
				ao.aiUseNodeIndexes[2] = iNodeIndex - 80;
				ao.aiUseNodeIndexes[3] = iNodeIndex - 79;
				ao.aiUseNodeIndexes[4] = iNodeIndex - 78;
				ao.aiUseNodeIndexes[5] = iNodeIndex - 1;
				ao.aiUseNodeIndexes[6] = iNodeIndex + 1;
				ao.aiUseNodeIndexes[7] = iNodeIndex + 2;
				ao.aiUseNodeIndexes[8] = iNodeIndex + 79;
				ao.aiUseNodeIndexes[9] = iNodeIndex + 80;
				ao.aiUseNodeIndexes[10] = iNodeIndex + 81;
				ao.aiUseNodeIndexes[11] = iNodeIndex + 82;
				ao.aiUseNodeIndexes[12] = iNodeIndex + 159;
				ao.aiUseNodeIndexes[13] = iNodeIndex + 160;
				ao.aiUseNodeIndexes[14] = iNodeIndex + 161;
				ao.aiUseNodeIndexes[15] = iNodeIndex + 162;
			}

			ao.iConnerIndex = iNodeIndex - 81;
		}
	}

	/// <summary>
	/// Only sends a buy request to sGameDB (rotation as 1 or 0) and always returns 0; the object
	/// appears locally through _ObjectArrange.
	/// </summary>
	public static int ObjectArrange(int iNode, int iArrangeInfo, bool bRot) {
		sGameDB.ItemBuy(iArrangeInfo, iNode, true == bRot ? 1 : 0);
		return 0;
	}
	/// <summary>
	/// Places an object locally in the first free slot and returns its slot index, or -1 when all
	/// 2048 are taken. The caller must have checked the footprint (EnableArrange), since no
	/// occupancy test is made here.
	/// </summary>
	public static int _ObjectArrange(long iItemId, int iNode, int iArrangeInfo, bool bRot) {
		bool bUseBlank = false;
		int iReturnIndex = -1;
		int i = 0;
		for (i=0;i<2048;i++) {
			if ( null == acArrangeObject[i] ) {
				bUseBlank = true;
				iReturnIndex = i;
				break;
			}
		}
		// The high-water mark grows only when the chosen slot is at or past it. With a count of 5
		// and slot 2 empty, slot 2 is reused and the count stays 5. With slots 0–4 full, slot 5 is
		// used and the count becomes 6.
		if ( i >= iArrangeObjectCount ) iArrangeObjectCount ++;
		if ( 2048 < iArrangeObjectCount ) iArrangeObjectCount = 2048;
		if (bUseBlank) {
			acArrangeObject[iReturnIndex] = new cArrangeObject();
			cArrangeObject ao = acArrangeObject[iReturnIndex];

			ao.iItemId = iItemId;
			ao.iIndex = iReturnIndex;
			ao.bRot = bRot;
			ao.iArrangeNodeIndex = iNode;
			ao.iArrangeObjTableIndex = iArrangeInfo;

			// The footprint and aiUseNodeIndexes are already written when onGameLogicArrangeObj,
			// eObjectRankSet and ObjectNeighbor run.
			ObjectArrangeInfoWrite(iReturnIndex, false);
			sGameEvent.onGameLogicArrangeObj.invoke(ao);
			eObjectRankSet.invoke(ao);
			vMos.ObjectNeighbor(ao);
			
			cArrangeObjectInfo apInfo = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
			apInfo.Arrange();
			SetAInfos();
			return ao.iIndex;
		}
		else {
			SetAInfos();
		}
		return iReturnIndex;
	}

	/// <summary>
	/// Out-of-range indices give null here; GetNodeType has no range check.
	/// </summary>
	public static cNode GetNode(int iIndex) { if ( 0 > iIndex || 6400 <= iIndex ) return null; return null == acNodes[iIndex] ? null : acNodes[iIndex]; }
	public static int GetNodeType(int iIndex) { return null == acNodes[iIndex] ? -1 : acNodes[iIndex].iNodeUseType; }

	/// <summary>
	/// Enables the arrange. 
	/// 해당 배치 오브젝트가 배치 가능 할 때 true를 리턴,   iNodeIndex는 버츠포인트 , iArrangeObjInfoIndex 는 배치할 오브젝트-csv
	/// </summary>
	/// <returns><c>true</c>, if arrange was enabled, <c>false</c> otherwise.</returns>
	/// <param name="iNodeIndex">배치 노드 N x(0,79) +   N z(0,79)  *80 </param>
	/// <param name="iArrangeObjInfoIndex">배치 오브젝트 csv 번호 .</param>
	public static bool EnableArrange(int iNodeIndex, int iArrangeObjInfoIndex) {
		// The anchor must be a free node (type 0); locked-zone nodes are 1 and occupied nodes are
		// 2–8, so both fail. Size 1 needs nothing more.
		if ( null == acNodes[iNodeIndex] ) return false;
		if ( 0 != acNodes[iNodeIndex].iNodeUseType ) return false;
		cArrangeObjectInfo ao = scDataTable.GetArrangeObjectInfo(iArrangeObjInfoIndex);
		if ( null == ao ) return false;
		bool bCheck = true;
		int iValue = 0;
		// The footprint size comes from GetArrangeObjectInfoSize, not from the info object fetched
		// above.
		int iSize = scDataTable.GetArrangeObjectInfoSize(iArrangeObjInfoIndex);
		// For size 2, column 79 and row 79 are rejected before indexing, so +1, +80 and +81 stay
		// inside the row and the grid.
		if ( 2 == iSize ) {
			if ( true==bCheck ) {
				iValue = (iNodeIndex+1) % 80;
				if ( 0 == iValue ) bCheck = false;
			}
			if ( true==bCheck && iNodeIndex >= 6320 ) bCheck = false;
			if (true == bCheck) 
				if ( ( ( ( 0 == acNodes[(iNodeIndex+1)].iNodeUseType && 0 == acNodes[(iNodeIndex+80)].iNodeUseType ) 
					   && 0 == acNodes[(iNodeIndex+81)].iNodeUseType )) )
					bCheck = true;
				else bCheck = false;
		}
		else if ( 3 == iSize ) {
			// For size 3, columns 0 and 79 and rows 0 and 79 are rejected, so all eight neighbours
			// lie on the grid without wrapping to another row.
			if ( true==bCheck ) {
				iValue = (iNodeIndex+1) % 80;
				if ( 0 == iValue ) bCheck = false;
			}
			if ( true==bCheck ) {
				iValue = iNodeIndex % 80;
				if ( 0 == iValue ) bCheck = false;
			}
			if ( true==bCheck && iNodeIndex >= 6320 ) bCheck = false;
			if ( true==bCheck && iNodeIndex <= 79 ) bCheck = false;
			if (true == bCheck) 
				if ((((((((0 == acNodes[(iNodeIndex-81)].iNodeUseType &&  0 == acNodes[(iNodeIndex-80)].iNodeUseType)  
						&& 0 == acNodes[(iNodeIndex - 79)].iNodeUseType)  && 0 == acNodes[(iNodeIndex - 1)].iNodeUseType)  
						&& 0 == acNodes[(iNodeIndex + 1)].iNodeUseType)  && 0 == acNodes[(iNodeIndex + 79)].iNodeUseType)  
						&& 0 == acNodes[(iNodeIndex + 80)].iNodeUseType)  && 0 == acNodes[(iNodeIndex + 81)].iNodeUseType))
					bCheck = true;
				else bCheck = false;
		}
		else if ( 4 == iSize ) {
			// For size 4, columns 0, 78 and 79 are rejected; anchor 2478 (column 78) fails because
			// (2478+2) % 80 is 0.
			if ( true==bCheck ) {
				iValue = (iNodeIndex+1) % 80;
				if ( 0 == iValue ) bCheck = false;
			}
			if ( true==bCheck ) {
				iValue = (iNodeIndex+2) % 80;
				if ( 0 == iValue ) bCheck = false;
			}
			if ( true==bCheck ) {
				iValue = iNodeIndex % 80;
				if ( 0 == iValue ) bCheck = false;
			}
			// For size 4 the footprint reaches +162, which is two rows down, so rows 78 and 79 are
			// rejected.
			if ( true==bCheck && iNodeIndex >= 6240 ) bCheck = false;
			if ( true==bCheck && iNodeIndex <= 79 ) bCheck = false;
			if (true == bCheck) 
				if ( ( ( ( ( ( ( ( ( ( ( ( ( ( ( 0 == acNodes[(iNodeIndex-81)].iNodeUseType && 0 == acNodes[(iNodeIndex-80)].iNodeUseType )
									&& 0 == acNodes[(iNodeIndex-79)].iNodeUseType ) && 0 == acNodes[(iNodeIndex-78)].iNodeUseType ) 
									&& 0 == acNodes[(iNodeIndex-1)].iNodeUseType) && 0 == acNodes[(iNodeIndex+1)].iNodeUseType) 
									&& 0 == acNodes[(iNodeIndex+2)].iNodeUseType) && 0 == acNodes[(iNodeIndex+79)].iNodeUseType) 
									&& 0 == acNodes[(iNodeIndex+80)].iNodeUseType) && 0 == acNodes[(iNodeIndex+81)].iNodeUseType) 
									&& 0 == acNodes[(iNodeIndex+82)].iNodeUseType) && 0 == acNodes[(iNodeIndex+159)].iNodeUseType) 
									&& 0 == acNodes[(iNodeIndex+160)].iNodeUseType) && 0 == acNodes[(iNodeIndex+161)].iNodeUseType) 
									&& 0 == acNodes[(iNodeIndex+162)].iNodeUseType) )
					bCheck = true;
				else bCheck = false;
		}
		
		return bCheck;
	}
	
	
	/// <summary>
	/// Starts a store purchase for a cash item. It clears the popup's bPurchase flag, then uses the
	/// paymodule setting to choose the T-store or Google path, calls the Android plugin, and begins
	/// polling for the result. Unknown items or modules end after the flag reset.
	/// </summary>
	public static void purchase(int iItem) {
		PopupManager Cs_HUD = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
		Cs_HUD.bPurchase = false;
		
		scDataTable.cCashInfo vc = scDataTable.GetCashInfo(iItem);
		if ( null == vc ) return;
		if ( "Purchase_t_k.csv" == scGameSettingInfo.GetS("paymodule") ) {
			// The T-store transaction id is the park id, an underscore and the current
			// milliseconds, so repeated purchases get distinct ids.
			long id = sGameDB.GetMyParkId();
			long time = sUtility.Milli();
			string stid = id.ToString();
			stid += "_";
			stid += time.ToString();
			scAndroidJava.GetClass().CallStatic("g_Purchasetstore", vc.sProductid,vc.sitemscript,stid,"null");
			PurchaseResultTstore(vc,stid);
		} else if ( "Purchase_g_k.csv" == scGameSettingInfo.GetS("paymodule") ) {
			scAndroidJava.GetClass().CallStatic("g_Purchase", vc.sProductid);
		    PurchaseResult(null,vc);
	  	}
	 }
	
	 /// <summary>
	 /// Polls the T-store result. While it is RESULT_ING, the check is queued again on sWorker with
	 /// the same arguments, so it repeats until a final result arrives. Only RESULT_OK records the
	 /// purchase; the other results only update the debug text.
	 /// </summary>
	 public static void PurchaseResultTstore(scDataTable.cCashInfo vc, string stid) {
		string strResult = null;
		string strReceipt = null;
		strResult = scAndroidJava.GetClass().CallStatic<string>("g_PurchaseResulttstore");
		strReceipt = scAndroidJava.GetClass().CallStatic<string>("g_PurchaseResultTime");

		if ( "RESULT_ING" == strResult ) {
			System.Threading.Thread.Sleep(1);
			vMos.sc_guitestText.text = "Searching!!!!!";
			sWorker.push( new ArgCallback(new UnityScript.Lang.Array(vc, stid), (UnityScript.Lang.Array args) => {
				PurchaseResultTstore((scDataTable.cCashInfo)args[0],(string)args[1]);
			}));
		} else {
			// The receipt sent to sGameDB is the plugin's time string with "_" and the transaction
			// id appended, and coins and stars come from the cash info.
			if ( "RESULT_OK" == strResult ) {
				vMos.sc_guitestText.text = strResult + " : " + stid;
				strReceipt += "_" + stid;
				sGameDB.Purchase(vc.sProductid, "tstore", strReceipt, vc.iCoin, vc.iStar);
				HUDScript Hs_HUD = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
				string tstore_action = "T-Store : " + vc.sProductid + ":" + sGameDB.GetMyParkId(); 
				Hs_HUD.onFlurryLog(FlurryAction.CashPurchase, tstore_action, null, null);
			} 
			else if("onBackPressed"==strResult || "DlgPurchaseCancel"==strResult || "JuminNumberDlgCancel"==strResult ||
			 "DlgAutoPurchaseInfoCancel"==strResult || "JoinDialogCancel"==strResult) {
				vMos.sc_guitestText.text = (strResult + " : " + stid);
			} else {// RESULT_FAIL_SERVER
				vMos.sc_guitestText.text = strResult + " : " + stid;
			}
		} 
	}
	 
	/// <summary>
	/// Polls the Google result, which is read as an array with entries 0–3. RESULT_ING is queued
	/// again on sWorker like the T-store path. A final result ends the polling and writes the
	/// non-empty fields into the debug text.
	/// </summary>
	public static void PurchaseResult(ArgCallback cb, scDataTable.cCashInfo vc) {
		string[] destroyString = null;
		destroyString = scAndroidJava.GetClass().CallStatic<string[]>("g_PurchaseResult");
		
		
		if ( "RESULT_ING" == destroyString[0] ) {
			System.Threading.Thread.Sleep(1);

			vMos.sc_guitestText.text = "Searching!!!!!";
			
			sWorker.push( new ArgCallback(new UnityScript.Lang.Array(cb, vc), (UnityScript.Lang.Array args) => {
				PurchaseResult((ArgCallback)args[0],(scDataTable.cCashInfo)args[1]);
			}));
		} else {
			PopupManager Cs_HUD = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
			if ( "RESULT_OK" == destroyString[0] ) {
				string receipt = destroyString[1];	// 이건가 영수증
				string productid = destroyString[2];	// 이건 들어가면 안됨
				// Coins and stars are granted only when the returned product id equals the
				// requested one; otherwise the OK result is dropped.
				if ( vc.sProductid == productid ) {
					vMos.sc_guitestText.text = destroyString[0] + " : " + destroyString[1] + " : " + destroyString[2] + " : " + destroyString[3];
					sGameDB.Purchase(productid, 
						"google", 
						receipt, 
						vc.iCoin,
						vc.iStar);
					HUDScript Hs_HUD = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
					string google_action = "GooglePlay : " + vc.sProductid + ":" + sGameDB.GetMyParkId(); 
					Hs_HUD.onFlurryLog(FlurryAction.CashPurchase,google_action, string.Empty, string.Empty);
				}
			}
			else if ("RESULT_USER_CANCELED"==destroyString[0]) {
				Debug.Log("RESULT_USER_CANCELED");
			} else {
				Debug.Log("Error");
				Cs_HUD.SetMarketConformText(2);
			}
			string tt = "@@ :: ";
			if(!string.IsNullOrEmpty(destroyString[0]))
			{
			tt += " : "; 
			tt += destroyString[0];
			}
			if(!string.IsNullOrEmpty(destroyString[1]))
			{
			tt += " : "; 
			tt += destroyString[1];
			}
			if(!string.IsNullOrEmpty(destroyString[2]))
			{
			tt += " : "; 
			tt += destroyString[2];
			}
			if(!string.IsNullOrEmpty(destroyString[3]))
			{
			tt += " : "; 
			tt += destroyString[3];
			}
			vMos.sc_guitestText.text = tt;
		}
	 }
	 
	/// <summary>
	/// Rebuilds all local notifications. It deletes ids 0–10, then schedules ones for the longest
	/// pending reward, each hybrid and incubator slot, the zone opening, battle points and the
	/// daily bonus. Each is scheduled only when its wait is over one second.
	/// </summary>
	public static void AlarmCheck() {
		for ( int i = 0; i < iArarmNoti_Num; i++ ) {
			scAndroidJava.GetClass().CallStatic("g_AlarmNotiDel", i);
		}
		
		 
		cArrangeObjectInfo iInfo = null;
		string strNotiDetail = null;
		string strGameName = (string)scMultiLanguage.GetV("pushgamename");
		
		// Despite the names, this keeps the largest remaining reward time. Times are milliseconds
		// turned into seconds, and iMinTime stays 1 when no object waits longer than a second.
		int iMinTime = 1;
		string strMinName = null;
		for ( int i = 0; i < iArrangeObjectCount; i++ ) {
			cArrangeObject ao = acArrangeObject[i];
			if ( null == ao ) continue;
			long iTime = sGameDB.GetRewardTime(ao.iItemId);
			long iRemainTime = (iTime - sGameDB.GetTime()) / 1000;
			if ( iMinTime < iRemainTime ) {
				iInfo = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
				strMinName = iInfo.sLocalName;
				iMinTime = (int)iRemainTime;
			}
		}
		if ( 1 != iMinTime) {
			strNotiDetail = string.Empty;
			// English puts the message before the object name; Korean and every other language put
			// the name first.
			if ( "kor" == scDataTable.sLang ) strNotiDetail = strMinName + " " + scMultiLanguage.GetV("pushgetcoin");
			else if ( "eng" == scDataTable.sLang ) strNotiDetail = scMultiLanguage.GetV("pushgetcoin") + " " + strMinName;
			else strNotiDetail = strMinName + " " + scMultiLanguage.GetV("pushgetcoin");
			scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_GetMoney, iMinTime);
		}
		
		// Hybrid slots 0–2 map to iArarmNoti_Breed00–02; the remaining time is passed unchanged as
		// the delay.
		for ( int i = 0; i < 3; i++ ) {
			long iEnd = sGameDB.GetRemainHybridTime(i);
			if ( 1 < iEnd ) {
				int iEndTime = (int)iEnd;
				int iHibirdIndex = sGameDB.GetHybridTypeId(i);
				iInfo = scDataTable.GetArrangeObjectInfo(iHibirdIndex);
				strNotiDetail = iInfo.sSName + scMultiLanguage.GetV("pushhybrid");
				if ( 0 == i ) scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_Breed00, iEndTime);
				else if ( 1 == i ) scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_Breed01, iEndTime);
				else if ( 2 == i ) scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_Breed02, iEndTime);
			}
		}
		
		// Incubator slots 0–2 map to iArarmNoti_Inqu00–02; the incubated item must still be
		// placed, since its object is looked up to get the name.
		for ( int i = 0; i < 3; i++ ) {
			long iEnd = sGameDB.GetRemainIncubateTime(i);
			if ( 1 < iEnd ) {
				int iEndTime = (int)iEnd;
				cArrangeObject ao = FindItem(sGameDB.GetIncubateItemId(i));
				iInfo = scDataTable.GetArrangeObjectInfo(ao.iArrangeObjTableIndex);
				strNotiDetail = iInfo.sSName + " " + scMultiLanguage.GetV("pushinqu");
				if ( 0 == i ) scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_Inqu00, iEndTime);
				else if ( 1 == i ) scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_Inqu01, iEndTime);
				else if ( 2 == i ) scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, strNotiDetail, iArarmNoti_Inqu02, iEndTime);
			}
		}

		// The zone timer is a millisecond timestamp, so the difference is divided by 1000 to get
		// the delay in seconds.
		if ( -1 != sGameDB.GetZoneOpenIndex() ) {
			long endTime = ( sGameDB.GetZoneOpenTime() - sGameDB.GetTime() ) / 1000;
			if ( 1 < endTime ) {
				int itime = (int)endTime;
				scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, scMultiLanguage.GetV("pushland"), iArarmNoti_Land, itime);
			}
		}
		
		long iBattleRemainTime = sGameDB.GetRemainSecBattleMaxPoint();
		if ( 1 < iBattleRemainTime ) {
			int iTime = (int)iBattleRemainTime;
			scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, scMultiLanguage.GetV("pushbattle"), iArarmNoti_Bp, iTime);
		}
		
		// Daily Bonus
		long iDbCurrentTime = sGameDB.GetTime();
		// A negative difference means the next bonus time is still ahead. Its absolute value in
		// milliseconds is scheduled only if under 24 hours: 3,600,000 ms gives 1 hour and a
		// 3600-second delay.
		long iDbLastGetTime = iDbCurrentTime - sGameDB.mydb.park.iDayRewardTime;
		if ( 0 > iDbLastGetTime ) {
			iDbLastGetTime *= -1;
			long iTime = iDbLastGetTime / 1000 / 60 / 60;
			if ( iTime < 24 ) {
				int ii = (int)(iDbLastGetTime / 1000);
				scAndroidJava.GetClass().CallStatic("g_AlarmNotiSet", strGameName, scMultiLanguage.GetV("pushdailybonus"), iArarmNoti_DB, ii);
			}
		}
	}
	
	/// <summary>
	/// True only when the dino, food and deco counts and the summed dino grade are each at or below
	/// the table's limits and the number of open zones is at least iZonecount.
	/// </summary>
	public static bool ZooGradeCheck(int iIndex) {
		cZooGradeCheck ZooGradeCheck = scDataTable.GetZooGradeCheck(iIndex);
		return ( (iAObj_Dino <= ZooGradeCheck.idinocount &&
				iAObj_Food <= ZooGradeCheck.ifoodcount &&
				iAObj_Deco <= ZooGradeCheck.idecocount &&
				iAObj_Grade <= ZooGradeCheck.idinograde &&
				iZoneOpenCount >= ZooGradeCheck.iZonecount) ? true : false);
	}
	
	/// <summary>
	/// These getters return single fields of the same grade-check table row.
	/// </summary>
	public static int ZooGradeCheck_Dino(int iIndex) {
		cZooGradeCheck ZooGradeCheck = scDataTable.GetZooGradeCheck(iIndex);
		return ZooGradeCheck.idinocount;
	}
	
	public static int ZooGradeCheck_DinoGrade(int iIndex) {
		cZooGradeCheck ZooGradeCheck = scDataTable.GetZooGradeCheck(iIndex);
		return ZooGradeCheck.idinograde;
	}
	
	public static int ZooGradeCheck_Food(int iIndex) {
		cZooGradeCheck ZooGradeCheck = scDataTable.GetZooGradeCheck(iIndex);
		return ZooGradeCheck.ifoodcount;
	}
	
	public static int ZooGradeCheck_Deco(int iIndex) {
		cZooGradeCheck ZooGradeCheck = scDataTable.GetZooGradeCheck(iIndex);
		return ZooGradeCheck.idecocount;
	}
	
	public static int ZooGradeCheck_Zone(int iIndex) {
		cZooGradeCheck ZooGradeCheck = scDataTable.GetZooGradeCheck(iIndex);
		return ZooGradeCheck.iZonecount;
	}
}
