// The park's load and view, arranging, rewards and level, zone unlock, the ambient parts.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class ParkTests
{
	static MainObjectScript M { get { return scGameModel.vMos; } }

	// A tap on a collider of the given name, as the main camera's pick hands it on.
	static void Tap(string name)
	{
		// The object exists only to carry the name. The pick routine gets it directly, so no
		// raycast or collider is involved.
		GameObject g = new GameObject(name);
		M.fnPickObjectMainCameraProcess(g);
		UnityEngine.Object.Destroy(g);
	}

	// The first node of the open zone 27 whose 2x2 footprint is free.
	static int FreeNode()
	{
		// Node index is y * 80 + x on an 80-wide grid. Zone 27's first node is 2430 (y 30, x 30).
		// Stopping x and y at 38 keeps the 2x2 footprint's far corner, index + 81, inside the
		// zone's 10x10 block.
		for (int y = 30; y < 39; y++)
			for (int x = 30; x < 39; x++)
				if (scGameModel.EnableArrange(y * 80 + x, 1000)) return y * 80 + x;
		// Reached only when none of the 81 candidate nodes fits a type-1000 footprint.
		throw new Exception("park full");
	}

	static sGameDB.Item Bought(int type, int node)
	{
		sGameDB.Item it = null;
		// The server's answer arrives on another thread, so this polls mydb by type and position.
		// The first match wins, which is why the staff member is found by position -1.
		Booted.Until(() => (it = sGameDB.mydb.items.Values.Cast<sGameDB.Item>().FirstOrDefault(i => i.iTypeId == type && i.iPos == node)) != null);
		return it;
	}

	[Fact]
	public void ParkLoadBuildsGridItemsStaffAndViews()
	{
		Booted.Boot();
		int node = FreeNode();
		sGameDB.ItemBuy(1000, node, 0);
		sGameDB.ItemBuy(100, -1, -1);
		sGameDB.Item dino = Bought(1000, node), staff = Bought(100, -1);
		// ParkLoad asks the server for the whole park again and rebuilds the model from the
		// answer.
		sGameNet.NetCall((UnityScript.Lang.Array)(System.Array)new object[] { "ParkLoad" });
		// The reload stores a new Item object under the same id, so a changed reference means the
		// answer has been applied.
		Booted.Until(() => sGameDB.mydb.items[dino.iItemId] != dino);
		cArrangeObject ao = scGameModel.FindItem(dino.iItemId);
		Assert.Equal(node, ao.iArrangeNodeIndex);
		// A type-1000 object covers node, node+1, node+80 and node+81, a 2x2 block. For node 2430
		// that is 2430, 2431, 2510 and 2511, and all four must carry use type 2.
		Assert.Equal(new[] { 2 }, new[] { node, node + 1, node + 80, node + 81 }.Select(n => scGameModel.acNodes[n].iNodeUseType).Distinct());
		Assert.Equal(ao.iIndex, scGameModel.acNodes[node + 81].iArrangeIndex);
		Assert.NotNull(ao.ViewObject);
		Assert.Equal(scGameModel.acNodes[node].fOriginx, ao.ViewObject.transform.position.x);
		Assert.Contains(scGameModel.acNpcObject, n => n != null && n.iInfoIndex == 100 && n.gNpcObject != null);
		Assert.False(scGameModel.GetZoneLocker(27).bLock);
		// Checks the 100 nodes of zone 27's block, rows 30 to 39 and columns 30 to 39 from node
		// 2430. None may be left at use type 1.
		Assert.DoesNotContain(Enumerable.Range(0, 100), i => scGameModel.acNodes[2430 + i / 10 * 80 + i % 10].iNodeUseType == 1);
		// Each park load (a visit, the way home) places the NPCs again: 50 more keep the frames running cleanly.
		for (int i = 0; i < 50; i++)
		{
			object had = sGameDB.mydb.items[dino.iItemId];
			sGameNet.NetCall((UnityScript.Lang.Array)(System.Array)new object[] { "ParkLoad" });
			Booted.Until(() => sGameDB.mydb.items[dino.iItemId] != had);
		}
		// The stub's Debug.LogError writes an "[Error]" prefix to the console, so any error logged
		// in these three frames fails the test.
		Assert.DoesNotContain("[Error]", Booted.Logged(() => Booted.Frames(3)));
		Booted.Sell(dino);
		Booted.Sell(staff);
		Assert.Null(scGameModel.FindItem(dino.iItemId));
		Assert.DoesNotContain(scGameModel.acNpcObject, n => n != null && n.iInfoIndex == 100);
	}

	[Fact]
	public void ArrangeBuyMoveRotateSell()
	{
		Booted.Boot();
		long money = sGameDB.Money;
		// taken keeps the occupied node for the refusal checks below, and count is the item total
		// those checks must leave unchanged by one.
		int node = FreeNode(), taken = node, count = sGameDB.mydb.items.Count;
		Assert.True(M.ArrangeObjCreate(2000));
		M.ArrangeObjectMoveInputProcess(node, 0);
		Tap("arrangeok_ui");
		sGameDB.Item it = Bought(2000, node);
		cArrangeObject ao = scGameModel.FindItem(it.iItemId);
		// A type-2000 object marks its node with use type 3, not the 2 a dino's footprint gets.
		Assert.Equal(3, scGameModel.acNodes[node].iNodeUseType);
		Assert.Equal(ao.iIndex, scGameModel.acNodes[node].iArrangeIndex);
		Assert.Equal(money - 50, sGameDB.Money);
		// A taken node and a node of a locked zone are refused before anything is sent.
		Assert.True(M.ArrangeObjCreate(2000));
		foreach (int n in new[] { taken, 0 })
		{
			M.ArrangeObjectMoveInputProcess(n, 0);
			Tap("arrangeok_ui");
			// The cursor still holds type 2000, so the OK tap placed nothing. Node 0 lies in a
			// zone that is locked.
			Assert.Equal(2000, M.g_ObjInfoIndexForCurror);
		}
		// The cancel tap drops the cursor, and the item count below proves no second purchase went
		// through.
		Tap("arrangecal_ui");
		Booted.Frames(10);
		Assert.Equal(count + 1, sGameDB.mydb.items.Count);
		// Move one node on and turn it.
		M.MoveModeStart(node);
		M.ArrangeObjectMoveInputProcess(node + 1, 0);
		Tap("arrangerot_ui");
		Tap("arrangeok_ui");
		// Waits for the server's position and rotation and for the model's bRot, since each
		// updates on its own.
		Booted.Until(() => it.iPos == node + 1 && it.iRot == 1 && scGameModel.FindItem(it.iItemId).bRot);
		ao = scGameModel.FindItem(it.iItemId);
		Assert.Equal(node + 1, ao.iArrangeNodeIndex);
		Assert.Equal(0, scGameModel.acNodes[node].iNodeUseType);
		Assert.Equal(ao.iIndex, scGameModel.acNodes[node + 1].iArrangeIndex);
		scGameModel.ObjectDelete(node + 1);
		Booted.Until(() => !sGameDB.mydb.items.ContainsKey(it.iItemId));
		Assert.Null(scGameModel.FindItem(it.iItemId));
		Assert.Equal(-1, scGameModel.acNodes[node + 1].iArrangeIndex);
		// The purchase cost 50, so a balance 25 below the start means the sale paid back 25.
		Assert.Equal(money - 25, sGameDB.Money);
		// A road on the grid's last row keeps the cursor on the grid (its zone is opened on this client only, and
		// the park load locks it again).
		scGameModel.ZoneOpen(59, true);
		Assert.True(M.ArrangeObjCreate(4000));
		// 79 * 80 + 35 = 6355, on the grid's last row. It lies in zone 59, whose block starts at
		// 59 / 8 * 800 + 59 % 8 * 10 = 5630.
		M.ArrangeObjectMoveInputProcess(79 * 80 + 35, 0);
		Tap("arrangeok_ui");
		Assert.Equal(4000, M.g_ObjInfoIndexForCurror);
		Tap("arrangecal_ui");
		sGameNet.NetCall((UnityScript.Lang.Array)(System.Array)new object[] { "ParkLoad" });
		// The reload restores the server's lock on zone 59, so later tests see the grid unchanged.
		Booted.Until(() => scGameModel.GetZoneLocker(59).bLock);
	}

	[Fact]
	public void RewardGivesMoneyAndExpAndLevelUpReachesHud()
	{
		Booted.Boot();
		int node = FreeNode();
		sGameDB.ItemBuy(2001, node, 0);
		sGameDB.Item it = Bought(2001, node);
		GameObject reward = scGameModel.FindItem(it.iItemId).ViewObject.transform.FindChild("dino_reward").gameObject;
		Booted.Frames(1);
		Assert.False(reward.renderer.enabled);
		// Until's limit is wall-clock time, so the reward marker must appear within about 3
		// seconds of frames.
		Booted.Until(() => reward.renderer.enabled, 3);
		cArrangeObjectInfo info = scDataTable.GetArrangeObjectInfo(2001);
		long start = sGameDB.Money, money = start + info.iCollectCoin, exp = sGameDB.Exp + info.iCollectExp, time = it.iRewardTime;
		int level = sGameDB.Level;
		// Plays the level table forward. While the exp exceeds this level's iLevelUpExp, that
		// amount is taken off and the level's coin reward added. For example, 130 exp against a
		// need of 100 leaves level + 1 with 30 exp. Exp exactly equal to the need does not level
		// up.
		for (cLevelInfo l; exp > (l = scDataTable.GetLevelInfo(level)).iLevelUpExp; level++) { exp -= l.iLevelUpExp; money += l.iCoinReward; }
		// The test needs the collect to cross at least one level so that the level-up popups are
		// exercised.
		Assert.True(level > sGameDB.Level);
		M.fnTouchDinoReward(reward);
		Booted.Until(() => sGameDB.Level == level && it.iRewardTime > time && sGameDB.Money == money, 5);
		Assert.Equal(exp, sGameDB.Exp);
		Booted.Frames(2);
		Assert.False(reward.renderer.enabled);
		Assert.Equal(level.ToString(), ((SpriteText)scTutorial.m_HUDMgr.HUD.FindChild("HUDLevelLabel").GetComponent("SpriteText")).Text);
		PopupManager pm = scTutorial.m_PopMgr;
		long shown = 0;
		// Drains the alarm queue one share popup at a time. Only level-up popups add to shown.
		while (scAlarmPopupMgr.apPopup.length > 0 || pm.PopupShare.gameObject.active)
		{
			Booted.Until(() => pm.PopupShare.gameObject.active, 2);
			if (pm.iShareType == (int)POPUP_TYPE.POPUP_TYPE_LEVELUP)
				shown += long.Parse(new string(((SpriteText)pm.PopupShare.FindChild("CLabel3").GetComponent("SpriteText")).Text.Where(char.IsDigit).ToArray()));
			pm.SetInvokePopupShareCloseBtn();
		}
		// The level-up popups show the coins the level ups credited.
		Assert.Equal(money - start - info.iCollectCoin, shown);
		Booted.Sell(it);
	}

	[Fact]
	public void ZoneOpensAfterItsTimeAndCameraLimitsGrow()
	{
		Booted.Boot();
		PopupManager pm = scTutorial.m_PopMgr;
		cZoneLocker z = scGameModel.GetZoneLocker(28);
		Assert.True(z.bLock);
		long money = sGameDB.Money, cost = scGameModel.ZoneOpenInfo().iCost;
		// The camera's right limit after the unlock is the larger of the current limit and the
		// zone's x plus fLLcx.
		float limit = scUseMainCamera.fCameraPowerLimit, right = Math.Max(scUseMainCamera.vLMax.x, z.vPos.x + scUseMainCamera.fLLcx);
		M.fnPickObjectMainCameraProcess(z.ViewObject.transform.FindChild("ZoneOpener03").gameObject);
		Assert.True(pm.PopupZoneOpen.gameObject.active);
		pm.SetInvokepZoneOpenBtn();
		Booted.Until(() => sGameDB.GetZoneOpenIndex() == 28);
		Assert.Equal(money - cost, sGameDB.Money);
		// Zone n's flag sits in byte n / 8, bit n % 8. Zone 28 is byte 3, mask 16, and zone 29
		// below is mask 32.
		Booted.Until(() => !z.bLock && sGameDB.GetZoneOpenIndex() == -1 && (sGameDB.mydb.park.bZoneInfo[3] & 16) != 0, 5);
		Assert.False(pm.PopupZoneOpen.gameObject.active);
		Assert.Contains(28, scGameModel.aiZoneOpenIndeces);
		// Zone n's block starts at n / 8 * 800 + n % 8 * 10, which is 2440 for zone 28. Adding 9 *
		// 80 + 9 gives 3169, the block's far corner, now free.
		Assert.Equal(0, scGameModel.acNodes[3 * 800 + 4 * 10 + 9 * 80 + 9].iNodeUseType);
		Assert.Equal(right, scUseMainCamera.vLMax.x);
		Assert.True(scUseMainCamera.fCameraPowerLimit > limit);
		// A second unlock in the same session also ends by its timer.
		cZoneLocker z2 = scGameModel.GetZoneLocker(29);
		M.fnPickObjectMainCameraProcess(z2.ViewObject.transform.FindChild("ZoneOpener03").gameObject);
		pm.SetInvokepZoneOpenBtn();
		Booted.Until(() => !z2.bLock && sGameDB.GetZoneOpenIndex() == -1 && (sGameDB.mydb.park.bZoneInfo[3] & 32) != 0, 5);
	}

	static void Touch(params Touch[] t)
	{
		Input.touches = t;
		// Sets the fingers first, then runs one press through the GUI check so the camera code
		// reads them. An empty call lifts every finger and ends the gesture.
		scTutorial.m_PopMgr.com.EzGUIClickCheck(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS });
	}

	[Fact]
	public void VisitorsCloudsEffectsAndTouchCamera()
	{
		Booted.Boot();
		cNpcObject guest = scGameModel.acNpcObject.First(n => n != null && n.iInfoIndex == 0);
		Vector3 at = guest.gNpcObject.transform.position;
		cloudmanager clouds = (cloudmanager)GameObject.Find("MainObject").GetComponent("cloudmanager");
		EffectNode quest = cEffectManager.GetNode(5);
		(int, float) frame = (quest.m_nFrame, quest.m_fFrame);
		int text = M.vEffectSystem.AddText(at, new Vector2(0, 1), "+1", 0.5f, true);
		GameObject textObj = ((cTextEffectInstance)scEffectSystem.avtei[text]).TextObj;
		Booted.Frames(12);
		Assert.NotEqual(at, guest.gNpcObject.transform.position);
		// The text effect drifts along z, so a larger z after 12 frames shows it moved.
		Assert.True(textObj.transform.position.z > at.z);
		Assert.NotEqual(frame, (quest.m_nFrame, quest.m_fFrame));
		Assert.NotEmpty(clouds.arCos);
		cCloudIns cloud = (cCloudIns)clouds.arCos[clouds.arCos.length - 1];
		float cx = cloud.vgo.transform.position.x;
		Booted.Frames(12);
		Assert.True(cloud.vgo.transform.position.x > cx);
		// After 24 frames of 1/30 s, or 0.8 s, the 0.5 s text has expired. Its destroyed object
		// then tests false.
		Assert.False(textObj);
		// A one-finger drag pans the camera, two fingers moving apart zoom in and back together zoom out.
		Camera cam = Camera.main;
		Vector3 pos = cam.transform.position = new Vector3(0, 30, 35);
		float size = cam.orthographicSize;
		// A finger dragged 20 to the left moves the camera towards larger x.
		Touch(new Touch { position = new Vector2(480, 320), deltaPosition = new Vector2(-20, 0) });
		Assert.True(cam.transform.position.x > pos.x);
		Touch();
		// The fingers start 160 apart and then spread to 260, which must shrink orthographicSize.
		// Going back to 160 must grow it again.
		Touch(new Touch { position = new Vector2(400, 320) }, new Touch { position = new Vector2(560, 320) });
		Touch(new Touch { position = new Vector2(350, 320) }, new Touch { position = new Vector2(610, 320) });
		float zoomed = cam.orthographicSize;
		Assert.True(zoomed < size);
		Touch(new Touch { position = new Vector2(400, 320) }, new Touch { position = new Vector2(560, 320) });
		Assert.True(cam.orthographicSize > zoomed);
		Touch();
		// Clears what scAccTouchDelta gathered during the gestures, so later tests start without
		// it.
		scAccTouchDelta.Clear();
	}
}
