/*
 * Keeps the client's copy of park and item data in two stores: one for the player's own park and
 * one for a visited park. A view pointer chooses which store the view-based reads use. Server
 * event lists reach onEvent, which writes into the own store and raises sGameEvent notifications.
 * Neighbor data arrives through onParkGet, which replaces the neighbor store and switches the
 * view. Many action methods send a named command through sGameNet and return early unless the view
 * is the store they expect. Facebook friend data is cached in the config file under a key built
 * from the own park id.
 */
using System;

using System.Collections.Generic;

[Serializable]
public static class sGameDB
{
	/// <summary>
	/// Typed as object so that null can mean "not read yet"; BattleMaxPoint parses the setting into
	/// it on first use and returns the cached value after that.
	/// </summary>
	public static object iBattleMaxPoint;

	/// <summary>
	/// Together with brport and fburl, this is only concatenated into the query string that the
	/// static FacebookUpdate builds; nothing in this class assigns them.
	/// </summary>
	public static object brhost;

	public static object brport;

	public static object fburl;

	public static int _dbver = 1;

	/// <summary>
	/// Appended to the Facebook URL and printed by Dump.
	/// </summary>
	public static string sekey = "sekey";

	/// <summary>
	/// The own park store; onEvent only ever writes here, even while another park is being viewed.
	/// </summary>
	public static sGameDB.MyDB mydb = new sGameDB.MyDB();

	/// <summary>
	/// Replaced by a new instance on every onParkGet and SnowManVisit, so nothing from an earlier
	/// visit carries over.
	/// </summary>
	public static sGameDB.NeighborDB ndb = new sGameDB.NeighborDB();

	/// <summary>
	/// Starts on mydb, so view reads go to the own park until a visit begins; change it through the
	/// vdb property so the scene is cleared.
	/// </summary>
	public static sGameDB.DBBase _vdb = sGameDB.mydb;

	[Serializable]
	public class ActionTag
	{
		public int seq;

		public long time;

		public ActionTag() : base()
		{
			return;
		}
	}

	/// <summary>
	/// Flat record of one park, filled by sUtility.SetValue from the server's hashtable. The three
	/// incubator fields and the three hybrid fields are read as slots 0 to 2, bounded by iIncuCount
	/// and iHyCount. bZoneInfo and bQuestInfo hold one bit per zone or quest.
	/// </summary>
	[Serializable]
	public class Park
	{
		public long iParkId;

		public long iSeq;

		public long iMoney;

		public long iSnowM;

		public long iExp;

		public int iLevel;

		public int iBattlePoint;

		public long iBattleRegenTime;

		public int iBattleCount;

		public int iBattleWin;

		public int iIncuCount;

		public long iIncu1ItemId;

		public long iIncu1Time;

		public long iIncu2ItemId;

		public long iIncu2Time;

		public long iIncu3ItemId;

		public long iIncu3Time;

		public int iHyCount;

		public int iHy1TypeId;

		public long iHy1Time;

		public int iHy2TypeId;

		public long iHy2Time;

		public int iHy3TypeId;

		public long iHy3Time;

		public byte[] bZoneInfo;

		public int iZoneOpenIndex;

		public long iZoneOpenTime;

		public int iTutorialStep;

		public byte[] bQuestInfo;

		public int iInviteSMSCount;

		public int iInviteEMailCount;

		public int iFacebookCount;

		public long iDayRewardTime;

		public int iDayRewardDays;

		public long iFacebookId;

		public int iSocialPoint;

		public int iShareCount;

		public long iTotalReward;

		public int iLoginDays;

		public int iLoginDaysMax;

		public int iParkGrade;

		public int iDinoCount;

		public int iDinoGCount;

		public int iZoneCount;

		public int iFoodCount;

		public int iDecoCount;

		public long iUFOResetTime;

		public Park() : base()
		{
			// -1 means no linked account; LoadFacebook tests for it and then drops the cached
			// friend list.
			this.iFacebookId = -1;
			return;
		}
	}

	[Serializable]
	public class Item
	{
		public long iParkId;

		public long iItemId;

		public int iTypeId;

		public int iPos;

		public int iRot;

		public int iCount;

		public long iRewardTime;

		public long iFavorId;

		public Item() : base()
		{
			// -2 is also what GetItemFavor returns for a missing item, so callers cannot tell a
			// missing item from an unset favor.
			this.iFavorId = -2;
			return;
		}
	}

	[Serializable]
	public class FBInfo
	{
		public long iFacebookId;

		public string sName;

		public long iParkId;

		public FBInfo() : base()
		{
			// Stays -1 unless the friend hashtable or the saved entry supplies a park id.
			this.iParkId = -1;
			return;
		}
	}

	/// <summary>
	/// One park plus its items, keyed in the hashtable by whatever id object the server data
	/// carries.
	/// </summary>
	[Serializable]
	public class DBBase
	{
		public sGameDB.Park park;

		public System.Collections.Hashtable items;

		public DBBase() : base()
		{
			this.park = new sGameDB.Park();
			this.items = new System.Collections.Hashtable();
			return;
		}

