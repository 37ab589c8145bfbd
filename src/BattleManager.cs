/*
 * Plays out a pre-simulated card battle inside the battle popup and then posts the outcome. When
 * the battle event fires, onBattleEnd rolls turn-by-turn damage into scBattleMgr.m_aBattleHistory,
 * reruns the roll until its winner matches the result it was given, and resets both HP values
 * before playback starts. Update then dispatches on scBattleMgr's state every frame. MyTurn and
 * YourTurn pop the next history entry and choose a plain or critical effect; the four effect
 * methods animate it through a shared nEffectState sequence and hand control to the other side.
 * When the history runs out, BattleResult and BattleReward show the outcome, tidy the popup and
 * build a wall post; all timing uses the shared fTime and fMoveTime fields, so only one effect may
 * run at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class BattleManager : MonoBehaviour
{
/// <summary>
/// Found on the HUDManager object in Start. Every popup child used below is looked up by name under
/// its PopupBattle transform.
/// </summary>
public PopupManager PopMgr;
public ButtonManagerScript com;

/// <summary>
/// Effect node started at the end of effect step 2. Step 3 waits for this node's play time plus 0.1
/// seconds before moving on.
/// </summary>
public EffectNode PlayEffect;
public GameObject Line1;
public GameObject Line2;

/// <summary>
/// Shared timer for the current effect step and for the result screen. Each step clears it when it
/// hands over, so the formulas below read time since that step began.
/// </summary>
public float fTime;
/// <summary>
/// Share of the hit card's max HP taken by the current hit, set in MyTurn or YourTurn. Step 4
/// drains the HP bar at this many bar units per second.
/// </summary>
public float fDecreaseHp;
/// <summary>
/// Time since the last shake in step 3. It is compared with fMoveCard so the shake steps at a fixed
/// rhythm.
/// </summary>
public float fMoveTime;
/// <summary>
/// Shake interval in seconds, set to 0.074 in Start and used by every step 3.
/// </summary>
public float fMoveCard;
/// <summary>
/// Resting local position of my card, captured in ShowBattleUI. My card's shakes are offset from
/// it, and it is put back here when an effect ends.
/// </summary>
public Vector3 fMyCardPos ;
/// <summary>
/// Resting local position of the opponent's card, used the same way as fMyCardPos.
/// </summary>
public Vector3 fYourCardPos ; 
public int nAtk = 0;
public bool bShowUI = false;
/// <summary>
/// One-shot guard for sounds and the damage label. It is false on entry to a step, set true after
/// the first use, and cleared again when leaving steps 3 and 4.
/// </summary>
public bool bResultSound = false;
/// <summary>
/// Shake direction: false moves the shaken card to positive x, true to negative x. It flips on
/// every shake.
/// </summary>
public bool bMove;
/// <summary>
/// Step shared by all four effect methods: 0 init, 1 pop forward, 2 pull back and fire the attack
/// effect, 3 shake the target, 4 drain HP and show damage, 5 settle and hand over. Each effect
/// leaves it at 0 so the next one starts from its init step.
/// </summary>
public int nEffectState;
public EffectSystem vEffectSystem;
public float fMove;
/// <summary>
/// Extra scale the attacker grows by in step 1, set to 0.14. Step 2 eases back from 1 plus this
/// value.
/// </summary>
public float fMoveRange;
public float fCardPos;
public Vector3 vScale = new Vector3( 1.0f, 1.0f, 1.0f );
public bool bDir;
public int nVel;
/// <summary>
/// HP bar value captured when a turn starts. Step 4 drains from this value, not from the live bar.
/// </summary>
public float fHpOffset;
/// <summary>
/// Critical banner timing. fCri counts seconds through steps 1 to 3, and the yellow strip moves 40
/// units per fCriBgTime seconds from fYellowPosX.
/// </summary>
public float fCriBgTime;
public float fCri;
public float fYellowPosX;

public virtual void Start()
{
    // Components are found by object name and component name strings, so these lookups depend on
    // the HUDManager and MainObject objects keeping those names.
    PopMgr = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
    com = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript");
    vEffectSystem = (EffectSystem)GameObject.Find("MainObject").GetComponent("EffectSystem");
    
    fTime = 0;
    fDecreaseHp = 0;
    fMoveTime = 0;
    // Shake step interval in seconds, used by every effect's step 3.
    fMoveCard = 0.074f;
    nAtk = 0;
    bShowUI = false;
    bResultSound = false;
    bMove = false;
    
    // Subscribes onBattleEnd to the battle event. That handler fills the history and starts
    // playback.
    sGameEvent.onBattle += onBattleEnd;
    
    // 배경 라인 생성
    int i;
    GameObject line = null;
    Vector3 pos;
    
    for( i = 0; i < 30; i++)
    {
        line = null;
        pos = new Vector3( 20.8f, 90.5f, -494.2f );
        pos.x = 38.8f;
        pos.z = -494.2f - 0.4f * (i+1);
        scBattleMgr.m_aLinePos[i] = pos;
        
        if( Random.Range( 0, 1) != 0 )
            line = (GameObject)Instantiate( Line1 );
        else
            line = (GameObject)Instantiate( Line2 );
        
        // Random.Range with int arguments excludes the upper bound, so each line speed is 10 to
        // 24.
        scBattleMgr.m_aVel[i] = Random.Range(10,25);
        // AddLine receives the instance under the same index as its stored position and speed.
        scBattleMgr.AddLine( line, i, pos );
    }
}

// 시뮬 결과가 배틀 결과(nWin)와 같아질 때까지 최대 6번 반복해서 시뮬한다.
public virtual void onBattleEnd( int nMyID, int nYourID, int nCnt, int nWin ){
	// The given result is stored first. BattleResult later shows nWin even if no simulated run
	// ends with that winner.
	scBattleMgr.SetBattleResult(nWin);
	
    // Settings are parsed with int.Parse, which throws on text that is not a whole number.
    // BattleLevelRate acts as a percent per rank step.
    int BattleLevelRate = int.Parse(scGameSettingInfo.GetS("BattleLevelRate"));
	// Hits each side needs at base attack: dMyHp is how many of my hits bring the opponent down,
	// and dYourHp how many of theirs bring me down. Both are read only to choose the critical bias
	// below.
	float dMyHp = scBattleMgr.GetYourMaxHp() / scBattleMgr.GetMyAtk();
	float dYourHp = scBattleMgr.GetMyMaxHp() / scBattleMgr.GetYourAtk();
	float diff = (float)BattleLevelRate*0.01f;
	int BattleCritical = int.Parse(scGameSettingInfo.GetS("BattleCritical"));
	
	// 등급에 따른 공격력 조정.
	float AtkLevel = ((scBattleMgr.GetMyRank()-scBattleMgr.GetYourRank())*diff);
	// Worked example: BattleLevelRate 10 gives diff 0.1. My rank 3 against rank 1 gives AtkLevel
	// 0.2, so my attack is scaled by 1.2 and theirs by 0.8.
	float dMyAtk = scBattleMgr.GetMyAtk()*(1+AtkLevel);
	float dMyMaxHp = scBattleMgr.GetMyMaxHp();
	// Flooring each attack at 1 means every simulated hit deals at least 1 damage, so every run
	// ends.
	dMyAtk = Mathf.Max(1f, dMyAtk);
	float dYourAtk = scBattleMgr.GetYourAtk()*(1-AtkLevel);
	float dYourMaxHp = scBattleMgr.GetYourMaxHp();
	dYourAtk = Mathf.Max(1f, dYourAtk);
	// 배틀 룰에 따른 크리티컬 보정
	var MyCritical = BattleCritical;
	var YourCritical = BattleCritical;	
	if (nWin>0) {
		if (dMyHp>dYourHp) {
			BattleLevelRate=4;
			MyCritical = MyCritical*2;
			YourCritical = YourCritical/4;
		}
	}
	else {
		if (dMyHp<dYourHp) {

			BattleLevelRate=-4;
			YourCritical = YourCritical*2;
			MyCritical = MyCritical/4;
		}
	}
	

	int Tmp;
	int nTry = 0;
	for ( Tmp = nWin+1; nWin != Tmp;)
	{
		// Each run starts from an empty history, so after the loop the history holds only the last
		// run.
		scBattleMgr.m_aBattleHistory.Clear();
		
	    while (true)
	    {   
	        int fMyDamge = (int)dMyAtk;
			int fYourDamge = (int)dYourAtk;
		    // Random.Range(0,100) gives 0 to 99, so a critical chance of 15 succeeds on 15 of 100
		    // values. A critical doubles the adjusted attack before it is truncated to an int.
		    int randValue = Random.Range(0,100);
		    
		    cBattleInfo myInfo = new cBattleInfo();
		    if( randValue < MyCritical )
		    {
		    	fMyDamge =  (int)(dMyAtk*2);
		        myInfo.bCri = true;
		    }
		    
		    myInfo.nWho = 0;
		    myInfo.fDamage = fMyDamge;
		    scBattleMgr.m_aBattleHistory.Add( myInfo );
		    
		    // HP is read and written through scBattleMgr during the run, so each run starts from
		    // whatever HP is stored there. The step after the run resets it to max.
		    dYourMaxHp = scBattleMgr.GetYourHp() - fMyDamge;
		    scBattleMgr.SetYourHp((int)dYourMaxHp);
		    if (dYourMaxHp<=0) 
		    {
		    	// The opponent fell, so the run stops before their reply and the history ends on
		    	// my entry.
		    	Tmp=1;
		        break;
		    }

		    cBattleInfo yourInfo = new cBattleInfo();
		    randValue = Random.Range(0,100);
		    
		    if( randValue < YourCritical )
		    {
		        fYourDamge =  (int)(dYourAtk*2);
		        yourInfo.bCri = true;
		    }

		    yourInfo.nWho = 1;
		    yourInfo.fDamage = fYourDamge;
		    scBattleMgr.m_aBattleHistory.Add( yourInfo );

		    dMyMaxHp = scBattleMgr.GetMyHp() - fYourDamge;
		    scBattleMgr.SetMyHp((int)dMyMaxHp);
		    if (dMyMaxHp<=0) 
		    {
		    	Tmp=0;
		        break;
		    }
		    
	    }   
	    nTry++;
		// Resets both HP values to max, so playback in MyTurn and YourTurn starts from full.
		scBattleMgr.SetMyHp(scBattleMgr.GetMyMaxHp());
		scBattleMgr.SetYourHp(scBattleMgr.GetYourMaxHp());
	    // nTry counts finished runs. Breaking once it passes 5 caps the work at six runs and keeps
	    // the last run even if its winner differs from nWin.
	    if (nTry > 5) 
	    	break;
	}	
    // Called only after the history and both HP values are in place.
    scBattleMgr.Start();
}

public virtual void Update()
{
     // Polled every frame. BEGIN, READY and END do nothing here, and this class never moves the
     // state out of BEGIN or READY.
     int state = scBattleMgr.GetState();
     switch( (BATTLE_STATE)state )
     {
     case BATTLE_STATE.BEGIN:
        break;
     case BATTLE_STATE.SHOW_UI:
        ShowBattleUI();
        break;
     case BATTLE_STATE.READY:
        break;
     case BATTLE_STATE.MY_TURN:
        MyTurn();
        break;
     case BATTLE_STATE.YOUR_TURN:
        YourTurn();
     	break;
     case BATTLE_STATE.MY_EFFECT:
        BattleMyEffect();
        break;
     case BATTLE_STATE.YOUR_EFFECT:
        BattleYourEffect();
        break;
	case BATTLE_STATE.MY_CRI_EFFECT:
        BattleMyCriEffect();
        break;
   	case BATTLE_STATE.YOUR_CRI_EFFECT:
        BattleYourCriEffect();
        break;
     case BATTLE_STATE.RESULT:
        BattleResult();
        break;
     case BATTLE_STATE.REWARD:
     	BattleReward();
     	break;
     case BATTLE_STATE.END:
     	break;
     }
}


public virtual void ShowBattleUI()
{
    // 가전시작 버튼 숨김
    Transform btn = PopMgr.PopupBattle.FindChild("SelectDinoBtn");
    btn.gameObject.SetActiveRecursively( false );

    // vs 이미지 숨김
    btn = PopMgr.PopupBattle.FindChild("Vs");
    btn.gameObject.SetActiveRecursively( false );
    
    // 배틀 시작 버튼 보여줌
    btn = PopMgr.PopupBattle.FindChild("StartBtn");
    btn.gameObject.SetActiveRecursively( true );

    // Card resting positions are captured here, before any shake, because every effect restores
    // the cards to them.
    btn = PopMgr.PopupBattle.FindChild("MyDinoBtn");
    fMyCardPos = btn.gameObject.transform.localPosition;
    Transform img = btn.FindChild("DinoImage");
    UIButton t_uiBtn = (UIButton)img.GetComponent( "UIButton" );
    // Turns off taps on my card image for the battle, when the image has a collider.
    if ( t_uiBtn.collider )
        t_uiBtn.collider.enabled = false;
    
    btn = PopMgr.PopupBattle.FindChild("YourDinoBtn");
    fYourCardPos = btn.gameObject.transform.localPosition;
    
    // Switching to BEGIN stops this method from running again on the next frame. nEffectState is
    // reset so the first effect starts at its init step.
    scBattleMgr.SetState( BATTLE_STATE.BEGIN );
    nEffectState = 0;
}


public virtual void MyTurn()
{          
    // 나의 턴
    // 한번 턴이 실행될때. 상대방 데미지를 체크해 주어야함.
    // 다음 이벤트 체크를 위해...
cBattleInfo firstMatch;
         
    // Precondition: the history is not empty, or reading entry 0 fails. The entry is removed only
    // at the end, after its damage and critical flag are read.
    firstMatch = (cBattleInfo)scBattleMgr.m_aBattleHistory[0];
    int fDmg = (int)firstMatch.fDamage;
    scBattleMgr.m_nMyDamage = (int)firstMatch.fDamage;
    // On the last entry the hit takes all remaining HP, so the bar always reaches 0 when playback
    // ends.
    if(scBattleMgr.m_aBattleHistory.length==1) {
    	fDmg = scBattleMgr.GetYourHp(); 
    }

    int yourHp = scBattleMgr.GetYourHp() - fDmg;
    float maxHp = (float)scBattleMgr.GetYourMaxHp()*1f;
    yourHp = Mathf.Max(0, yourHp);
    
    // Example: a 30 damage hit on 120 max HP gives 0.25, so after one second of step 4 the bar has
    // fallen by 0.25 from fHpOffset.
    fDecreaseHp = (float)fDmg/maxHp;
    
    scBattleMgr.SetYourHp(yourHp);
    
    Transform yourHpLabel = PopMgr.PopupBattle.FindChild("YourHp");
    UIProgressBar yourProgress = (UIProgressBar)yourHpLabel.GetComponent( "UIProgressBar" );
    
    // The drain in step 4 starts from the bar as currently shown, not from the HP value just
    // stored.
    fHpOffset = yourProgress.Value;
    
    // The entry's critical flag decides which effect plays. nEffectState was left at 0 by the
    // previous effect, so the chosen effect begins at its init step.
    if( firstMatch.bCri  )
        scBattleMgr.SetState( BATTLE_STATE.MY_CRI_EFFECT );
    else
        scBattleMgr.SetState( BATTLE_STATE.MY_EFFECT );
    
    scBattleMgr.m_aBattleHistory.Remove( firstMatch ); 
}

public virtual void YourTurn()
{
    // 상대 턴
    // 한번 턴이 실행될때. 상대방 데미지를 체크해 주어야함.
    // 다음 이벤트 체크를 위해...
cBattleInfo firstMatch;
    // Mirror of MyTurn for the opponent's strike. It has the same precondition that the history is
    // not empty.
    firstMatch = (cBattleInfo)scBattleMgr.m_aBattleHistory[0];
    int fDmg = (int)firstMatch.fDamage;
    scBattleMgr.m_nYourDamage = (int)firstMatch.fDamage;
    // The last entry takes all of my remaining HP, so my bar ends at 0.
    if(scBattleMgr.m_aBattleHistory.length==1) {
    	fDmg = scBattleMgr.GetMyHp(); 
    }
    int myHp = scBattleMgr.GetMyHp() - fDmg;
    float maxHp = (float)scBattleMgr.GetMyMaxHp()*1f;
    myHp = Mathf.Max(0, myHp);
    
    fDecreaseHp = (float)fDmg/maxHp;
    
    scBattleMgr.SetMyHp(myHp);
    Transform myHpLabel = PopMgr.PopupBattle.FindChild("MyHp");
    UIProgressBar myProgress = (UIProgressBar)myHpLabel.GetComponent( "UIProgressBar" );

    fHpOffset = myProgress.Value;
    if( firstMatch.bCri  )
    {
        scBattleMgr.SetState( BATTLE_STATE.YOUR_CRI_EFFECT );
    }
    else
    {
        scBattleMgr.SetState( BATTLE_STATE.YOUR_EFFECT );
    }
    scBattleMgr.m_aBattleHistory.Remove( firstMatch ); 
}

public virtual void BattleMyEffect() 
{
      // Both timers advance before the switch, so each step sees elapsed time including this
      // frame.
      fTime += Time.deltaTime;
      fMoveTime += Time.deltaTime;
      // 상대 턴일때는 상대 이펙트 보여줌
      Transform myCard = PopMgr.PopupBattle.FindChild("MyDinoBtn");
      Transform yourCard = PopMgr.PopupBattle.FindChild("YourDinoBtn");
      Transform yourHpLabel = PopMgr.PopupBattle.FindChild("YourHp");
      UIProgressBar yourProgress = (UIProgressBar)yourHpLabel.GetComponent( "UIProgressBar" );
      
      Transform yourDamage = PopMgr.PopupBattle.FindChild("YourDamage");
      SpriteText yourDamageText = (SpriteText)yourDamage.FindChild("text").GetComponent("SpriteText");
      
      switch( nEffectState )
      {
      case 0:
          // The init step lasts one frame and sets the timing: 0.45 s per movement and 0.14 extra
          // scale for the pop.
          fTime = 0;
          fMove = 0.45f;
          fMoveRange = 0.14f;
          fCardPos = 0;
          vScale = new Vector3( 1.0f, 1.0f, 1.0f );
          bDir = false;
          nEffectState = 1;
           break;
     case 1:
         // 앞으로 튀어나옴
         float f = (fMoveRange*(fTime/fMove))*(2+(fTime*3.0f));
         // Grows the attacker by up to 0.14 using f = 0.14 * (t / 0.45) * (2 + 3t). This reaches
         // the cap near t = 0.18 s, which ends the step through the second test below.
         vScale.x = Mathf.Min(fMoveRange, f );
         vScale.y = Mathf.Min(fMoveRange, f );
         vScale.z = Mathf.Min(fMoveRange, f );
         myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + vScale;
          
         if( fTime > fMove || fMoveRange - vScale.x <= 0.0001f ) 
         {
             nEffectState = 2;
             fTime = 0;
         }
         break;
      case 2:
         // 뒤로 밀림
         // 0.074 초 에 한번씩은 카드를 좌 우로 흔듬.(적의 공격당함)
         
         float fScale = (0.03f*(fTime/fMove))*(2+(fTime*10.0f));
         // Eases back by up to 0.03 from 1.14. The cap is reached near t = 0.13 s, before the exit
         // at fMove - 0.2 = 0.25 s, so the snap to 1.11 matches the eased value.
         vScale.x = Mathf.Min(0.03f, fScale );
         vScale.y = Mathf.Min(0.03f, fScale );
         vScale.z = Mathf.Min(0.03f, fScale );
         myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(fMoveRange,fMoveRange,fMoveRange) - vScale;
         if( fTime > fMove - 0.2f )
         {
             myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f);
             
             // 공격하기전에 부드러운 이펙트 뜸.
             EffectNode effectNode = cEffectManager.GetNode( EffectSystemScript.MY_ATK_EFFECT ); 
             effectNode.SetScale( new Vector3(12.0f,12.0f,12.0f ) );
             effectNode.SetPos( new Vector3(9.094833f, 100.0f,-499.7546f  ) );
             effectNode.Play();
             com.SoundPlay( EffectSoundScript.SOUND_EFFECT_2 );
             // The node is kept so step 3 can wait for its play time. The attack effect and its
             // sound fire once, on the frame this step ends.
             PlayEffect = effectNode;
             nEffectState = 3;
             fMoveTime = 0;
             fTime = 0;
         }
         break;
      case 3:
          // 좌 우로 흔들림
          if( fMoveTime > fMoveCard )
          {
              // Every fMoveCard seconds the opponent's card jumps to a random 0.1 to 0.25 units
              // left or right of its resting x, alternating sides. Its y and z keep their current
              // values.
              if( bMove )
              {
                  float randPosX2 = Random.Range(0.1f, 0.25f);
                  float xPos = fYourCardPos.x - randPosX2;
                  Vector3 moveOffset = yourCard.gameObject.transform.localPosition;
                  moveOffset.x = xPos;
                  yourCard.gameObject.transform.localPosition = moveOffset;
              }
              else
              {
                  float randPosX2 = Random.Range(0.1f, 0.25f);
                  float xPos = fYourCardPos.x + randPosX2;
                  Vector3 moveOffset = yourCard.gameObject.transform.localPosition;
                  moveOffset.x = xPos;
                  yourCard.gameObject.transform.localPosition = moveOffset;
              }
           
              bResultSound = true;
              fMoveTime = 0.0f;
              bMove = !bMove;
          }
          
          // The shake lasts the effect's play time plus 0.1 s. The card then returns to rest, and
          // the flags clear so the next shake starts toward positive x.
          if( fTime >= (PlayEffect.GetPlayTime()+0.1f) )
          {
              yourCard.gameObject.transform.localPosition = fYourCardPos;
              nEffectState = 4;
              bResultSound = false;
              bMove = false;
              fTime = 0;
          }
          break;
      case 4:
          // 상대 HP 흔들림.
          float fOffset2 = fDecreaseHp*fTime;
          // The bar falls linearly from fHpOffset at fDecreaseHp per second. After 1 s it has
          // dropped by the full share of this hit.
          yourProgress.Value =  fHpOffset - fOffset2;
          
          if( !bResultSound )// 한번만 경쾌하는 소리
          {
              // The damage label text, its visibility and the hit sound are set only on the first
              // frame of this step.
              yourDamageText.Text = scBattleMgr.m_nMyDamage.ToString();  
              yourDamage.gameObject.SetActiveRecursively( true );
              com.SoundPlay( EffectSoundScript.SOUND_EFFECT_10 );
              bResultSound = true;
          }
          if( fTime >= 1 )
          {
              yourDamage.gameObject.SetActiveRecursively( false );
              nEffectState = 5;
              bResultSound = false;
              fTime = 0;
          }
          break;
      case 5:
          // 앞으로 튀어나옴
          float fScale2 = (0.11f*(fTime/fMove))*(2+(fTime*3.0f));
          // Shrinks the attacker from 1.11 back toward 1 along the same curve as the pop, reaching
          // 1 near t = 0.18 s. The step itself ends after 0.45 s.
          vScale.x = Mathf.Min(0.11f, fScale2 );
          vScale.y = Mathf.Min(0.11f, fScale2 );
          vScale.z = Mathf.Min(0.11f, fScale2 );
          myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f) - vScale;
          
          if( fTime > fMove )
          {
              myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
              nEffectState = 0;
              fTime = 0;
              // An empty history means this was the last hit: both cards go back to rest, the
              // opponent's bar is forced to 0 and the result follows. Otherwise the opponent's
              // turn comes next.
              if (scBattleMgr.m_aBattleHistory.length < 1)
              {
                  myCard.gameObject.transform.localPosition = fMyCardPos;
                  yourCard.gameObject.transform.localPosition = fYourCardPos;
                  yourProgress.Value = 0;
                  scBattleMgr.SetState(BATTLE_STATE.RESULT);
              }
              else
                  scBattleMgr.SetState(BATTLE_STATE.YOUR_TURN);
              
              nEffectState = 0;
              fTime = 0;
          }
          break;
      }
}

public virtual void BattleYourEffect() 
{
      fTime += Time.deltaTime;
      fMoveTime += Time.deltaTime;
      // 내 턴일때는 내 이펙트 보여줌
      Transform yourCard = PopMgr.PopupBattle.FindChild("YourDinoBtn");
      Transform myCard = PopMgr.PopupBattle.FindChild("MyDinoBtn");
      
      Transform myHpLabel = PopMgr.PopupBattle.FindChild("MyHp");
      UIProgressBar myProgress = (UIProgressBar)myHpLabel.GetComponent( "UIProgressBar" );
      
      Transform myDamage = PopMgr.PopupBattle.FindChild("MyDamage");
      SpriteText myDamageText = (SpriteText)myDamage.FindChild("text").GetComponent("SpriteText");
      
      switch( nEffectState )
      {
      case 0:
          fTime = 0;
          fMove = 0.45f;
          fMoveRange = 0.14f;
          fCardPos = 0;
          vScale = new Vector3( 1.0f, 1.0f, 1.0f );
          bDir = false;
          nEffectState = 1;
           break;
     case 1:
         // 앞으로 튀어나옴
         float f = (fMoveRange*(fTime/fMove))*(4+(fTime*10.0f));
         vScale.x = Mathf.Min(fMoveRange, f );
         vScale.y = Mathf.Min(fMoveRange, f );
         vScale.z = Mathf.Min(fMoveRange, f );
         yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + vScale;

         if( fTime > fMove || fMoveRange - vScale.x <= 0.0001f ) 
         {
             nEffectState = 2;
             fTime = 0;
         }
         break;
      case 2:
         // 뒤로 밀림
         // 0.074 초 에 한번씩은 카드를 좌 우로 흔듬.(적의 공격당함)
       
         float fScale = (0.03f*(fTime/fMove))*(2+(fTime*10.0f));
         
         vScale.x = Mathf.Min(0.03f, fScale );
         vScale.y = Mathf.Min(0.03f, fScale );
         vScale.z = Mathf.Min(0.03f, fScale );
         yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(fMoveRange,fMoveRange,fMoveRange) - vScale;
         if( fTime > fMove - 0.2f )
         {
             yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f);
             
             // 공격하기전에 부드러운 이펙트 뜸.
             EffectNode effectNode = cEffectManager.GetNode( EffectSystemScript.YOUR_ATK_EFFECT ); 
             effectNode.SetScale( new Vector3(12.0f,12.0f,12.0f ) );
             // Placed at roughly the negative-x mirror of my attack effect's position.
             effectNode.SetPos( new Vector3(-9.26555f,100.0f,-499.9065f ) );
             effectNode.Play();
             com.SoundPlay( EffectSoundScript.SOUND_EFFECT_2 );
             PlayEffect = effectNode;
             nEffectState = 3;
             fMoveTime = 0;
             fTime = 0;
         }
         break;
      case 3:
          // 좌 우로 흔들림
          if( fMoveTime > fMoveCard )
          {
              // My card shakes by a fixed 0.25 units to each side, not by a random amount.
              if( bMove )
              {
                  float posX = fMyCardPos.x - 0.25f;
                  Vector3 moveOffset = myCard.gameObject.transform.localPosition;
                  moveOffset.x = posX;
                  myCard.gameObject.transform.localPosition = moveOffset;
              }
              else
              {
                  // 카드가 흔들리면서 HP 와 데미지 숫자도 흔들림.
                  float posX = fMyCardPos.x + 0.25f;
                  Vector3 moveOffset = myCard.gameObject.transform.localPosition;
                  moveOffset.x = posX;
                  myCard.gameObject.transform.localPosition = moveOffset;
              }
              fMoveTime = 0.0f;
              bMove = !bMove;
          }
          
          if( fTime >= (PlayEffect.GetPlayTime()+0.1f) )
          {
              myCard.gameObject.transform.localPosition = fMyCardPos;
              nEffectState = 4;
              bResultSound = false;
              bMove = false;
              fTime = 0;
          }
          break;
      case 4:
          // 내 HP 흔들림.
          float fOffset2 = fDecreaseHp*fTime;
          myProgress.Value =  fHpOffset - fOffset2;
          if( !bResultSound )// 한번만 경쾌하는 소리
          {
              myDamageText.Text = scBattleMgr.m_nYourDamage.ToString();  
              myDamage.gameObject.SetActiveRecursively( true );
              com.SoundPlay( EffectSoundScript.SOUND_EFFECT_10 );
              bResultSound = true;
          }
          // This step lasts 1.2 s, against 1 s in BattleMyEffect.
          if( fTime >= 1.2f )
          {
              myDamage.gameObject.SetActiveRecursively( false );
              nEffectState = 5;
              bResultSound = false;
              fTime = 0;
          }
          break;
      case 5:
          // 앞으로 튀어나옴
          float fScale2 = (0.11f*(fTime/fMove))*(2+(fTime*3.0f));
          vScale.x = Mathf.Min(0.11f, fScale2 );
          vScale.y = Mathf.Min(0.11f, fScale2 );
          vScale.z = Mathf.Min(0.11f, fScale2 );
          yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f) - vScale;
          
          if( fTime > fMove )
          {
              yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
              nEffectState = 0;
              fTime = 0;
              // Same hand-off as my side: an empty history leads to the result, otherwise to my
              // turn with my bar left as drained.
              if (scBattleMgr.m_aBattleHistory.length < 1)
              {
                  yourCard.gameObject.transform.localPosition = fYourCardPos;
                  myCard.gameObject.transform.localPosition = fMyCardPos;
                  myProgress.Value = 0;
                  scBattleMgr.SetState(BATTLE_STATE.RESULT);
              }
              else
                  scBattleMgr.SetState(BATTLE_STATE.MY_TURN);
              
              nEffectState = 0;
              fTime = 0;
          }
          break;
      }
}

public virtual void BattleMyCriEffect() 
{
      fTime += Time.deltaTime;
      fMoveTime += Time.deltaTime;
      
      Transform Bg = PopMgr.PopupBattle.FindChild("CriBg");
      Transform Red = PopMgr.PopupBattle.FindChild("CriRed");
      Transform Yellow = PopMgr.PopupBattle.FindChild("CriYellow");
      
      // 상대 턴일때는 상대 이펙트 보여줌
      Transform myCard = PopMgr.PopupBattle.FindChild("MyDinoBtn");
      Transform yourCard = PopMgr.PopupBattle.FindChild("YourDinoBtn");
      Transform yourHpLabel = PopMgr.PopupBattle.FindChild("YourHp");
      UIProgressBar yourProgress = (UIProgressBar)yourHpLabel.GetComponent( "UIProgressBar" );
      // Start position of the yellow banner strip, applied in the init step.
      Vector3 vYellow = new Vector3(-37.92951f, 7.700013f, -0.45f);
      
      Transform yourDamage = PopMgr.PopupBattle.FindChild("YourDamage");
      SpriteText yourDamageText = (SpriteText)yourDamage.FindChild("text").GetComponent("SpriteText");
      
      switch( nEffectState )
      {
      // Besides the card timing, the init step resets the critical banner: fCri to 0, the yellow
      // strip back to x -37.93, and 0.8 s as the banner's time base.
      case 0:
          fCri = 0.0f;
          fCriBgTime = 0.8f;
          fMove = 0.45f;
          fMoveRange = 0.14f;
          fCardPos = 0;
          fYellowPosX = -37.92951f;
          vScale = new Vector3( 1.0f, 1.0f, 1.0f );
          Yellow.gameObject.transform.localPosition = vYellow;
          bDir = false;
          nEffectState = 1;
           break;
     case 1:
          // 글자 블러활성화
          Bg.gameObject.SetActiveRecursively( true );
          // The banner parts and my card's CardEffect child are switched on every frame of this
          // step, not just the first.
          Red.gameObject.SetActiveRecursively( true);
          Yellow.gameObject.SetActiveRecursively( true);
          myCard.FindChild("CardEffect").gameObject.SetActiveRecursively(true);
          // 앞으로 튀어나옴
         float f = (fMoveRange*(fTime/fMove))*(2+(fTime*3.0f));
         vScale.x = Mathf.Min(fMoveRange, f );
         vScale.y = Mathf.Min(fMoveRange, f );
         vScale.z = Mathf.Min(fMoveRange, f );
         myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + vScale;
          
         if( fTime > fMove || fMoveRange - vScale.x <= 0.0001f ) 
         {
             nEffectState = 2;
             fTime = 0;
         }
         break;
      case 2:
         // 뒤로 밀림
         // 0.074 초 에 한번씩은 카드를 좌 우로 흔듬.(적의 공격당함)

         float fScale = (0.03f*(fTime/fMove))*(2+(fTime*10.0f));
         vScale.x = Mathf.Min(0.03f, fScale );
         vScale.y = Mathf.Min(0.03f, fScale );
         vScale.z = Mathf.Min(0.03f, fScale );
         myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(fMoveRange,fMoveRange,fMoveRange) - vScale;
         if( fTime > fMove - 0.2f )
         {
             myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f);
             // 공격하기전에 부드러운 이펙트 뜸.
             EffectNode effectNode = cEffectManager.GetNode( EffectSystemScript.CRI_ATK_EFFECT ); 
             effectNode.SetScale( new Vector3(12.0f,12.0f,12.0f ) );
             effectNode.SetPos( new Vector3(9.094833f, 100.0f,-499.7546f  ) );
             effectNode.Play();
             com.SoundPlay( EffectSoundScript.SOUND_EFFECT_3 );
             // Critical hits use CRI_ATK_EFFECT and SOUND_EFFECT_3 in place of the plain effect
             // and sound, placed at my attack position.
             PlayEffect = effectNode;
             nEffectState = 3;
             fMoveTime = 0;
             fTime = 0;
         }
         break;
      case 3:
          // 좌 우로 흔들림
          if( fMoveTime > fMoveCard )
          {
              // 카드가 흔들리면서 HP 와 데미지 숫자도 흔들림.
              // 카드 흔들림
              if( bMove )
              {
                  float randPosX2 = Random.Range(0.1f, 0.25f);
                  float xPos = fYourCardPos.x - randPosX2;
                  Vector3 moveOffset = yourCard.gameObject.transform.localPosition;
                  moveOffset.x = xPos;
                  yourCard.gameObject.transform.localPosition = moveOffset;
              }
              else
              {
                  float randPosX2 = Random.Range(0.1f, 0.25f);
                  float xPos = fYourCardPos.x + randPosX2;
                  Vector3 moveOffset = yourCard.gameObject.transform.localPosition;
                  moveOffset.x = xPos;
                  yourCard.gameObject.transform.localPosition = moveOffset;
              }
              
              fMoveTime = 0.0f;
              bMove = !bMove;
          }
          
          if( fTime >= (PlayEffect.GetPlayTime()+0.1f) )
          {
              yourCard.gameObject.transform.localPosition = fYourCardPos;
              nEffectState = 4;
              bResultSound = false;
              bMove = false;
              fTime = 0;
          }
          break;
      case 4:
          // 상대 HP 흔들림.
          float fOffset2 = fDecreaseHp*fTime;
          yourProgress.Value =  fHpOffset - fOffset2;
          
          if( !bResultSound )
          {
              yourDamageText.Text = scBattleMgr.m_nMyDamage.ToString();
              yourDamage.gameObject.SetActiveRecursively( true );
              com.SoundPlay( EffectSoundScript.SOUND_EFFECT_10 );
              bResultSound = true;
          }
          // The damage display lasts 1.2 s here.
          if( fTime >= 1.2f ) 
          {
              yourDamage.gameObject.SetActiveRecursively( false );
              nEffectState = 5;
              bResultSound = false;
              fTime = 0;
          }
          break;
      case 5:
          // 앞으로 튀어나옴
          float fScale2 = (0.11f*(fTime/fMove))*(2+(fTime*3.0f));
          vScale.x = Mathf.Min(0.11f, fScale2 );
          vScale.y = Mathf.Min(0.11f, fScale2 );
          vScale.z = Mathf.Min(0.11f, fScale2 );
          myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f) - vScale;
          
          if( fTime > fMove )
          {
              // Both cards' CardEffect children are switched off when the critical ends.
              myCard.FindChild("CardEffect").gameObject.SetActiveRecursively( false);
              yourCard.FindChild("CardEffect").gameObject.SetActiveRecursively( false);
              myCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
              nEffectState = 0;
              fTime = 0;
              // This hand-off tests the opponent's HP, not the history length. MyTurn gives the
              // final entry all remaining HP, and earlier entries repeat hits that did not finish
              // the run, so HP reaches 0 exactly when the history runs out.
              if (scBattleMgr.GetYourHp() <= 0)
              {
                  myCard.gameObject.transform.localPosition = fMyCardPos;
                  yourCard.gameObject.transform.localPosition = fYourCardPos;
                  yourProgress.Value = 0;
                  scBattleMgr.SetState(BATTLE_STATE.RESULT);
              }
              else scBattleMgr.SetState(BATTLE_STATE.YOUR_TURN);
              nEffectState = 0;
              fTime = 0;
          }
          break;
      }
      
      // After the switch, through steps 1 to 3, the yellow strip slides 40 units per 0.8 s (50
      // units per second) from -37.93; for example, at fCri 0.4 it sits at x -17.93. The
      // background lines move with the same elapsed time.
      if (nEffectState >= 1 && nEffectState<4)
      {
          fCri += Time.deltaTime;
          
          float fMove2 = ( 40 * (fCri / fCriBgTime));
          float pos = fYellowPosX + fMove2;
          Vector3 vYellow2 = Yellow.gameObject.transform.localPosition;
          vYellow2.x = pos;
          Yellow.gameObject.transform.localPosition = vYellow2;
          scBattleMgr.MoveLine( fCri );
      }
      else
      {
          // Step 4 hides the banner, resets the lines and returns fCri to 0. This repeats on each
          // frame of step 4.
          if (nEffectState == 4)
          {
              Bg.gameObject.SetActiveRecursively(false);
              Yellow.gameObject.SetActiveRecursively(false);
              Red.gameObject.SetActiveRecursively(false);
              scBattleMgr.ResetLine();
              fCri = 0;
          }           
      }
}

public virtual void BattleYourCriEffect() 
{
      fTime += Time.deltaTime;
      fMoveTime += Time.deltaTime;
      // 상대 턴일때는 상대 이펙트 보여줌
      
      Transform Bg = PopMgr.PopupBattle.FindChild("CriBg");
      Transform Red = PopMgr.PopupBattle.FindChild("CriRed");
      Transform Yellow = PopMgr.PopupBattle.FindChild("CriYellow");
      
      Transform yourCard = PopMgr.PopupBattle.FindChild("YourDinoBtn");
      Transform myCard = PopMgr.PopupBattle.FindChild("MyDinoBtn");
      
      Transform myHpLabel = PopMgr.PopupBattle.FindChild("MyHp");
      UIProgressBar myProgress = (UIProgressBar)myHpLabel.GetComponent( "UIProgressBar" );
      Vector3 vYellow = new Vector3(-37.92951f, 7.700013f, -0.45f);
      Transform myDamage = PopMgr.PopupBattle.FindChild("MyDamage");
      SpriteText myDamageText = (SpriteText)myDamage.FindChild("text").GetComponent("SpriteText");
      
      switch( nEffectState )
      {
      case 0:
          fCri = 0.0f;
          fCriBgTime = 0.8f;
          fMove = 0.45f;
          fMoveRange = 0.14f;
          fCardPos = 0;
          fYellowPosX = -37.92951f;
          vScale = new Vector3( 1.0f, 1.0f, 1.0f );
          Yellow.gameObject.transform.localPosition = vYellow;
          bDir = false;
          nEffectState = 1;
           break;
     case 1:
          // 글자 블러 활성화
          Bg.gameObject.SetActiveRecursively( true );
          Red.gameObject.SetActiveRecursively( true);
          Yellow.gameObject.SetActiveRecursively( true);
          yourCard.FindChild("CardEffect").gameObject.SetActiveRecursively(true);
          // 앞으로 튀어나옴
         float f = (fMoveRange*(fTime/fMove))*(4+(fTime*10.0f));
         
         // Uses the same faster 4 + 10t pop as BattleYourEffect.
         vScale.x = Mathf.Min(fMoveRange, f );
         vScale.y = Mathf.Min(fMoveRange, f );
         vScale.z = Mathf.Min(fMoveRange, f );
         yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + vScale;
          
         if( fTime > fMove || fMoveRange - vScale.x <= 0.0001f ) 
         {
             nEffectState = 2;
             fTime = 0;
         }
         break;
      case 2:
         // 뒤로 밀림
         // 0.074 초 에 한번씩은 카드를 좌 우로 흔듬.(적의 공격당함)

         float fScale = (0.03f*(fTime/fMove))*(2+(fTime*10.0f));
         vScale.x = Mathf.Min(0.03f, fScale );
         vScale.y = Mathf.Min(0.03f, fScale );
         vScale.z = Mathf.Min(0.03f, fScale );
         yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(fMoveRange,fMoveRange,fMoveRange) - vScale;
         if( fTime > fMove - 0.2f )
         {
             yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f);
             
             // 공격하기전에 부드러운 이펙트 뜸.
             EffectNode effectNode = cEffectManager.GetNode( EffectSystemScript.CRI_ATK_EFFECT ); 
             effectNode.SetScale( new Vector3(12.0f,12.0f,12.0f ) );
             effectNode.SetPos( new Vector3(-9.26555f,100.0f,-499.9065f ) );
             effectNode.Play();
             com.SoundPlay( EffectSoundScript.SOUND_EFFECT_3 );
             PlayEffect = effectNode;
             nEffectState = 3;
             fMoveTime = 0;
             fTime = 0;
         }
         break;
      case 3:
          // 좌 우로 흔들림
          if( fMoveTime > fMoveCard )
          {
              // 카드가 흔들리면서 HP 와 데미지 숫자도 흔들림.
              if( !bResultSound )// 한번만 경쾌하는 소리
              {
                  // Plays SOUND_EFFECT_7 once, on the first shake. bResultSound is false on entry
                  // because every effect clears it when leaving steps 3 and 4.
                  com.SoundPlay( EffectSoundScript.SOUND_EFFECT_7 );
                  bResultSound = true;
              }
          
              // 카드 흔들림
              if( bMove )
              {
                  float posX = fMyCardPos.x - 0.25f;
                  Vector3 moveOffset = myCard.gameObject.transform.localPosition;
                  moveOffset.x = posX;
                  myCard.gameObject.transform.localPosition = moveOffset;
              }
              else
              {
                  float posX = fMyCardPos.x + 0.25f;
                  Vector3 moveOffset = myCard.gameObject.transform.localPosition;
                  moveOffset.x = posX;
                  myCard.gameObject.transform.localPosition = moveOffset;
              }
              
              fMoveTime = 0.0f;
              bMove = !bMove;
          }
          
          if( fTime >= (PlayEffect.GetPlayTime()+0.1f) )
          {
              myCard.gameObject.transform.localPosition = fMyCardPos;
              nEffectState = 4;
              bResultSound = false;
              bMove = false;
              fTime = 0;
          }
          break;
      case 4:
          // 내 HP 흔들림.
          float fOffset2 = fDecreaseHp*fTime;
          myProgress.Value =  fHpOffset - fOffset2;
          
          if( !bResultSound )
          {
              myDamageText.Text = scBattleMgr.m_nYourDamage.ToString();
              myDamage.gameObject.SetActiveRecursively( true );
              com.SoundPlay( EffectSoundScript.SOUND_EFFECT_10 );
              bResultSound = true;
          }
          if( fTime >= 1.2f )
          {
              myDamage.gameObject.SetActiveRecursively( false );
              nEffectState = 5;
              bResultSound = false;
              fTime = 0;
          }
          break;
      case 5:
          // 앞으로 튀어나옴
          float fScale2 = (0.11f*(fTime/fMove))*(2+(fTime*3.0f));
          vScale.x = Mathf.Min(0.11f, fScale2 );
          vScale.y = Mathf.Min(0.11f, fScale2 );
          vScale.z = Mathf.Min(0.11f, fScale2 );
          yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f) + new Vector3(0.11f,0.11f,0.11f) - vScale;
          
          if( fTime > fMove )
          {
                myCard.FindChild("CardEffect").gameObject.SetActiveRecursively( false);
                yourCard.FindChild("CardEffect").gameObject.SetActiveRecursively( false);
              yourCard.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
              nEffectState = 0;
              fTime = 0;
              // Mirror hand-off: my HP at 0 leads to the result, otherwise to my turn.
              if (scBattleMgr.GetMyHp() <= 0)
              {
                  yourCard.gameObject.transform.localPosition = fYourCardPos;
                  myCard.gameObject.transform.localPosition = fMyCardPos;
                  myProgress.Value = 0;
                  scBattleMgr.SetState(BATTLE_STATE.RESULT);
              }
              else 
              	scBattleMgr.SetState(BATTLE_STATE.MY_TURN);
              	
              nEffectState = 0;
              fTime = 0;
          }
          break;
      }
      
       if (nEffectState >= 1 && nEffectState<4)
      {
      	fCri += Time.deltaTime;
      	
          float fMove2 = ( 40 * (fCri / fCriBgTime));
          float pos = fYellowPosX + fMove2;
          Vector3 vYellow2 = Yellow.gameObject.transform.localPosition;
          vYellow2.x = pos;
          Yellow.gameObject.transform.localPosition = vYellow2;
          scBattleMgr.MoveLine( fCri );
      }
      else
      {
      	if (nEffectState == 4)
      	{
      		
	      	Bg.gameObject.SetActiveRecursively(false);
	      	Yellow.gameObject.SetActiveRecursively(false);
	      	Red.gameObject.SetActiveRecursively(false);
	      	scBattleMgr.ResetLine();
	      	fCri = 0;
      	}      	
        
       }
      
}

public virtual void BattleResult()
{
     // fTime continues from the 0 set by the last effect, so nothing shows for the first second
     // after the last hit.
     fTime += Time.deltaTime;
     if( fTime < 1 )
         return;
     
     // bShowUI makes this setup run once. It is cleared again when leaving for REWARD.
     if( !bShowUI )
     {
        Vector3 vPos;
        vPos.x = -1.783323f;
        vPos.y = 8.505738f;
        vPos.z = -0.85f;
        
        Transform Bg = PopMgr.PopupBattle.FindChild("CriBg");
        Transform Win = PopMgr.PopupBattle.FindChild("Win");
        Transform Lose = PopMgr.PopupBattle.FindChild("Lose");
        Bg.gameObject.SetActiveRecursively( true );
        // The critical background is reused as the result backdrop at z -0.85. BattleReward moves
        // it back to z -0.3.
        Bg.gameObject.transform.localPosition = vPos;
        
        int nWin = scBattleMgr.GetBattleResult();
        
        // A result that is neither LOSE nor WIN leaves both labels as they are and plays no sound.
        if( nWin == (int)BATTLE_RESULT.LOSE )
        {
            Win.gameObject.SetActiveRecursively( false );
            Lose.gameObject.SetActiveRecursively( true );
            com.SoundPlay( EffectSoundScript.SOUND_EFFECT_12 );
        }
        else if( nWin == (int)BATTLE_RESULT.WIN )
        {
            Win.gameObject.SetActiveRecursively( true );
            Lose.gameObject.SetActiveRecursively( false );
            com.SoundPlay( EffectSoundScript.SOUND_EFFECT_11 );
        }
        
        scBattleMgr.SetTimer( true );
        bShowUI = true;
     }
     
     // Moves on after 5 s in total, so the result banner stays up for about 4 s.
     if( fTime > 5 )
     {
        scBattleMgr.SetState( BATTLE_STATE.REWARD );
        fTime = 0;
        bShowUI = false;
     }
}

public virtual void BattleReward()
{
    // 최근 메세지에 올린다.
    // 팝업을 먼저 닫는다.       
    MainObjectScript script;
   // 원상태로복귀해 준다.
   ButtonManagerScript button = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript");
   // Puts the normal background clip back on the sound source and plays the close sound.
   button.BgSound.clip = button.clipBgSound;
   button.SoundPlay( EffectSoundScript.SOUND_EFFECT_2 );
   // The popup is hidden, then CriBg and both card buttons are put back at fixed positions and
   // hidden, ready for the next battle.
   PopMgr.PopupBattle.gameObject.SetActiveRecursively( false );
   Transform Bg = PopMgr.PopupBattle.FindChild("CriBg");
   Bg.gameObject.transform.localPosition = new Vector3(-1.783323f, 8.505738f, -0.3f );
   Transform btn = PopMgr.PopupBattle.FindChild("MyDinoBtn");
   btn.gameObject.transform.localPosition = new Vector3( -10, 7.68f, -0.7f );
   btn.gameObject.SetActiveRecursively( false );
   btn = PopMgr.PopupBattle.FindChild("YourDinoBtn");
   btn.gameObject.transform.localPosition = new Vector3(8.5f, 7.68f, -0.7f );
   btn.gameObject.SetActiveRecursively( false );
   // 팝업 알람
   scAlarmPopupMgr.AddPopup( ALARM_TYPE.NOT_BATTLE, 0 , string.Empty );
   scBattleMgr.m_bPopup = false;
   // END is set before the post is built. Update does nothing in END, so this method runs once per
   // battle.
   scBattleMgr.SetState(BATTLE_STATE.END);
   
   script = (MainObjectScript)GameObject.Find("MainObject").GetComponent("MainObjectScript");
   script.fnNeighborEffect( PopMgr.UseArrangeTemp ); 

// Message data: pArrangeInfo and the texture come from the table index of PopMgr.UseArrangeTemp,
// and pYourInfo from scBattleMgr.m_nMyIndex.
cArrangeObjectInfo pArrangeInfo = (cArrangeObjectInfo)scDataTable.GetArrangeObjectInfo(PopMgr.UseArrangeTemp.iArrangeObjTableIndex);
string texUrl = (string)scDataTable.GetObjTextureURL(PopMgr.UseArrangeTemp.iArrangeObjTableIndex, 0);
cArrangeObjectInfo pYourInfo = (cArrangeObjectInfo)scDataTable.GetArrangeObjectInfo((int)scBattleMgr.m_nMyIndex);
string strMsg = string.Empty;
string strOpponent = string.Empty;
		
		long nIdx = sGameDB.ndb.park.iFacebookId;
		
		// A Facebook id of 0 or -1 means no opponent name. Otherwise the name comes from the
		// friends table keyed by that id, and stays empty when that entry is null.
		if( nIdx == 0 || nIdx == -1 )
			strOpponent = string.Empty;
		else
		{
			// 페이스북 ID가 상대방 ID임.
sGameDB.FBInfo pTargetInfo = (sGameDB.FBInfo)sGameDB.mydb.facebook.friends[nIdx];
		
			if( pTargetInfo != null )
				strOpponent = pTargetInfo.sName;
			else
				strOpponent = string.Empty;
		}

HUDScript hud = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");

int nSpaceIndex;
// The player's name is the text after the first colon in HUDScript.strMyinfo. With no colon,
// IndexOf returns -1 and the whole string is used.
nSpaceIndex = HUDScript.strMyinfo.IndexOf( ":");

string strMyName = HUDScript.strMyinfo.Substring( nSpaceIndex+1 );

    // Korean uses a fixed sentence. English and every other language share the same template,
    // built from the conform21 and conform22 texts.
    if( scDataTable.sLang == "kor" )
        strMsg = strMyName+"님의 "+pArrangeInfo.sLocalName+"와 "+strOpponent+"님의 "+pYourInfo.sLocalName+"가 전투를 하였습니다";
    else if( scDataTable.sLang == "eng" ) // 배틀 끝.  "Name"의 DINO와 "Name"의 DINO 가 싸움 개시
        strMsg = ""+strMyName+"'"+scMultiLanguage.GetV("conform21")+" "+pArrangeInfo.sLocalName+" "+scMultiLanguage.GetV("conform22")+" "+ strOpponent+"'"+scMultiLanguage.GetV("conform21")+" "+pYourInfo.sLocalName+". Guess whose DINO won at the battle!";
    else
        strMsg = ""+strMyName+"'"+scMultiLanguage.GetV("conform21")+" "+pArrangeInfo.sLocalName+" "+scMultiLanguage.GetV("conform22")+" "+ strOpponent+"'"+scMultiLanguage.GetV("conform21")+" "+pYourInfo.sLocalName+". Guess whose DINO won at the battle!";
            
    string strDesc = SetTextDescBattle((int)scBattleMgr.m_nMyIndex );
    
    // Posts the message, texture, card name and description to the wall for button.strfriendId.
    hud.onSetWallPhotolike(1, button.strfriendId, texUrl, strMsg, pYourInfo.sLocalName, strDesc );
    
    // 전투가 끝난 후에는 스텝 33번 여야 한다.
    if( scTutorial.IsStart() && scTutorial.GetStep() == 33 )
    {
        // Any tutorial step other than 33 is left as it is.
        scTutorial.NextStep();
    }
}

/// <summary>
/// Builds the card description for the wall post from the table entry at iMyIndex, joining name,
/// weight, length, grade, attack and stamina with " / ", plus a leading and trailing separator. A
/// missing entry returns the fixed text "Hello Dino".
/// </summary>
public virtual string SetTextDescBattle( int iMyIndex )
  {
  cArrangeObjectInfo pYoursData = (cArrangeObjectInfo)scDataTable.GetArrangeObjectInfo(iMyIndex);
        
        // 문구는 동물명 체중 신장 레벨(attack, stamina) 등급
        string strBattleResult = "Hello Dino";
        if ( pYoursData != null )
        {
      string strZoological = scMultiLanguage.GetV("ZoologicalName")+": "+pYoursData.strZoologicalName;
      string strSize = string.Empty; 
      
      // Weights of 1000 or more are shown as whole thousands with the weight1 unit, truncated, so
      // 2500 shows 2. Smaller weights are shown in kg.
      if( pYoursData.iWeight >= 1000 )
      {
        int weightUnit = (int)(pYoursData.iWeight / 1000);
        strSize = scMultiLanguage.GetV("weight")+": "+weightUnit+scMultiLanguage.GetV("weight1");
      }
      else
        strSize = scMultiLanguage.GetV("weight")+": "+pYoursData.iWeight+"kg";
      
      string strLength = scMultiLanguage.GetV("length")+": "+pYoursData.fLength+"m";
      
      string strGrade = string.Empty;
      // m_nMyRank is 1-based: ranks 1 to 4 map to N, R, U and L, and any other rank leaves the
      // grade empty.
      int RankCode = scBattleMgr.m_nMyRank - 1;
      if ( RankCode == 0)
        strGrade = "N";
      else if ( RankCode == 1)
        strGrade = "R";
      else if ( RankCode == 2)
        strGrade = "U";
      else if ( RankCode == 3)
        strGrade = "L";
         
      string strRankAttack = string.Empty;
      string strActionPoint = string.Empty;
      // The same 0-based rank indexes the attack and stamina arrays. m_nMyRank must be at least 1
      // and within those arrays' length, or the lookup throws.
      int Rank = scBattleMgr.m_nMyRank - 1;
      strRankAttack = scMultiLanguage.GetV("attack")+": "+pYoursData.aigradeAttack[ Rank ];
      strActionPoint = scMultiLanguage.GetV("stamina")+": "+pYoursData.aiAgradeVal[ Rank ];
      string strYourGrade = scMultiLanguage.GetV("grade1")+": "+strGrade;
      strBattleResult = " / "+strZoological+" / "+ 
                strSize+" / "+
                strLength+" / "+
                strYourGrade+" / "+
                strRankAttack+" / "+
                strActionPoint+" / ";
        }
            
    return strBattleResult;
}
}
