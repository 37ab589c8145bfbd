/*
 * Declares the enumerations shared across the game: tutorial steps, quest kinds, popup and button
 * modes, placement and map-node kinds, currency, login and battle states, packet value tags, and
 * the UFO, incubator and hybrid states. No logic lives here, so values rely on C#'s implicit
 * numbering from zero; inserting or reordering a member shifts every later value and any stored or
 * transmitted integer.
 */
using UnityEngine;

//모바일 FTUE
public enum TUTORIAL_STEP
{
	//구입 튜토리얼
	BUY_DINO_TALK_0,
	BUY_DINO_TALK_1,
	BUY_DINO_MAIN_0,
	BUY_DINO_MENU_DINO,
	BUY_DINO_LIST_DINO,
	BUY_DINO_WINDOW_BUY,
	
	BUY_SEC_DINO_TALK_0,
	BUY_SEC_DINO_TALK_1,
	BUY_SEC_DINO_MAIN_0,
	BUY_SEC_DINO_MENU_DINO,
	BUY_SEC_DINO_LIST_DINO,
	BUY_SEC_DINO_WINDOW_BUY,
	
	//교배 튜토리얼
	HYBRID_TALK_0,
	HYBRID_MAIN_0,
	HYBRID_MENU_HYBRID,
	HYBRID_SLOT_LEFT,
	HYBRID_LIST_MYDINO_0,
	HYBRID_SLOT_RIGHT,
	HYBRID_LIST_MYDINO_1,
	HYBRID_START_HYBRID,
	HYBRID_FAST_HYBRID,
	HYBRID_FAST_POPUP,
	HYBRID_COMPLETE,

	//이웃 튜토리얼
	NEIGHBOR_TALK_0,
	NEIGHBOR_TALK_1,
	NEIGHBOR_MAIN_0,
	NEIGHBOR_MENU_NEW_FRIEND,
	NEIGHBOR_LIST_FRIEND,
	NEIGHBOR_TALK_2,
	NEIGHBOR_MAP_DINO,
	NEIGHBOR_POPUP,
	NEIGHBOR_BATTLE_SELECT_DINO,
	NEIGHBOR_LIST_MYDINO,
	NEIGHBOR_START_BATTLE,
	NEIGHBOR_REWARD_BATTLE,
	NEIGHBOR_TALK_3,
	NEIGHBOR_RETURN_MYDINO,
	
	//훈련소 튜토리얼
	TRAINING_TALK_0,
	TRAINING_TALK_1,
	TRAINING_MAIN_0,
	TRAINING_MENU_TRAINING,
	TRAINING_SLOT_0,
	TRAINING_SLOT_EXTEND,
	TRAINING_SLOT_1,
	TRAINING_LIST_MYDINO,
	TRAINING_COMPLETE,
	TRAINING_FAST_TRAINING,
	TRAINING_FAST_POPUP,
	TRAINING_COMPLETE_BATCH,

	//시작퀘스트 튜토리얼
		
	QUEST_TALK_0,
	QUEST_TALK_1,
	QUEST_TALK_2,
	QUEST_TALK_3,
	QUEST_MAIN_QUEST_0,
	QUEST_LIST_QUEST_0,
	
	
	//튜토리얼 전체 갯수 체크
	MAX_STEP
	
};

//공룡 종류
public enum DINOSP
{
	A = 0	,
	B				,
	C				,
	D				,
	E
};




public enum QUEST_TYPE
{
	NONE = 0,			// 없음 
	
	BUY_DINO_TYPE1	,	// A타입의 공룡 n개 구입하기
	BUY_DINO_TYPE2	,	// A타입의 공룡 n개 구입하기
	
	UPGRADE_DINO_TYPE1	,	// A타입의 공룡 레벨 n레벨까지 키우기
	UPGRADE_DINO_TYPE2	,	// A타입의 공룡 레벨 n레벨까지 키우기

	BREED_DINO_TYPE1	,
	BREED_DINO_TYPE2	,

	BUY_DECO_TYPE1	,
	BUY_DECO_TYPE2	,

	BUY_BUILDING_TYPE1	,
	BUY_BUILDING_TYPE2	,

	BUY_STAFF_TYPE1	,
	BUY_STAFF_TYPE2	,

	MAKE_DINO_COLLECTION	,

	BATTLE_TYPE1	,
	BATTLE_TYPE2	,

	EXTEND_MAP	,
	ADD_FRIEND	,
	INVITE_SMS	,
	INVITE_EMAIL	,
	LIKE_YOU	,
	FACEBOOK_SHARE_TYPE1	,
	DAILY_LOGIN_CHECK	,
	GET_MONEY	,
	FACEBOOK_SHARE_TYPE2	,
	GET_RANK	,
	GET_TYPE_DINO	,
	BUY_FACIL_TYPE1	,