		public virtual void Dump()
		{
			sUtility.DumpField("park", this.park);
			sUtility.DumpField("items", this.items);
			return;
		}

		public virtual void ParkUpdate(System.Collections.Hashtable tPark)
		{
			// The event carries the park id, so handlers can compare it against GetMyParkId or
			// GetViewParkId.
			sUtility.SetValue(this.park, tPark);
			sGameEvent.onParkUpdate.invoke(this.park.iParkId);
			return;
		}

		/// <summary>
		/// Updates an existing Item in place, so references held elsewhere see the new values; an
		/// unknown id gets a fresh Item with its defaults before the values are copied in.
		/// </summary>
		public virtual void ItemUpdate(System.Collections.Hashtable tItem)
		{
			object itemId = tItem["iItemId"];
			sGameDB.Item item = (sGameDB.Item)this.items[itemId];
			if(item == null)
			{
				item = new sGameDB.Item();
				this.items[itemId] = item;
			}
			
			sUtility.SetValue(item, tItem);
			sGameEvent.onItemUpdate.invoke(item);
		}

		public virtual void ItemDelete(long iItemId)
		{
			// The event fires before removal, so handlers can still look the item up during it.
			sGameEvent.onItemDelete.invoke(iItemId);
			this.items.Remove(iItemId);
		}

		public virtual void ItemsUpdate(System.Collections.Hashtable tItems)
		{
			// Replaces the whole table: items missing from tItems disappear without any ItemDelete
			// event, while every item that is present raises onItemUpdate.
			this.items = new System.Collections.Hashtable();
			foreach(System.Collections.DictionaryEntry entry in tItems)
			{
				this.ItemUpdate((System.Collections.Hashtable)entry.Value);
			}
		}

	}

	[Serializable]
	public class MyDB : sGameDB.DBBase
	{
		public sGameDB.MyDB.FacebookInfo facebook;

		public MyDB() : base()
		{
			this.facebook = new sGameDB.MyDB.FacebookInfo();
			return;
		}

		public override void Dump()
		{
			base.Dump();
			sUtility.DumpField("facebook", this.facebook);
		}

		/// <summary>
		/// Same upsert as ItemUpdate but raises no event; FacebookUpdate raises one event after all
		/// friends are stored.
		/// </summary>
		public virtual void _FriendUpdate(System.Collections.Hashtable tFriend)
		{
			object facebookId = tFriend["iFacebookId"];
			sGameDB.FBInfo friend = (sGameDB.FBInfo)this.facebook.friends[facebookId];
			if(friend == null)
			{
				friend = new sGameDB.FBInfo();
				this.facebook.friends[facebookId] = friend;
			}
			
			sUtility.SetValue(friend, tFriend);
		}

		public virtual void FacebookUpdate(UnityScript.Lang.Array tFacebook, UnityScript.Lang.Array tFriends)
		{
			// tFacebook carries the account id at index 0 and the name at index 1.
			this.facebook.id = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(tFacebook[0]);
			this.facebook.name = (string)tFacebook[1];
			// Rebuilt from scratch, so friends missing from tFriends are dropped.
			this.facebook.friends = new System.Collections.Hashtable();
			foreach(object friend in tFriends)
			{
				this._FriendUpdate((System.Collections.Hashtable)friend);
			}
			
			// Saved before the event fires, so handlers that read the config already see the new
			// list.
			this.SaveFacebook();
			sGameEvent.onFriendsUpdate.invoke();
		}

		public virtual void FacebookClear()
		{
			// Key is built from the own park id; for example, park 42 gives "park.42.facebook",
			// the same key SaveFacebook and LoadFacebook use.
			string key = "park." + sGameDB.mydb.park.iParkId + ".facebook";
			this.facebook = new FacebookInfo();
			((TextConfigFile)g.GameCfg).SetObject(key, null);
			sGameEvent.onFriendsUpdate.invoke();
		}

		public virtual void SaveFacebook()
		{
			string key = "park." + sGameDB.mydb.park.iParkId + ".facebook";
			// With no account, the stored entry is overwritten with null rather than saved.
			if(this.facebook.id == (-1))
			{
				((TextConfigFile)g.GameCfg).SetObject(key, null);
				return;
			}
			
			// The saved layout is [version, [id, name], [[facebookId, name, parkId], ...]];
			// LoadFacebook reads the same positions.
			int version = 1;
			UnityScript.Lang.Array friends = new UnityScript.Lang.Array();
			foreach(System.Collections.DictionaryEntry entry in this.facebook.friends)
			{
				sGameDB.FBInfo friend = (sGameDB.FBInfo)entry.Value;
				friends.Add((object)new object[] { friend.iFacebookId, friend.sName, friend.iParkId });
			}
			
			object[] info = new object[] { this.facebook.id, this.facebook.name };
			object[] data = new object[] { version, info, friends };
			((TextConfigFile)g.GameCfg).SetObject(key, data);
		}

