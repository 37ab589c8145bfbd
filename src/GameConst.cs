// Ids and states the scripts pass around as ints.

/// <summary>
/// Battle sounds, as ButtonManagerScript.SoundPlay ids: 2 resumes the music, 4 claw, 5 hit,
/// 9 hp down, 7 win, 8 defeat.
/// </summary>
public static class EffectSoundScript
{
	public const int SOUND_EFFECT_2 = 2;
	public const int SOUND_EFFECT_3 = 4;
	public const int SOUND_EFFECT_7 = 5;
	public const int SOUND_EFFECT_10 = 9;
	public const int SOUND_EFFECT_11 = 7;
	public const int SOUND_EFFECT_12 = 8;
}

/// <summary>
/// Attack effect keys of cEffectManager (EffectManager.Awake adds 1 to 4).
/// </summary>
public static class EffectSystemScript
{
	public const int MY_ATK_EFFECT = 1;
	public const int YOUR_ATK_EFFECT = 2;
	public const int CRI_ATK_EFFECT = 4;
}

public static class MusicId
{
	public const int Confirm = 1;
}

/// <summary>
/// PopupManager.SetImage types: 1 incubator, 2 hybrid.
/// </summary>
public static class MenuId
{
	public const int MENU_AR_BAT = 2;
}

/// <summary>
/// scAlarmPopupMgr types, the same numbers as POPUP_TYPE.
/// </summary>
public static class ALARM_TYPE
{
	public const int NOT_BATTLE = (int)POPUP_TYPE.POPUP_TYPE_BATTLE_END;
}

/// <summary>
/// Share popup kinds (PopupManager.SetPopupShareType, SetFacebookShare).
/// </summary>
public enum POPUP_TYPE
{
	POPUP_TYPE_LEVELUP = 1,
	POPUP_TYPE_RANK_UP,
	POPUP_TYPE_LV_SKILL,
	POPUP_TYPE_STAR_GET,
	POPUP_TYPE_QUEST_END,
	POPUP_TYPE_BATTLE_END,
}

/// <summary>
/// Tutorial steps that wait on the confirm popup; its No steps back.
/// </summary>
public enum TutorialState
{
	TUTORIAL_DINO_GET = (int)TUTORIAL_STEP.BUY_DINO_WINDOW_BUY,
	TUTORIAL_STAT_SHOW = (int)TUTORIAL_STEP.HYBRID_FAST_POPUP,
	TUTORIAL_INCUBATOR_GET = (int)TUTORIAL_STEP.TRAINING_SLOT_EXTEND,
	TUTORIAL_REFRESH_NEST = (int)TUTORIAL_STEP.TRAINING_FAST_POPUP,
}

public enum IncubatorStatus { STATUS_STOP = 0, STATUS_START }

public enum BATTLE_RESULT { LOSE = 0, WIN }

/// <summary>
/// HUD modes, the MainObjectScript.ChangeBaseMoveSel modes.
/// </summary>
public enum HUDMode { MODE_NORMAL = 0, MODE_MOVE, MODE_SALES, MODE_NEIGHBOR }

public enum FlurryAction { CashPurchase }
