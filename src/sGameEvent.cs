/*
 * Holds the game's shared event channels as static EventMulticaster fields, created when the class
 * is first used; every channel except onUpdate is given a string label. Code such as Stage.Login
 * subscribes with add and unsubscribes with remove, passing CallableHandler wrappers, and remove
 * finds the earlier entry through wrapper equality.
 */
using System;
using UnityEngine;

[Serializable]
public static class sGameEvent
{
	/// <summary>
	/// onUpdate is the one channel built without a label.
	/// </summary>
	public static EventMulticaster onUpdate = new EventMulticaster();

	/// <summary>
	/// Handlers receive a GameLoginState; Stage.Login acts on READY by entering InGame.
	/// </summary>
	public static EventMulticaster onLoginState = new EventMulticaster("onLoginState");

	/// <summary>
	/// These three channels pass their handlers a single object argument, which Stage.Login logs.
	/// </summary>
	public static EventMulticaster onServerConnectFail = new EventMulticaster("onServerConnectFail");
	public static EventMulticaster onServerDisconnect  = new EventMulticaster("onServerDisconnect");
	public static EventMulticaster onServerKick        = new EventMulticaster("onServerKick");

	public static EventMulticaster onViewDBUpdate = new EventMulticaster("onViewDBUpdate");

	public static EventMulticaster onParkLoad     = new EventMulticaster("onParkLoad");
	public static EventMulticaster onParkUpdate   = new EventMulticaster("onParkUpdate");

	public static EventMulticaster onItemUpdate   = new EventMulticaster("onItemUpdate");
	public static EventMulticaster onItemDelete   = new EventMulticaster("onItemDelete");

	public static EventMulticaster onFriendsUpdate = new EventMulticaster("onFriendsUpdate");

	public static EventMulticaster onGameLogicLevelUp        = new EventMulticaster("onGameLogicLevelUp");
	public static EventMulticaster onGameLogicReward         = new EventMulticaster("onGameLogicReward");
	public static EventMulticaster onGameLogicIncubateUpdate = new EventMulticaster("onGameLogicIncubateUpdate");

	public static EventMulticaster onGameLogicHybridUpdate   = new EventMulticaster("onGameLogicHybridUpdate");
	public static EventMulticaster onGameLogicZoneUpdate     = new EventMulticaster("onGameLogicZonedUpdate");
	public static EventMulticaster onGameLogicQuestUpdate    = new EventMulticaster("onGameLoginQuestUpdate");

	public static EventMulticaster onGameSocialReward        = new EventMulticaster("onGameSocialReward");
	public static EventMulticaster onBattle                  = new EventMulticaster("onBattle");

	public static EventMulticaster onGameLogicArrangeObj     = new EventMulticaster("onGameLogicArrangeObj");
	public static EventMulticaster onGameLogicDeArrangeObj   = new EventMulticaster("onGameLogicDeArrangeObj");

	public static EventMulticaster onQuestComplete           = new EventMulticaster("onQuestComplete");
	public static EventMulticaster onHibridReserveFinish     = new EventMulticaster("onHibridReserveFinish");
}
