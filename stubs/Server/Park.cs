// Stand-in for the game's channel server: parks held in memory, changed by the client's actions with the
// prices, rewards and times of the same tables the client reads (data/tables), answered with Event entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Item = sGameDB.Item;
using P = sGameDB.Park;

public static class Park
{
	static readonly object gate = new object();
	static Dictionary<string, string> pws;
	static Dictionary<string, P> byId;
	static Dictionary<long, P> parks;
	static Dictionary<long, Dictionary<long, Item>> items;
	static long nextPark, nextItem;
	static Hashtable set;
	static Dictionary<int, cArrangeObjectInfo> arr;
	static Dictionary<int, cNpcInfo> staff;
	static List<cHybrid> hybrids;
	static Dictionary<int, cZoneOpenInfo> zones;
	static List<cLevelInfo> levels;
	static List<cDayReward> days;
	static List<cDayRewardBonus> bonus;
	static List<cSocialRewardInfo> social;
	static List<cQuestData> quests;

	static List<T> Rd<T>(string dir, string f)
	{
		string p = Path.Combine(dir, f);
		return File.Exists(p) ? sUtility.ReadCSVObj(p, typeof(T), 3, 6).Cast<T>().ToList() : new List<T>();
	}

	public static void Load(string dir)
	{
		lock (gate)
		{
			pws = new Dictionary<string, string>();
			byId = new Dictionary<string, P>();
			parks = new Dictionary<long, P>();
			items = new Dictionary<long, Dictionary<long, Item>>();
			nextPark = 1000;
			nextItem = 1;
			set = new Hashtable();
			foreach (string f in new string[] { "GameSetting.csv", "GameInfo.csv" })
				if (File.Exists(Path.Combine(dir, f)))
					using (Stream s = File.OpenRead(Path.Combine(dir, f))) sUtility.ReadCSVky(s, 6, set);
			arr = new Dictionary<int, cArrangeObjectInfo>();
			foreach (eArrangeType t in new eArrangeType[] { eArrangeType.Dino, eArrangeType.Food, eArrangeType.Deco, eArrangeType.Road })
				foreach (cArrangeObjectInfo a in Rd<cArrangeObjectInfo>(dir, t + "Doc.csv"))
				{
					a.iKind = (int)t;
					a.CalcWealth();
					arr[a.itypeid] = a;
				}
			// Rows below 100 are the guests, not for sale (scDataTable.ReadNpcs).
			staff = Rd<cNpcInfo>(dir, "Staffs.csv").Where(n => n.iIndex >= 100).ToDictionary(n => n.iIndex);
			foreach (cNpcInfo n in staff.Values) n.CalcWealth();
			hybrids = Rd<cHybrid>(dir, "Hybrid.csv");
			foreach (cHybrid h in hybrids) h.CalcWealth();
			zones = Rd<cZoneOpenInfo>(dir, "MapParam.csv").ToDictionary(z => z.iIndex);
			levels = Rd<cLevelInfo>(dir, "Experience.csv");
			for (int i = 0; i < levels.Count; i++)
				levels[i].iLevelUpExp = levels[i].iExpNeed - (i > 0 ? levels[i - 1].iExpNeed : 0);
			days = Rd<cDayReward>(dir, "DayReward.csv");
			bonus = Rd<cDayRewardBonus>(dir, "DayRewardBonus.csv");
			social = Rd<cSocialRewardInfo>(dir, "SocialReward.csv");
			quests = Rd<cQuestData>(dir, "QuestTable.csv");
			// Two built-in neighbour parks with the first dinos of the table in the start zone.
			for (long n = 1; n <= 2; n++)
			{
				P p = NewPark(n);
				p.iLevel = 5;
				int k = 0;
				foreach (cArrangeObjectInfo a in arr.Values.Where(a => a.iKind == 0).Take(4))
					Add(p, a.itypeid, 2592 + k % 2 * 4 + k / 2 * 320, 0, 1 + (int)(k++ + n) % 4);
			}
		}
	}

	static int S(string k, int d) { int v; return int.TryParse(set[k] as string, out v) ? v : d; }

	static long Now() { return sUtility.Milli(); }

	static P NewPark(long id)
	{
		P p = new P { iParkId = id, iLevel = 1, iMoney = S("StartCoin", 1000), iSnowM = S("StartStar", 10),
			iBattlePoint = S("BattleMaxPoint", 5), bZoneInfo = new byte[8], bQuestInfo = new byte[32], iLoginDays = 1, iLoginDaysMax = 1 };
		p.bZoneInfo[3] = 8;
		parks[id] = p;
		items[id] = new Dictionary<long, Item>();
		Count(p);
		return p;
	}