	/// <summary>
	/// MAX_TYPE likewise equals the count of members above it, NONE included.
	/// </summary>
	MAX_TYPE
}




public enum FLYMODE    // UFO 이동 스텝을 위한 플래그 변수
{
    NONE,
	START,
	TAKEOFF,
	FINDTARGET,
	FLY,
	LAND
  
};

public enum PopupState
{
    NULL =0,
    Etc,
    Store,
    Social,
    Scroll,
	Incubator,
	ZoneOpen,
	Coupon,
	Hybrid,
	HybridScroll
}

public enum BTNDETAIL
{
    /// <summary>
    /// Only the first two values are explicit; Staff continues from 1, so it is 2.
    /// </summary>
    Dinosaru = 0,
    Nursery = 1,
    Staff,
    Food,
    Facilities,
    Decoration,
    Wall,
    Rivers,
    SideWalk,
    Coin,
    colum,
    Neighbor,
    ZoneOpen,
    Incubator,
	Hybrid,
    HybridDetail
}



//---------------------------- Sound ------------------------------------

public enum eWWW_LOAD_STATE{None = 0, Ing = 1 , Done_S = 2, Done_F = 3}

public enum soundState{Play =0,Stop=1}

//---------------------------- DrageGround ------------------------------------
public enum eArrangeType{Dino, Food,Faci,Deco, Road, River, Wall}

public enum eInputType{ipNone = 0,ipTouch, ipMouse}


public enum btnState{Batch = 0,Move, Sell, Sound,debug}

/// <summary>
/// None and ZoneLock come first here, so Dino is 2 in this enum but 0 in eArrangeType; casting
/// between the two does not match members by name.
/// </summary>
public enum eNodeType{None = 0,ZoneLock, Dino, Food, Faci, Deco, Road, River, Wall}

//---------------------------- 게임 재화 ------------------------------------
//돈 타입
public enum eWealthType{ Coin = 0, Snow, Money = Coin, WEALTH_TYPE_NONE = -1 }


//---------------------------- 통 신 ------------------------------------

//SPX 통신 앱 상태 (=> 서버 연결)
public enum GameLoginState{DISCONNECT =0, LOGIN =1, READY =2, KICK =3}

//---------------------------- BATTLE ------------------------------------
public enum ConformState { NULL = 0, YES, NO, NO_STATE = NULL, }
public enum BATTLE_STATE
{ 
  NONE = 0,
  SET_UI  = 1,
  BEGIN,
  MY_TURN,
  YOUR_TURN,
  MY_EFFECT,
  YOUR_EFFECT,
  MY_CRI_EFFECT,
  YOUR_CRI_EFFECT,
  RESULT,
  REWARD, 
  END,
  READY,
  /// <summary>
  /// SHOW_UI shares SET_UI's value 1; BEGIN through READY run 2 to 12.
  /// </summary>
  SHOW_UI = SET_UI,
}
//---------------------------- SPX Pacekt 버퍼  ------------------------------------
// 파싱할 에이터 종류
public enum NetType
{
	NIL = 0,		// 아이템 없음.
	BOL,			// Boolean
	INT,			// Number
	STR,			// String
	ARR,			// Array
	MAP,			// Dictionary
	OBJ,			// Object
	KEY,			// List key
	/// <summary>
	/// BIN takes the value 8, after KEY at 7.
	/// </summary>
	BIN,
}


public enum DINORANKING
{
    N = 0,
    R,
    U,
    L
}

#region UFO
public enum UFO_STATE
{
	NONE = 0,
	
	APPEAR,
	WARNING,
	FINDTARGET,
	MOVE,
	DAMAGE,
	DESTROY
}
#endregion

#region 도감
public enum SHARESTATE
{
	NULL = 0,
	
	LEVELUP,
	RANKUP,
	HYBRID,
	SOCIAL,
	QUESTCOMPLETE,
	BATTLEREWARD
}
#endregion

#region 부화기
public enum INCUBATORSTATE
{
    LOCK = 0,
	OPEN,
	UPDATE,
	FINISH,
	ALREADY
}
#endregion

#region 교배
/// <summary>
/// These members mirror INCBATORSTATE's order and values (LOCK 0 to ALREADY 4), though the types
/// still need an explicit cast between them.
/// </summary>
public enum HYBRIDSTATE
{
    LOCK = 0,
	OPEN,
	UPDATE,
	FINISH,
	ALREADY
}
#endregion
