/*
 * Keeps shared static battle state: both sides' stats, the turn state, popup and timer flags, and
 * 30 moving line objects. Setters and getters copy the stats in and out, and CalWinChance turns
 * them into a win percentage. Init clears only the player's side, the flags and the history; the
 * opponent's stats, m_nResult, m_bTimer and the line objects keep their values. AddLine must have
 * been called at least 30 times before ResetLine or MoveLine, because both read m_aLineObj indices
 * 0 through 29.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public static class scBattleMgr
{
	public static bool						m_bPopup					= false;
	public static bool						m_bStart					= false;
	public static bool						m_bSelect					= false;
	public static BATTLE_STATE				m_nState					= BATTLE_STATE.NONE;
	public static int						m_nResult					;
	public static long						m_nMyID						;
	public static long						m_nMyIndex					;
	public static long						m_nYourID					;
	public static int						m_nMyRank					;
	public static int						m_nYourRank					;
	public static int						m_nMyHp						;
	public static int						m_nMyMaxHp					;
	public static int						m_nMyAtk					;
	public static int						m_nMyDef					;
	public static int						m_nMyLv						;
	public static int						m_nMyDamage					;
	public static int						m_nYourHp					;
	public static int						m_nYourMaxHp				;
	public static int						m_nYourAtk					;
	public static int						m_nYourDef					;
	public static int						m_nYourLv					;
	public static int						m_nYourDamage				;
	public static int						m_nWinChance				;
	public static UnityScript.Lang.Array	m_aBattleHistory			= new UnityScript.Lang.Array();
	public static UnityScript.Lang.Array	m_aLineObj					= new UnityScript.Lang.Array();
	public static bool						m_bTimer					= false;
	/// <summary>
	/// Both arrays are sized to the 30 lines that ResetLine and MoveLine loop over, one slot per
	/// line index.
	/// </summary>
	public static float[]					m_aVel						= new float[30];
	public static Vector3[]					m_aLinePos					= new Vector3[30];
	
	public static  void Init()
	{
		m_bPopup			= false;
		m_bStart			= false;
		m_bSelect			= false;
		m_nState			= BATTLE_STATE.NONE;
		m_aBattleHistory.Clear();
		m_nMyHp				= 0;
		m_nMyMaxHp			= 0;
		m_nMyAtk			= 0;
		m_nMyDef			= 0;
		m_nMyLv				= 0;
		m_nMyRank			= 0;
		m_nMyDamage			= 0;
		m_nWinChance		= 0;
	}

	/// <summary>
	/// Insertion order sets each object's index, which later fixes its z row and velocity slot.
	/// </summary>
	public static  void AddLine( GameObject obj , int nTex , Vector3 vPos )
	{
		(obj.gameObject.transform).localPosition = vPos;
		m_aLineObj.Add(obj);
	}

	public static  void ResetLine()
	{
		for( int i = 0; i < 30; i++ )
		{
			GameObject obj = (m_aLineObj[i] as GameObject);
			float fX = UnityEngine.Random.Range(38.8f, 50.8f);
			m_aLinePos[i].x = fX;
			// Each index gets its own row: i = 0 gives -494.6 and i = 29 gives -506.2, stepping
			// 0.4 per line.
			float fZ = System.Convert.ToSingle((-494.2f - 0.4f * System.Convert.ToSingle(i + 1)));
			m_aLinePos[i].z = fZ;
			(obj.transform).localPosition = m_aLinePos[i];
			// The int overload excludes its upper bound, so speeds are whole numbers from 10 to
			// 24.
			m_aVel[i] = UnityEngine.Random.Range(10, 25);
		}
	}

	public static  void MoveLine( float fTime )
	{
		for( int i = 0; i < 30; i++ )
		{
			GameObject gameObject = (m_aLineObj[i] as GameObject);
			{
				// The step is velocity times 0.3 per call, with no deltaTime scaling. At velocity
				// 10, a line starting at x = 50.8 goes below -26.8 after 26 calls (50.8 - 78 =
				// -27.2).
				float fPosX = (gameObject.transform).localPosition.x - m_aVel[i] * 0.3f;
				{
					Vector3 vPos = (gameObject.transform).localPosition;
					vPos.x = fPosX;
					(gameObject.transform).localPosition = vPos;
				}
			}
			// A line past the left edge respawns at a new random x on the right, keeps its z row
			// and gets a new speed.
			if( (gameObject.transform).localPosition.x < -26.8f )
			{
				m_aLinePos[i].x = UnityEngine.Random.Range(38.8f, 50.8f);
				m_aLinePos[i].z = System.Convert.ToSingle((-494.2f - 0.4f * System.Convert.ToSingle(i + 1)));
				(gameObject.transform).localPosition = m_aLinePos[i];
				m_aVel[i] = UnityEngine.Random.Range(10, 25);
			}
		}
	}

	public static  void SetPopup( bool bPopup )
	{
		m_bPopup = bPopup;
	}
	public static  bool IsPopup()
	{
		return m_bPopup;
	}

	public static  void Start()
	{
		m_bStart = true;
		// A battle always opens on the player's turn; Begin takes the same path.
		m_nState = BATTLE_STATE.MY_TURN;
	}

	public static  bool IsStart()
	{
		return m_bStart;
	}

	public static  int GetState()
	{
		return (int)m_nState;
	}

	public static  void SetState( BATTLE_STATE state )
	{
		m_nState = state;
	}

	public static  void SetMyID( long nID )
	{
		m_nMyID = nID;
	}
	public static  void SetMyIndex( long nID )
	{
		m_nMyIndex = nID;
	}
	public static  void SetMyRank( int nRank )
	{
		m_nMyRank = nRank;
	}
	public static  void SetMyHp( int nHp )
	{
		m_nMyHp = nHp;
	}
	public static  void SetMyMaxHp( int nHp )
	{
		m_nMyMaxHp = nHp;
	}
	public static  void SetMyAtk( int nAtk )
	{
		m_nMyAtk = nAtk;
	}
	public static  void SetMyDef( int nDef )
	{
		m_nMyDef = nDef;
	}
	public static  void SetMyLv( int nLv )
	{
		m_nMyLv = nLv;
	}

	public static  void SetYourID( long nID )
	{
		m_nYourID = nID;
	}
	public static  void SetYourRank( int nRank )
	{
		m_nYourRank = nRank;
	}
	public static  void SetYourHp( int nHp )
	{
		m_nYourHp = nHp;
	}
	public static  void SetYourMaxHp( int nHp )
	{
		m_nYourMaxHp = nHp;
	}
	public static  void SetYourAtk( int nAtk )
	{
		m_nYourAtk = nAtk;
	}
	public static  void SetYourDef( int nDef )
	{
		m_nYourDef = nDef;
	}
	public static  void SetYourLv( int nLv )
	{
		m_nYourLv = nLv;
	}

	public static  int GetMyHp()
	{
		return m_nMyHp;
	}
	public static  int GetMyRank()
	{
		return m_nMyRank;
	}
	public static  int GetMyMaxHp()
	{
		return m_nMyMaxHp;
	}
	public static  int GetMyAtk()
	{
		return m_nMyAtk;
	}
	public static  int GetMyDef()
	{
		return m_nMyDef;
	}
	public static  int GetMyLv()
	{
		return m_nMyLv;
	}

	public static  int GetYourHp()
	{
		return m_nYourHp;
	}
	public static  int GetYourMaxHp()
	{
		return m_nYourMaxHp;
	}
	public static  int GetYourAtk()
	{
		return m_nYourAtk;
	}
	public static  int GetYourDef()
	{
		return m_nYourDef;
	}
	public static  int GetYourRank()
	{
		return m_nYourRank;
	}	
	public static  int GetYourLv()
	{
		return m_nYourLv;
	}

	public static  int GetWinChance()
	{
		return m_nWinChance;
	}
	/// <summary>
	/// Both attacks are first clamped to at least 1 and written back to the fields, so the
	/// divisions never divide by zero. The hit counts use integer division and are clamped to at
	/// least 1.
	/// </summary>
	public static  void CalWinChance()
	{
		m_nMyAtk = Mathf.Max( 1 , m_nMyAtk );
		m_nYourAtk = Mathf.Max( 1 , m_nYourAtk );
		int nPreEnemyHitCount = (m_nYourHp / m_nMyAtk);
		int nPreMyHitCount = (m_nMyHp / m_nYourAtk);
		nPreEnemyHitCount = Mathf.Max( 1 , nPreEnemyHitCount );
		nPreMyHitCount = Mathf.Max( 1 , nPreMyHitCount );
		// For example, my hp 100 and your atk 20 give 5, and your hp 80 and my atk 20 give 4; 5 /
		// 4 * 50 = 62.5, which Convert.ToInt32 rounds to even as 62. Nothing caps the result:
		// counts of 10 and 1 give 500.
		m_nWinChance = System.Convert.ToInt32((nPreMyHitCount / (float)nPreEnemyHitCount * 50));
	}

	public static  void SetBattleResult( int nResult )
	{
		m_nResult = nResult;
	}

	public static  int GetBattleResult()
	{
		return m_nResult;
	}

	public static  void Begin()
	{
		Start();
	}

	public static  void SetTimer( bool bTimer )
	{
		m_bTimer = bTimer;
	}

	public static  bool IsTimer()
	{
		return m_bTimer;
	}
}
/// <summary>
/// Carries the nWho, bCri and fDamage values for one battle entry.
/// </summary>
[System.Serializable]
public class cBattleInfo
{
	public int		nWho;
	public bool		bCri;
	public float	fDamage;

	public cBattleInfo()
	{

	}
}