	static Item Add(P p, int type, int pos, int rot, int count)
	{
		cArrangeObjectInfo a;
		arr.TryGetValue(type, out a);
		Item it = new Item { iParkId = p.iParkId, iItemId = nextItem++, iTypeId = type, iPos = pos, iRot = rot, iCount = count,
			iRewardTime = a != null && a.iCollectTime > 0 ? Now() + a.iCollectTime * 1000L : 0 };
		items[p.iParkId][it.iItemId] = it;
		Count(p);
		return it;
	}

	static void Count(P p)
	{
		p.iDinoCount = items[p.iParkId].Values.Count(i => arr.ContainsKey(i.iTypeId) && arr[i.iTypeId].iKind == 0);
		p.iZoneCount = Enumerable.Range(0, 64).Count(z => Open(p, z));
	}

	static bool Open(P p, int z) { return (p.bZoneInfo[z / 8] & (1 << z % 8)) != 0; }

	static Hashtable Map(object o)
	{
		Hashtable h = new Hashtable();
		foreach (System.Reflection.FieldInfo f in o.GetType().GetFields())
			h[f.Name] = f.GetValue(o);
		return h;
	}

	static Hashtable Items(long park)
	{
		Hashtable h = new Hashtable();
		foreach (Item i in items[park].Values) h[i.iItemId] = Map(i);
		return h;
	}

	// A known id must bring its password; a new id is registered.
	public static bool Account(string id, string pw)
	{
		lock (gate)
		{
			string old;
			if (pws.TryGetValue(id, out old)) return old == pw;
			pws[id] = pw;
			return true;
		}
	}

	public class Channel
	{
		readonly Conn k;
		P p;
		long view = -1;
		List<object> ev;

		public Channel(Conn k) { this.k = k; }

		public void Run()
		{
			while (true)
			{
				object[] m = k.Recv();
				string name = m[0] as string;
				Console.WriteLine("channel " + name + (name == "Action" ? " " + Arr(m[1])[0] : ""));
				lock (gate)
					try { Handle(name, m); }
					catch (Exception e) when (Bad(e)) { k.Msg("Error", e.Message); }
			}
		}

		// The client's input was wrong: answered with Error.
		static bool Bad(Exception e)
		{
			return e is InvalidOperationException || e is InvalidCastException || e is IndexOutOfRangeException || e is KeyNotFoundException
				|| e is NullReferenceException || e is FormatException;
		}

		static object[] Arr(object o) { return ((IEnumerable)o).Cast<object>().ToArray(); }

		static void Fail(string why) { throw new InvalidOperationException(why); }

		void Handle(string name, object[] m)
		{
			switch (name)
			{
				case "SyncTime": k.Msg("SyncTime", m[1], m[2], m[3], Now()); return;
				case "Login":
					if (!Account((string)m[1], (string)m[2])) { k.Msg("Kick", "login refused"); return; }
					if (!byId.TryGetValue((string)m[1], out p)) byId[(string)m[1]] = p = NewPark(nextPark++);
					k.Msg("Ready", p.iSeq);
					return;
				case "ParkLoad": k.Msg("ParkLoad", Map(p), Items(p.iParkId)); return;
				case "ParkGet":
					view = Convert.ToInt64(m[1]);
					k.Msg("ParkGet", Map(parks[view]), Items(view));
					return;
				case "ParkRandom":
					long[] ids = parks.Keys.Where(i => i != p.iParkId).ToArray();
					k.Msg("Event", (object)new object[] { new object[] { "ParkRandom", ids[new Random().Next(ids.Length)] } });
					return;
				case "Action": case "Actions":
					ev = new List<object>();
					foreach (object a in name == "Action" ? new object[] { m[1] } : Arr(m[1]))
						try { Act(Arr(a)); }
						catch (Exception e) when (Bad(e)) { k.Msg("Error", e.Message); }
					p.iSeq++;
					ev.Add(new object[] { "ParkUpdate", Map(p) });
					k.Msg("Event", (object)ev.ToArray());
					return;
			}
			Fail("unknown request " + name);
		}

		int I(object o) { return Convert.ToInt32(o); }

		Item Mine(object id)
		{
			Item i;
			if (!items[p.iParkId].TryGetValue(Convert.ToInt64(id), out i)) Fail("unknown item " + id);
			return i;
		}