		public virtual void LoadFacebook()
		{
			string key = "park." + sGameDB.mydb.park.iParkId + ".facebook";
			// Tests the park record's iFacebookId, not facebook.id; when the server reports no
			// account, the local cache is reset and its stored copy nulled.
			if(sGameDB.mydb.park.iFacebookId == (-1))
			{
				this.facebook = new FacebookInfo();
				((TextConfigFile)g.GameCfg).SetObject(key, null);
				return;
			}
			
			UnityScript.Lang.Array saved = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(((TextConfigFile)g.GameCfg).GetObject(key, null), typeof(UnityScript.Lang.Array));
			// With nothing saved, the current facebook object is left as it is.
			if(saved == null)
			{
				return;
			}
			
			object version = saved[0];
			UnityScript.Lang.Array info = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(saved[1], typeof(UnityScript.Lang.Array));
			object friends = saved[2];
			// Id and name are restored before the version check, so a save with another version
			// still sets them but keeps the previous friends table.
			this.facebook.id = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(info[0]);
			this.facebook.name = (string)info[1];
			if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(version, 1))
			{
				return;
			}
			
			this.facebook.friends = new System.Collections.Hashtable();
			System.Collections.Hashtable friendTable = this.facebook.friends;
			foreach(object savedFriend in (System.Collections.IEnumerable)friends)
			{
				UnityScript.Lang.Array entry = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(savedFriend, typeof(UnityScript.Lang.Array));
				sGameDB.FBInfo friend = new FBInfo();
				friend.iFacebookId = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(entry[0]);
				friend.sName = (string)entry[1];
				friend.iParkId = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(entry[2]);
				// Keyed by the unboxed long id.
				friendTable[friend.iFacebookId] = friend;
			}
			
			sGameEvent.onFriendsUpdate.invoke();
		}

		/// <summary>
		/// ParkUpdate must run first because it sets iParkId, which LoadFacebook's config key
		/// depends on. A failure while reading the cache is only logged, so onParkLoad still fires.
		/// </summary>
		public virtual void ParkLoad(System.Collections.Hashtable tPark, System.Collections.Hashtable tItems)
		{
			sLog.writeln(new string[] { "ParkLoad" });
			ParkUpdate(tPark);
			ItemsUpdate(tItems);
			try
			{
				LoadFacebook();
			}
			catch(System.Exception e)
			{
				caltetix.Utility.sLog2.errln(new object[] { e });
			}
			
			sGameEvent.onParkLoad.invoke();
		}

		[Serializable]
		public class FacebookInfo
		{
			public long id;

			public string name;

			public System.Collections.Hashtable friends;