		void Pay(int coin, int star)
		{
			if (p.iMoney < coin || p.iSnowM < star) Fail("not enough money");
			p.iMoney -= coin;
			p.iSnowM -= star;
		}

		void Pay(eWealthType w, int cost) { if (w == eWealthType.Snow) Pay(0, cost); else Pay(cost, 0); }

		// Stars to finish a timer early: one per started 1800 s, as the client prices it.
		void Hurry(long end) { if (end > Now()) Pay(0, (int)((end - Now()) / 1000 / 1800) + 1); }

		// A level up pays the coins of the row before the new level, the reward the client's level-up popup shows.
		void Exp(long e)
		{
			p.iExp += e;
			cLevelInfo l;
			while ((l = levels.Find(x => x.iLevel == p.iLevel)) != null && p.iExp > l.iLevelUpExp && levels.Exists(x => x.iLevel == p.iLevel + 1))
			{
				p.iExp -= l.iLevelUpExp;
				p.iLevel++;
				int coin = l.iCoinReward;
				p.iMoney += coin;
				ev.Add(new object[] { "LevelUp", p.iLevel, coin });
			}
		}

		// The nodes an object covers (as scGameModel.ObjectArrangeInfoWrite marks them); each must be free in an open zone.
		void Place(int type, int pos, long self)
		{
			int size = arr[type].iSize, o = size >= 3 ? -1 : 0;
			HashSet<int> used = new HashSet<int>();
			foreach (Item i in items[p.iParkId].Values)
				if (i.iItemId != self && arr.ContainsKey(i.iTypeId)) used.UnionWith(Nodes(arr[i.iTypeId].iSize, i.iPos));
			foreach (int n in Nodes(size, pos))
				if (n < 0 || n >= 6400 || !Open(p, n / 800 * 8 + n % 80 / 10) || used.Contains(n)) Fail("node taken " + pos);
			if (pos % 80 + o < 0 || pos % 80 + o + Math.Max(size, 1) > 80) Fail("node taken " + pos);
		}

		static IEnumerable<int> Nodes(int size, int pos)
		{
			int o = size >= 3 ? -1 : 0;
			for (int y = o; y < o + Math.Max(size, 1); y++)
				for (int x = o; x < o + Math.Max(size, 1); x++)
					yield return pos + y * 80 + x;
		}

		void Update(Item i) { ev.Add(new object[] { "ItemUpdate", Map(i) }); }

		int Grade(long park, long id) { return items[park][id].iCount - 1; }

		void Battle(long mine, cArrangeObjectInfo you, int yourGrade, long yourId)
		{
			int regen = S("BattleRegenTime", 300) * 1000, max = S("BattleMaxPoint", 5);
			long now = Now();
			Item my = Mine(mine);
			int point = p.iBattlePoint + (now >= p.iBattleRegenTime ? (int)((now - p.iBattleRegenTime) / regen + 1) : 0);
			if (Math.Min(point, max) <= 0) Fail("no battle point");
			p.iBattlePoint = Math.Min(point, max) - 1;
			if (now >= p.iBattleRegenTime) p.iBattleRegenTime = now + regen;
			cArrangeObjectInfo me = arr[my.iTypeId];
			int g = my.iCount - 1, myHits = Math.Max(1, you.aiAgradeVal[yourGrade] / Math.Max(1, me.aigradeAttack[g])),
				yourHits = Math.Max(1, me.aiAgradeVal[g] / Math.Max(1, you.aigradeAttack[yourGrade]));
			bool win = myHits <= yourHits;
			p.iBattleCount++;
			if (win) p.iBattleWin++;
			p.iSocialPoint += win ? S("BattleWinSocial", 0) : S("BattleLoseSocial", 0);
			ev.Add(new object[] { "Battle", mine, yourId, p.iBattleCount, win ? 1 : 0 });
		}

		void Act(object[] a)
		{
			string n = a[0] as string;
			long now = Now();
			Item it;
			switch (n)
			{
				case "ItemBuy":
				{
					int type = I(a[1]);
					cNpcInfo s;
					if (staff.TryGetValue(type, out s)) { Pay(s.eWealthType, s.iCost); Update(Add(p, type, -1, -1, 1)); return; }
					if (!arr.ContainsKey(type)) Fail("unknown item type " + type);
					Place(type, I(a[2]), 0);
					Pay(arr[type].eWealthType, arr[type].iCost);
					Update(Add(p, type, I(a[2]), I(a[3]), 1));
					return;
				}
				case "ItemSell":
				{
					it = Mine(a[1]);
					cArrangeObjectInfo i;
					if (arr.TryGetValue(it.iTypeId, out i)) Pay(i.eSellWealthType, -i.iSellCost);
					items[p.iParkId].Remove(it.iItemId);
					Count(p);
					ev.Add(new object[] { "ItemDelete", it.iItemId });
					return;
				}
				case "ItemSetPos":
					it = Mine(a[1]);
					Place(it.iTypeId, I(a[2]), it.iItemId);
					it.iPos = I(a[2]);
					it.iRot = I(a[3]);
					Update(it);
					return;
				case "ItemReward":
				{
					it = Mine(a[1]);
					if (it.iRewardTime == 0 || it.iRewardTime > now + 2000) Fail("reward not ready");
					cArrangeObjectInfo i = arr[it.iTypeId];
					it.iRewardTime = now + i.iCollectTime * 1000L;
					p.iMoney += i.iCollectCoin * it.iCount;
					p.iTotalReward += i.iCollectCoin * it.iCount;
					Update(it);
					Exp(i.iCollectExp * it.iCount);
					return;
				}
				case "IncubateBuy":
					if (p.iIncuCount >= 3) Fail("no incubator slot");
					Pay(p.iIncuCount == 0 ? 100 : 0, p.iIncuCount == 0 ? 0 : 300);
					p.iIncuCount++;
					ev.Add(new object[] { "IncubateUpdate" });
					return;
				case "IncubateStart":
				{
					int slot = Slot(a[1], p.iIncuCount);
					if (Incu(slot) != 0) Fail("incubator busy");
					it = Mine(a[2]);
					Pay(arr[it.iTypeId].iIncuvatorCoin, arr[it.iTypeId].iIncuvatorSnow);
					Incu(slot, it.iItemId, now + arr[it.iTypeId].iIncuvatorTime * 1000L);
					ev.Add(new object[] { "IncubateUpdate" });
					return;
				}
				case "IncubateEnd":
				{
					int slot = Slot(a[1], p.iIncuCount);
					it = Mine(Incu(slot));
					Hurry((long)typeof(P).GetField("iIncu" + slot + "Time").GetValue(p));
					it.iCount = Math.Min(it.iCount + 1, 4);
					Incu(slot, 0, 0);
					Count(p);
					Update(it);
					ev.Add(new object[] { "IncubateUpdate" });
					return;
				}
				case "HybridBuy":
					if (p.iHyCount >= 3) Fail("no hybrid slot");
					Pay(0, p.iHyCount == 0 ? 0 : 300);
					p.iHyCount++;
					ev.Add(new object[] { "HybridUpdate" });
					return;
				case "HybridStart":
				{
					int slot = Slot(a[1], p.iHyCount);
					if (Hy(slot) != 0) Fail("hybrid busy");
					int ta = Mine(a[2]).iTypeId, tb = Mine(a[3]).iTypeId;
					cHybrid h = hybrids.Find(x => x.A == ta && x.B == tb || x.A == tb && x.B == ta);
					if (h == null) Fail("no hybrid of " + ta + " and " + tb);
					Pay(h.eWealthType, h.Cost);
					Hy(slot, h.C, now + h.time * 1000L);
					ev.Add(new object[] { "HybridUpdate" });
					return;
				}
				case "HybridEnd":
				{
					int slot = Slot(a[1], p.iHyCount), type = Hy(slot);
					if (type == 0) Fail("hybrid empty");
					Place(type, I(a[2]), 0);
					Hurry((long)typeof(P).GetField("iHy" + slot + "Time").GetValue(p));
					Hy(slot, 0, 0);
					Update(Add(p, type, I(a[2]), I(a[3]), 1));
					ev.Add(new object[] { "HybridUpdate" });
					return;
				}
				case "ZoneStart":
				{
					int z = I(a[1]) - 1;
					if (z < 0 || z >= 64 || Open(p, z) || p.iZoneOpenIndex != 0) Fail("zone not closed " + (z + 1));
					cZoneOpenInfo zi = zones[p.iZoneCount];
					Pay(zi.iCost, 0);
					p.iZoneOpenIndex = z + 1;
					p.iZoneOpenTime = now + zi.iTimeMin * 60000L;
					ev.Add(new object[] { "ZoneUpdate" });
					return;
				}
				case "ZoneEnd":
				{
					int z = p.iZoneOpenIndex - 1;
					if (z < 0) Fail("no zone opening");
					Hurry(p.iZoneOpenTime);
					p.bZoneInfo[z / 8] |= (byte)(1 << z % 8);
					p.iZoneOpenIndex = 0;
					p.iZoneOpenTime = 0;
					Count(p);
					ev.Add(new object[] { "ZoneUpdate" });
					return;
				}
				case "TutorialStep": p.iTutorialStep = I(a[1]); return;
				case "Battle":
				{
					Item you = items[view][Convert.ToInt64(a[2])];
					Battle(Convert.ToInt64(a[1]), arr[you.iTypeId], you.iCount - 1, you.iItemId);
					you.iFavorId = p.iFacebookId;
					return;
				}
				case "BattleVirtual": Battle(Convert.ToInt64(a[1]), arr[I(a[2])], Math.Clamp(I(a[3]) - 1, 0, 3), Convert.ToInt64(a[2])); return;
				case "BattleReset":
					Pay(0, 1);
					p.iBattlePoint = S("BattleMaxPoint", 5);
					p.iBattleRegenTime = now;
					return;
				case "SocialReward":
				{
					cSocialRewardInfo r = social.LastOrDefault(x => x.point <= p.iSocialPoint);
					if (r == null) Fail("not enough social point");
					p.iSocialPoint -= r.point;
					p.iMoney += r.coin;
					p.iSnowM += r.star;
					ev.Add(new object[] { "SocialReward", r.coin, r.star });
					return;
				}
				case "DayReward":
				{
					long per = S("DayRewardPeriod", 1440) * 60000L, off = S("DayRewardOffset", 0) * 60000L;
					if (now <= p.iDayRewardTime) Fail("day reward not due");
					p.iDayRewardDays = now - p.iDayRewardTime <= per ? Math.Min(p.iDayRewardDays + 1, S("DayRewardContinueMax", 7)) : 1;
					p.iDayRewardTime = ((now - off) / per + 1) * per + off;
					cDayRewardBonus b = bonus.Count >= p.iDayRewardDays ? bonus[p.iDayRewardDays - 1] : new cDayRewardBonus { coinrate = 1 };
					p.iMoney += (days.Count > 0 ? days[Math.Clamp(p.iLevel - 1, 0, days.Count - 1)].coin : 0) * b.coinrate;
					p.iSnowM += b.star;
					return;
				}
				case "UFOReward":
					if (now < p.iUFOResetTime) Fail("ufo not due");
					p.iSocialPoint += S("UFORewardSocial", 0);
					p.iUFOResetTime = now + S("UFOResetPeriod", 5) * 60000L;
					return;
				case "FavorReward":
					it = Mine(a[1]);
					if (it.iFavorId == -2) Fail("no favor");
					it.iFavorId = -2;
					p.iSocialPoint += 5;
					Update(it);
					return;
				case "QuestDone":
				{
					int q = I(a[1]) - 1;
					if (q < 0 || (p.bQuestInfo[q / 8] & 1 << q % 8) != 0) Fail("quest done already");
					p.bQuestInfo[q / 8] |= (byte)(1 << q % 8);
					cQuestData d = quests.Find(x => x.index == q + 1);
					if (d == null) return;
					p.iMoney += d.rwcoin;
					p.iSnowM += d.rwstar;
					Exp(d.rwexp);
					ev.Add(new object[] { "QuestUpdate" });
					return;
				}
				case "Purchase": Fail("purchase not paid"); return;
				case "FacebookClear": p.iFacebookId = -1; return;
				case "InviteSMSInc": p.iInviteSMSCount++; return;
				case "InviteEMailInc": p.iInviteEMailCount++; return;
				case "FacebookInc": p.iFacebookCount++; return;
				case "ShareInc": p.iShareCount++; return;
			}
			Fail("unknown action " + n);
		}

		static int Slot(object o, int count)
		{
			int s = Convert.ToInt32(o);
			if (s < 1 || s > count) Fail("no slot " + s);
			return s;
		}

		long Incu(int s) { return (long)typeof(P).GetField("iIncu" + s + "ItemId").GetValue(p); }

		void Incu(int s, long id, long time)
		{
			typeof(P).GetField("iIncu" + s + "ItemId").SetValue(p, id);
			typeof(P).GetField("iIncu" + s + "Time").SetValue(p, time);
		}

		int Hy(int s) { return (int)typeof(P).GetField("iHy" + s + "TypeId").GetValue(p); }

		void Hy(int s, int type, long time)
		{
			typeof(P).GetField("iHy" + s + "TypeId").SetValue(p, type);
			typeof(P).GetField("iHy" + s + "Time").SetValue(p, time);
		}
	}
}