			public FacebookInfo() : base()
			{
				this.id = -1;
				this.name = System.String.Empty;
				this.friends = new System.Collections.Hashtable();
				return;
			}
		}

	}

	[Serializable]
	public class NeighborDB : sGameDB.DBBase
	{
		public NeighborDB() : base()
		{
			return;
		}

		/// <summary>
		/// Same sequence as ParkLoad but without the Facebook cache, which belongs to the own park
		/// only.
		/// </summary>
		public virtual void ParkGet(System.Collections.Hashtable tPark, System.Collections.Hashtable tItems)
		{
			sLog.writeln(new string[] { "ParkGet" });
			ParkUpdate(tPark);
			ItemsUpdate(tItems);
			sGameEvent.onParkLoad.invoke();
		}

	}

	public static sGameDB.DBBase vdb
	{
		get
		{
			return sGameDB._vdb;
		}
		// Assigning the current store does nothing. Otherwise the old view's scene objects are
		// removed before the swap, and onViewDBUpdate fires afterwards.
		set
		{
			if(sGameDB._vdb == value)
			{
					return;
			}
			
			sGameDB.ClearView();
			sGameDB._vdb = value;
			sGameEvent.onViewDBUpdate.invoke();
		}
	}

	public static void Dump()
	{
		caltetix.Utility.sLog2.logln(new object[] { "----" });
		sUtility.DumpField("sekey", sGameDB.sekey);
		caltetix.Utility.sLog2.logln(new object[] { "----", sGameDB.mydb });
		sGameDB.mydb.Dump();
		caltetix.Utility.sLog2.logln(new object[] { "----", sGameDB.ndb });
		sGameDB.ndb.Dump();
	}

	public static bool CheckVandMy()
	{
		return sGameDB._vdb == sGameDB.mydb;
	}

	public static long GetMyParkId()
	{
		return sGameDB.mydb.park.iParkId;
	}

	public static long GetViewParkId()
	{
		return sGameDB.vdb.park.iParkId;
	}

	public static void ClearView()
	{
		scGameModel.AllAObjDelete();
		scGameModel.NpcDeArrangeAll();
	}

	/// <summary>
	/// The switch clears the scene, so every own item is replayed through onItemUpdate and
	/// onParkLoad is raised to rebuild it.
	/// </summary>
	public static void VisitReturn()
	{
		if(sGameDB._vdb == sGameDB.mydb)
		{
				return;
		}
		
		sGameDB.vdb = sGameDB.mydb;
		foreach(System.Collections.DictionaryEntry entry in sGameDB.vdb.items)
		{
			sGameEvent.onItemUpdate.invoke((sGameDB.Item)entry.Value);
		}
		
		sGameEvent.onParkLoad.invoke();
	}

	/// <summary>
	/// -1 is ignored; otherwise this only sends the ParkGet request and changes no local state.
	/// </summary>
	public static void VisitNeighbor(long iParkId)
	{
		if((-1) == iParkId)
		{
				return;
		}
		
		sGameNet.NetCall((UnityScript.Lang.Array)(System.Array)new object[] { "ParkGet", iParkId });
	}

	/// <summary>
	/// Sends the request only. A "ParkRandom" event that later reaches onEvent passes its park id
	/// to VisitNeighbor, which requests that park.
	/// </summary>
	public static void VisitRandom()
	{
		sGameNet.NetCall((UnityScript.Lang.Array)(System.Array)new string[] { "ParkRandom" });
	}

	/// <summary>
	/// Toggles between the two stores: from the own park it starts a random visit, and from a visit
	/// it returns home, each time setting the move selection.
	/// </summary>
	public static void VisitTest()
	{
		MainObjectScript mainObject = (MainObjectScript)UnityEngine.GameObject.Find("MainObject").GetComponent("MainObjectScript");
		if(sGameDB._vdb == sGameDB.mydb)
		{
			VisitRandom();
			mainObject.ChangeBaseMoveSel(3);
		}
		else
		{
			VisitReturn();
			mainObject.ChangeBaseMoveSel(0);
		}
	}

	/// <summary>
	/// The fresh instance never equals the current view, so the vdb setter always clears the scene
	/// before ParkGet raises the new park's events.
	/// </summary>
	public static void onParkGet(System.Collections.Hashtable tPark, System.Collections.Hashtable tItems)
	{
		sGameDB.ndb = new sGameDB.NeighborDB();
		sGameDB.vdb = sGameDB.ndb;
		sGameDB.ndb.ParkGet(tPark, tItems);
	}

	/// <summary>
	/// Builds a visit locally without any server call. The vdb setter clears the scene again here,
	/// because the new ndb never equals the current view.
	/// </summary>
	public static void SnowManVisit()
	{
		scGameModel.SetMyArrangeObj(true);
		HUDScript hud = (HUDScript)UnityEngine.GameObject.Find("HUDManager").GetComponent("HUDScript");
		hud.SetNeighborHUD(0);
		sGameDB.ClearView();
		sGameDB.ndb = new sGameDB.NeighborDB();
		sGameDB.vdb = sGameDB.ndb;
		sGameDB.ndb.park.iParkId = -1111;
		sGameDB.ndb.park.iFacebookId = -1234567;
		sGameDB.ndb.park.iZoneOpenIndex = 0;
		// All 64 zone bits start clear, and iZoneOpenIndex 0 means no zone is opening, so
		// GetZoneInfo reports -1 for every index except 27.
		sGameDB.ndb.park.bZoneInfo = new byte[8];
		for(int i = 0; i < 8; i++)
		{
			sGameDB.ndb.park.bZoneInfo[i] = 0;
		}
		
		Tu.Set(sGameDB.ndb);
		// Replays whatever items ndb holds after Tu.Set, then raises the park events as a server
		// load would.
		foreach(System.Collections.DictionaryEntry entry in sGameDB.ndb.items)
		{
			sGameEvent.onItemUpdate.invoke((sGameDB.Item)entry.Value);
		}
		
		sGameEvent.onParkUpdate.invoke(sGameDB.ndb.park.iParkId);
		sGameEvent.onParkLoad.invoke();
	}

	/// <summary>
	/// Every time field here is in server milliseconds, and countdowns divide by 1000 to get
	/// seconds.
	/// </summary>
	public static long GetTime()
	{
		return sGameNet.RemoteMilli();
	}

	public static sGameDB.Item GetMyItem(long iItemId)
	{
		return (sGameDB.Item)sGameDB.mydb.items[iItemId];
	}

	/// <summary>
	/// Yields iCount minus one, and -1 for a missing item; for example, iCount 3 gives 2.
	/// </summary>
	public static int GetMyItemGrade(long iItemId)
	{
		int grade;
		grade = -1;
		sGameDB.Item item = sGameDB.GetMyItem(iItemId);
		if(item != null)
		{
				grade = grade + item.iCount;
		}
		
		return grade;
	}

	/// <summary>
	/// Reads ndb directly, whatever the current view is.
	/// </summary>
	public static sGameDB.Item VisitGetItem(long iItemId)
	{
		return (sGameDB.Item)sGameDB.ndb.items[iItemId];
	}

	public static sGameDB.Item GetItem(long iItemId)
	{
		return (sGameDB.Item)sGameDB.vdb.items[iItemId];
	}

	public static int GetItemGrade(long iItemId)
	{
		int grade;
		grade = -1;
		sGameDB.Item item = sGameDB.GetItem(iItemId);
		if(item != null)
		{
				grade = grade + item.iCount;
		}
		
		return grade;
	}

	public static long GetItemFavor(long iItemId)
	{
		long favorId;
		favorId = -2;
		sGameDB.Item item = sGameDB.GetItem(iItemId);
		if(item != null)
		{
				favorId = item.iFavorId;
		}
		
		return favorId;
	}

	/// <summary>
	/// Returns -1 while visiting or when the item is missing.
	/// </summary>
	public static long GetRewardTime(long iItemId)
	{
		long rewardTime;
		rewardTime = -1;
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return rewardTime;
		}
		
		sGameDB.Item item = (sGameDB.Item)sGameDB.mydb.items[iItemId];
		if(item != null)
		{
			rewardTime = item.iRewardTime;
		}
		
		return rewardTime;
	}

	/// <summary>
	/// Ids of 0 or less never match; while visiting the answer is always false.
	/// </summary>
	public static bool IncubateingCheck(long id)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
			return false;
		}
		
		return (sGameDB.mydb.park.iIncu1ItemId > 0 && sGameDB.mydb.park.iIncu1ItemId == id)
			|| (sGameDB.mydb.park.iIncu2ItemId > 0 && sGameDB.mydb.park.iIncu2ItemId == id)
			|| (sGameDB.mydb.park.iIncu3ItemId > 0 && sGameDB.mydb.park.iIncu3ItemId == id);
	}

	public static int GetIncubateSlotCount()
	{
		return (sGameDB._vdb == sGameDB.mydb) ? sGameDB.mydb.park.iIncuCount : 0;
	}

	/// <summary>
	/// Unlike the other slot getters, this one has no view check and reads the own park even during
	/// a visit. A slot at or past iIncuCount gives -1, and a negative slot falls to the default and
	/// gives 0.
	/// </summary>
	public static long GetIncubateItemId(int slot)
	{
		if(slot >= sGameDB.mydb.park.iIncuCount)
		{
			return -1;
		}
		
		switch(slot)
		{
			case 0:
				return sGameDB.mydb.park.iIncu1ItemId;
			case 1:
				return sGameDB.mydb.park.iIncu2ItemId;
			case 2:
				return sGameDB.mydb.park.iIncu3ItemId;
			default:
				return 0;
		}
	}

	public static long GetIncubateTime(int slot)
	{
		if(sGameDB._vdb != sGameDB.mydb || slot >= sGameDB.mydb.park.iIncuCount)
		{
			return -1;
		}
		
		switch(slot)
		{
			case 0:
				return sGameDB.mydb.park.iIncu1Time;
			case 1:
				return sGameDB.mydb.park.iIncu2Time;
			case 2:
				return sGameDB.mydb.park.iIncu3Time;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Integer division truncates toward zero; 5500 ms left gives 5, and a finished slot 500 ms
	/// past gives 0, while one more than a second past gives a negative value.
	/// </summary>
	public static long GetRemainIncubateTime(int slot)
	{
		if(sGameDB._vdb != sGameDB.mydb || slot >= sGameDB.mydb.park.iIncuCount)
		{
			return -1;
		}
		
		switch(slot)
		{
			case 0:
				return (sGameDB.mydb.park.iIncu1Time - sGameDB.GetTime()) / 1000;
			case 1:
				return (sGameDB.mydb.park.iIncu2Time - sGameDB.GetTime()) / 1000;
			case 2:
				return (sGameDB.mydb.park.iIncu3Time - sGameDB.GetTime()) / 1000;
			default:
				return 0;
		}
	}

	public static int GetHybridSlotCount()
	{
		return (sGameDB._vdb == sGameDB.mydb) ? sGameDB.mydb.park.iHyCount : 0;
	}

	public static int GetHybridTypeId(int slot)
	{
		if(sGameDB._vdb != sGameDB.mydb || slot >= sGameDB.mydb.park.iHyCount)
		{
			return -1;
		}
		
		switch(slot)
		{
			case 0:
				return sGameDB.mydb.park.iHy1TypeId;
			case 1:
				return sGameDB.mydb.park.iHy2TypeId;
			case 2:
				return sGameDB.mydb.park.iHy3TypeId;
			default:
				return 0;
		}
	}

	public static long GetHybridTime(int slot)
	{
		if(sGameDB._vdb != sGameDB.mydb || slot >= sGameDB.mydb.park.iHyCount)
		{
			return -1;
		}
		
		switch(slot)
		{
			case 0:
				return sGameDB.mydb.park.iHy1Time;
			case 1:
				return sGameDB.mydb.park.iHy2Time;
			case 2:
				return sGameDB.mydb.park.iHy3Time;
			default:
				return 0;
		}
	}

	public static long GetRemainHybridTime(int slot)
	{
		if(sGameDB._vdb != sGameDB.mydb || slot >= sGameDB.mydb.park.iHyCount)
		{
			return -1;
		}
		
		switch(slot)
		{
			case 0:
				return (sGameDB.mydb.park.iHy1Time - sGameDB.GetTime()) / 1000;
			case 1:
				return (sGameDB.mydb.park.iHy2Time - sGameDB.GetTime()) / 1000;
			case 2:
				return (sGameDB.mydb.park.iHy3Time - sGameDB.GetTime()) / 1000;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Index 27 always reports 0. An opening zone returns its open time, and iZoneOpenIndex is
	/// stored one higher than the index. Otherwise, a set bit gives 0 and a clear bit gives -1; for
	/// example, index 10 reads byte 1, bit 2.
	/// </summary>
	public static long GetZoneInfo(int index)
	{
		if(index == 27)
		{
			return 0;
		}
		
		if(sGameDB.vdb.park.iZoneOpenIndex == index + 1)
		{
			return sGameDB.vdb.park.iZoneOpenTime;
		}
		
		int byteIndex = index / 8;
		int bit = index % 8;
		return (sGameDB.vdb.park.bZoneInfo[byteIndex] & (1 << bit)) == 0 ? -1 : 0;
	}

	/// <summary>
	/// Turns the stored one-based index into a zero-based one, so -1 means no zone is opening.
	/// </summary>
	public static int GetZoneOpenIndex()
	{
		return sGameDB.vdb.park.iZoneOpenIndex - 1;
	}

	public static long GetZoneOpenTime()
	{
		long openTime;
		openTime = 0;
		if(sGameDB.vdb.park.iZoneOpenIndex != 0)
		{
				openTime = sGameDB.vdb.park.iZoneOpenTime;
		}
		
		return openTime;
	}

	/// <summary>
	/// Like the other action senders below, this changes no local data itself.
	/// </summary>
	public static void ItemBuy(int iTypeId, int iPos, int iRot)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "ItemBuy", iTypeId, iPos, iRot });
	}

	public static void ItemSell(long iItemId)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "ItemSell", iItemId });
	}

	public static void ItemSetPos(long iItemId, int iPos, int iRot)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "ItemSetPos", iItemId, iPos, iRot });
	}

	/// <summary>
	/// Refuses when the reward time is 0 or still in the future. Otherwise it appends the command
	/// to acts and sets the next reward time locally. Coin and exp scale with the count; for
	/// example, iCollectCoin 10 and iCount 3 give 30 coin.
	/// </summary>
	public static void _ItemReward(long iItemId, UnityScript.Lang.Array acts)
	{
		sGameDB.Item item = sGameDB.GetItem(iItemId);
		if((int)item.iRewardTime == 0 || item.iRewardTime > sGameDB.GetTime())
		{
			caltetix.Utility.sLog2.errln(new object[] { "unable ItemReward", iItemId });
			return;
		}
		
		acts.Add((object)new object[] { "ItemReward", item.iItemId });
		cArrangeObjectInfo info = scDataTable.GetArrangeObjectInfo(item.iTypeId);
		int coin = info.iCollectCoin * item.iCount;
		int exp = info.iCollectExp * item.iCount;
		item.iRewardTime = sGameDB.GetTime() + info.iCollectTime * 1000;
		sGameEvent.onGameLogicReward.invoke(item.iItemId, coin, exp);
	}

	public static void ItemReward(long iItemId)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		UnityScript.Lang.Array acts = new UnityScript.Lang.Array();
		// The quickreward dev flag tries every own item; those not ready are logged and skipped,
		// and all ready ones go out in a single Actions batch.
		if(!((TextConfigFile)g.DevCfg).Get_boolean("quickreward", false))
		{
			sGameDB._ItemReward(iItemId, acts);
		}
		else
		{
			foreach(System.Collections.DictionaryEntry entry in sGameDB.mydb.items)
			{
				sGameDB.Item item = (sGameDB.Item)entry.Value;
				sGameDB._ItemReward(item.iItemId, acts);
			}
		}
		
		if(acts.length > 0)
		{
			sGameNet.Actions(acts);
		}
	}

	public static void IncubateBuy()
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "IncubateBuy" });
	}

	public static void IncubateStart(int slot, long iItemId)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		// Slots are zero-based here but sent one-based, as are ZoneStart indexes.
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "IncubateStart", slot + 1, iItemId });
	}

	public static void IncubateEnd(int slot)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "IncubateEnd", slot + 1 });
	}

	public static void HybridBuy()
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "HybridBuy" });
	}

	public static void HybridStart(int slot, long iItemIdA, long iItemIdB)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "HybridStart", slot + 1, iItemIdA, iItemIdB });
	}

	public static void HybridEnd(int slot, int iPos, int iRot)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "HybridEnd", slot + 1, iPos, iRot });
	}

	public static void ZoneStart(int index)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "ZoneStart", index + 1 });
	}

	public static void ZoneEnd()
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "ZoneEnd" });
	}

	public static int GetTutorialStep()
	{
		return sGameDB.mydb.park.iTutorialStep;
	}

	/// <summary>
	/// The local step is set right after sending, without waiting for a reply.
	/// </summary>
	public static void TutorialStep(int step)
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "TutorialStep", step });
		sGameDB.mydb.park.iTutorialStep = step;
	}

	/// <summary>
	/// Only allowed while a neighbor is being viewed. The neighbor item is marked with the own
	/// Facebook id, and the scene is updated right away.
	/// </summary>
	public static void Battle(long iItemId, long iNeighborItemId)
	{
		if(sGameDB._vdb != sGameDB.ndb)
		{
				return;
		}
		
		sGameDB.Item item = sGameDB.GetItem(iNeighborItemId);
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "Battle", iItemId, iNeighborItemId });
		item.iFavorId = sGameDB.mydb.park.iFacebookId;
		sGameEvent.onItemUpdate.invoke(item);
	}

	public static void BattleVirtual(long iItemId, long iTypeId, int iCount)
	{
		if(sGameDB._vdb != sGameDB.ndb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "BattleVirtual", iItemId, iTypeId, iCount });
	}

	public static void BattleReset()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "BattleReset" });
	}

	public static void SocialReward()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "SocialReward" });
	}

	public static void FavorReward(long iItemId)
	{
		if(sGameDB._vdb != sGameDB.mydb)
		{
				return;
		}
		
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "FavorReward", iItemId });
	}

	/// <summary>
	/// Quest indexes are one-based; index 1 is byte 0, bit 0, and index 9 is byte 1, bit 0.
	/// </summary>
	public static bool QuestIsComplete(int index)
	{
		index = index - 1;
		int byteIndex = index / 8;
		int bit = index % 8;
		return (sGameDB.mydb.park.bQuestInfo[byteIndex] & (1 << bit)) != 0;
	}

	/// <summary>
	/// Sets the bit locally first, then restores the one-based index before sending it.
	/// </summary>
	public static void QuestDone(int index)
	{
		index = index - 1;
		int byteIndex = index / 8;
		int bit = index % 8;
		sGameDB.mydb.park.bQuestInfo[byteIndex] = (byte)(sGameDB.mydb.park.bQuestInfo[byteIndex] | (1 << bit));
		index = index + 1;
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "QuestDone", index });
	}

	public static void InviteSMSInc()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "InviteSMSInc" });
	}

	public static void InviteEMailInc()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "InviteEMailInc" });
	}

	public static void FacebookInc()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "FacebookInc" });
	}

	public static void ShareInc()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "ShareInc" });
	}

	public static void DayReward()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "DayReward" });
	}

	public static void UFOReward()
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "UFOReward" });
	}

	public static void Purchase(object id, object type, object key, object coin, object star)
	{
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new object[] { "Purchase", id, type, key, coin, star });
	}

	public static long GetUFOResetTime()
	{
		long resetTime;
		resetTime = 0;
		if(sGameDB._vdb == sGameDB.mydb)
		{
				resetTime = sGameDB.mydb.park.iUFOResetTime;
		}
		
		return resetTime;
	}

	public static void FacebookUpdate()
	{
		string url = sGameDB.fburl + "?host=" + sGameDB.brhost
			+ "&port=" + sGameDB.brport
			+ "&parkid=" + sGameDB.mydb.park.iParkId
			+ "&sekey=" + sGameDB.sekey;
		// With the usemouse dev flag the URL opens in the system browser; otherwise the HUD
		// handles it.
		bool useMouse = g.DevCfg != null && ((TextConfigFile)g.DevCfg).Get_boolean("usemouse", false);
		if(useMouse)
		{
			UnityEngine.Application.OpenURL(url);
			return;
		}
		
		HUDScript hud = (HUDScript)UnityEngine.GameObject.Find("HUDManager").GetComponent("HUDScript");
		hud.onFaceBookTest(url);
	}

	public static void FacebookClear()
	{
		// The local cache and its stored copy are cleared before the server command is sent.
		sGameDB.mydb.FacebookClear();
		sGameNet.Action((UnityScript.Lang.Array)(System.Array)new string[] { "FacebookClear" });
	}

	/// <summary>
	/// Each event is an array with its name at index 0; unknown names are ignored. Data events
	/// always go to mydb, even during a visit.
	/// </summary>
	public static void onEvent(UnityScript.Lang.Array evts)
	{
		sLog.writeln(new object[] { "onEvent", evts.length });
		foreach(object entry in evts)
		{
			UnityScript.Lang.Array evt = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
			sLog.writeln(evt);
			string eventName = evt[0] as string;
			switch(eventName)
			{
				case "ParkUpdate":
					sGameDB.mydb.ParkUpdate((System.Collections.Hashtable)evt[1]);
					break;
				case "ItemUpdate":
					sGameDB.mydb.ItemUpdate((System.Collections.Hashtable)evt[1]);
					break;
				case "FacebookUpdate":
					sGameDB.mydb.FacebookUpdate(
						(UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(evt[1], typeof(UnityScript.Lang.Array)),
						(UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(evt[2], typeof(UnityScript.Lang.Array)));
					break;
				case "ItemDelete":
					sGameDB.mydb.ItemDelete(Boo.Lang.Runtime.RuntimeServices.UnboxInt64(evt[1]));
					break;
				case "LevelUp":
					sGameEvent.onGameLogicLevelUp.invoke(evt[1], evt[2]);
					break;
				case "IncubateUpdate":
					sGameEvent.onGameLogicIncubateUpdate.invoke();
					break;
				case "HybridUpdate":
					sGameEvent.onGameLogicHybridUpdate.invoke();
					break;
				case "ZoneUpdate":
					sGameEvent.onGameLogicZoneUpdate.invoke();
					break;
				case "Battle":
					sGameEvent.onBattle.invoke(evt[1], evt[2], evt[3], evt[4]);
					break;
				case "ParkRandom":
					sGameDB.VisitNeighbor(Boo.Lang.Runtime.RuntimeServices.UnboxInt64(evt[1]));
					break;
				case "QuestUpdate":
					sGameEvent.onGameLogicQuestUpdate.invoke();
					break;
				case "SocialReward":
					sGameEvent.onGameSocialReward.invoke(evt[1], evt[2]);
					break;
			}
		}
	}

	public static long Money
	{
		get
		{
			return sGameDB.mydb.park.iMoney;
		}
	}

	public static long SnowM
	{
		get
		{
			return sGameDB.mydb.park.iSnowM;
		}
	}

	public static int Level
	{
		get
		{
			return sGameDB.mydb.park.iLevel;
		}
		// Ignored while visiting.
		set
		{
			if(sGameDB._vdb != sGameDB.mydb)
			{
					return;
			}
			
			sGameDB.mydb.park.iLevel = value;
		}
	}

	public static long Exp
	{
		get
		{
			return sGameDB.mydb.park.iExp;
		}
		// Carries surplus experience into levels. For example, at a level needing 100 with 250
		// set, exp drops to 150 and the level rises by one; the loop repeats until exp is at or
		// below the next level's requirement, so an exact match does not level up.
		set
		{
			if(sGameDB._vdb != sGameDB.mydb)
			{
					return;
			}
			
			sGameDB.mydb.park.iExp = value;
			while(true)
			{
				cLevelInfo levelInfo = scDataTable.GetLevelInfo(sGameDB.Level);
				if(sGameDB.Exp <= levelInfo.iLevelUpExp)
				{
						return;
				}
				
				sGameDB.mydb.park.iExp = sGameDB.mydb.park.iExp - levelInfo.iLevelUpExp;
				sGameDB.Level = sGameDB.Level + 1;
			}
		}
	}

	/// <summary>
	/// Computed on every read and never written back. If the regen time has passed, one point is
	/// added plus one per full interval since then, capped at the maximum. For example, with a 60 s
	/// interval and 150 s elapsed, 150000 / 60000 + 1 gives 3 points.
	/// </summary>
	public static int BattlePoint
	{
		get
		{
			int point = sGameDB.mydb.park.iBattlePoint;
			int maxPoint = sGameDB.BattleMaxPoint;
			long now = sGameDB.GetTime();
			if(now >= sGameDB.mydb.park.iBattleRegenTime)
			{
				int regenTime = int.Parse(scGameSettingInfo.GetS("BattleRegenTime")) * 1000;
				long regenCount = (now - sGameDB.mydb.park.iBattleRegenTime) / regenTime + 1;
				point = (int)(point + regenCount);
			}
			
			if(point > maxPoint)
			{
				point = maxPoint;
			}
			
			return point;
		}
	}

	/// <summary>
	/// Returns whole seconds until the next single point, rounded up, and 0 at maximum. A past
	/// regen time is moved forward by whole intervals. For example, -150000 ms with 60000 ms
	/// intervals becomes 30000 ms, which gives 30.
	/// </summary>
	public static long GetRemainSecBattleMaxPoint()
	{
		int point = sGameDB.BattlePoint;
		int maxPoint = sGameDB.BattleMaxPoint;
		if(point >= maxPoint)
		{
				return 0;
		}
		
		int regenTime = int.Parse(scGameSettingInfo.GetS("BattleRegenTime")) * 1000;
		long now = sGameDB.GetTime();
		long remain = sGameDB.mydb.park.iBattleRegenTime - now;
		if(remain < 0)
		{
			remain = remain + (0 - (remain / regenTime - 1)) * regenTime;
		}
		
		remain %= regenTime;
		return (remain + 999) / 1000;
	}

	public static int BattleMaxPoint
	{
		get
		{
			if(sGameDB.iBattleMaxPoint == null)
			{
				sGameDB.iBattleMaxPoint = int.Parse(scGameSettingInfo.GetS("BattleMaxPoint"));
			}
			
			return (int)sGameDB.iBattleMaxPoint;
		}
	}

	public static int BattleCount
	{
		get
		{
			return sGameDB.mydb.park.iBattleCount;
		}
	}

	public static int BattleWin
	{
		get
		{
			return sGameDB.mydb.park.iBattleWin;
		}
	}

	public static int SocialPoint
	{
		get
		{
			return sGameDB.mydb.park.iSocialPoint;
		}
	}

	public static int FriendNum
	{
		get
		{
			return sGameDB.mydb.facebook.friends.Count;
		}
	}

	public static int InviteSMSCount
	{
		get
		{
			return sGameDB.mydb.park.iInviteSMSCount;
		}
	}

	public static int InviteEMailCount
	{
		get
		{
			return sGameDB.mydb.park.iInviteEMailCount;
		}
	}

	public static int FacebookCount
	{
		get
		{
			return sGameDB.mydb.park.iFacebookCount;
		}
	}

	public static int LoginDaysMax
	{
		get
		{
			return sGameDB.mydb.park.iLoginDaysMax;
		}
	}

	public static int TotalReward
	{
		get
		{
			// Throws OverflowException when the stored total exceeds the int range.
			return checked((int)sGameDB.mydb.park.iTotalReward);
		}
	}

	public static int ShareCount
	{
		get
		{
			return sGameDB.mydb.park.iShareCount;
		}
	}

}
