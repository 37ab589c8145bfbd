/*
 * Runs an in-game tutorial as a walk through the rows of TutorialTable.csv, where each row shows a
 * talk popup, a down arrow or a left arrow. LoadTable fills the static scTutorial table and the
 * arrow frames. TutorialScript hooks scTutorial.Start to park loading and calls scTutorial.Update
 * every frame to animate the current arrow. StartTutorial picks a resume row from the saved
 * section bit mask. NextStep, called directly or through CheckArrow and SetStep, records finished
 * sections and shows the next row. All progress lives in scTutorial's static fields, so m_HUDMgr
 * and m_PopMgr have to be assigned before any row is shown.
 */
using System;
using Boo.Lang.Runtime;
using caltetix.Utility;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TutorialMap : MonoBehaviour
{
    public TutorialMap()
    {
    }

    public virtual void Main()
    {
    }
}

/// <summary>
/// One tutorial row as read from the CSV; scTutorial keeps an array of these, indexed by step
/// number.
/// </summary>
[Serializable]
public class CTutorialData
{
    public int nIndex;

    /// <summary>
    /// Row kind read by NextStep, PrevStep and CheckArrow: 1 shows the talk popup, 2 a down arrow
    /// and 3 a left arrow; any other value shows nothing.
    /// </summary>
    public int nType;

    /// <summary>
    /// For down arrows, 2 means the arrow is drawn by swapping frames on m_ScrollMat and toggling
    /// the 3D arrow objects; any other value places the HUD down arrow at vPos.
    /// </summary>
    public int nLocation;

    /// <summary>
    /// ShowPopup passes this through scMultiLanguage.GetV to get the text shown in the talk popup.
    /// </summary>
    public string szNote;

    /// <summary>
    /// The three float columns come from the CSV; LoadTable copies them into vPos, which is what
    /// the arrow code reads.
    /// </summary>
    public float fPosX;

    public float fPosY;

    public float fPosZ;

    public Vector3 vPos;

    /// <summary>
    /// Reset by Init; LoadTable does not copy it from the CSV row.
    /// </summary>
    public bool bComplete;

    public CTutorialData()
    {
    }

    /// <summary>
    /// Resets all nine fields to zero or empty; LoadTable calls it on each fresh row before copying
    /// the CSV values in.
    /// </summary>
    public virtual void Init()
    {
        this.nIndex = 0;
        this.nType = 0;
        this.nLocation = 0;
        this.szNote = string.Empty;
        this.fPosX = 0f;
        this.fPosY = 0f;
        this.fPosZ = 0f;
        this.vPos = new Vector3(0f, 0f, 0f);
        this.bComplete = false;
    }

    public virtual int GetIndex()
    {
        return this.nIndex;
    }

    public virtual int GetDataType()
    {
        return this.nType;
    }

    public virtual int GetLocation()
    {
        return this.nLocation;
    }

    public virtual string GetNote()
    {
        return this.szNote;
    }

    public virtual Vector3 GetPos()
    {
        return this.vPos;
    }
}

/// <summary>
/// Every field is static, so there is one tutorial state per process; Init returns it to the
/// not-started state.
/// </summary>
[Serializable]
public static class scTutorial
{
    /// <summary>
    /// True while a run is in progress; StartTutorial sets it, and NextStep clears it when the rows
    /// run out or every section flag is set.
    /// </summary>
    public static bool m_bStart;

    /// <summary>
    /// When true, Update advances the arrow animation; both Hide methods clear it.
    /// </summary>
    public static bool m_bArrow;

    public static bool m_bVisibleArrow;

    /// <summary>
    /// Selects which arrow Update animates: 1 for the down arrow, 2 for the left arrow.
    /// </summary>
    public static int m_nArrow;

    public static int m_nArrowVisible;

    /// <summary>
    /// Index of the current row in m_apTutorialData; -1 means no row has been shown yet, so the
    /// next NextStep shows row 0.
    /// </summary>
    public static int m_nStep;

    /// <summary>
    /// Row count of the loaded table; zero until LoadTable runs.
    /// </summary>
    public static int m_nMaxStep;

    /// <summary>
    /// Arrow animation frame, cycling from 0 to 3, used as the index into the four-entry texture
    /// arrays.
    /// </summary>
    public static int m_nFrame;

    /// <summary>
    /// Seconds since the last frame change; Update adds Time.deltaTime on every call, even when no
    /// arrow is shown.
    /// </summary>
    public static float m_fFrame;

    public static bool m_bFrameType;

    public static bool m_bBuy;

    public static CTutorialData[] m_apTutorialData;

    public static Texture2D[] m_apArrowDownTex;

    public static Texture2D[] m_apArrowLeftTex;

    public static PopupManager m_PopMgr;

    public static HUDScript m_HUDMgr;

    /// <summary>
    /// Material whose texture Update swaps for location-2 down arrows; NextStep takes it from
    /// m_vDinoArrow on entering row 29.
    /// </summary>
    public static Material m_ScrollMat;

    /// <summary>
    /// Scene arrow objects assigned outside this class; they are tested with Unity's implicit bool,
    /// which is false when unassigned or destroyed.
    /// </summary>
    public static GameObject m_vArrow;

    public static GameObject m_vDinoArrow;

    /// <summary>
    /// While true, StartTutorial hides every tutorial element unless the current step lies between
    /// 23 and 37.
    /// </summary>
    public static bool m_bNewFriend;

    /// <summary>
    /// Each section flag is a separate bit in the mask from sGameDB.GetTutorialStep; NextStep ORs a
    /// flag in when the last row of its section is left, and GetComplete tests it.
    /// </summary>
    public static int BUY_DINO = 1;

    public static int BUY_SEC_DINO = 16;

    public static int HYBRID = 256;

    public static int NEIGHBOR = 4096;

    public static int TRAINING = 65536;

    public static int QUEST = 1048576;

    /// <summary>
    /// Latch that makes TutorialScript.Update show the notice popup only once; Init does not clear
    /// it.
    /// </summary>
    public static bool m_bNotice;

    /// <summary>
    /// Also clears m_HUDMgr and m_PopMgr, so both have to be assigned again before LoadTable or any
    /// Show or Hide call, all of which dereference them.
    /// </summary>
    public static void Init()
    {
        scTutorial.m_bStart = false;
        scTutorial.m_bArrow = false;
        scTutorial.m_nArrow = 0;
        scTutorial.m_nArrowVisible = 0;
        scTutorial.m_nStep = -1;
        scTutorial.m_nMaxStep = 0;
        scTutorial.m_nFrame = 0;
        scTutorial.m_fFrame = 0f;
        scTutorial.m_bFrameType = false;
        scTutorial.m_bBuy = false;
        scTutorial.m_apTutorialData = null;
        scTutorial.m_PopMgr = null;
        scTutorial.m_HUDMgr = null;
        scTutorial.m_apArrowDownTex = null;
        scTutorial.m_apArrowLeftTex = null;
        scTutorial.m_bNewFriend = false;
    }

    public static void LoadTable()
    {
        Array aRows = scPackageSystem.ReadCSVObj("TutorialTable.csv", typeof(CTutorialData), 3, 6);
        // m_nMaxStep becomes the row count, so step indices run from 0 to the row count minus 1.
        scTutorial.m_nMaxStep = aRows.length;
        scTutorial.m_apTutorialData = new CTutorialData[scTutorial.m_nMaxStep];
        for (int i = 0; i < scTutorial.m_nMaxStep; i++)
        {
            CTutorialData mInstance = new CTutorialData();
            object oRow = aRows[i];
            // A row that is not already a CTutorialData is converted by the Boo runtime before the
            // cast.
            if (!(oRow is CTutorialData))
            {
                oRow = RuntimeServices.Coerce(oRow, typeof(CTutorialData));
            }
            CTutorialData cTutorialData = (CTutorialData)oRow;
            // A new instance is built for each row and Init runs first, so bComplete stays false
            // and vPos starts at zero before the three position columns are copied in.
            mInstance.Init();
            mInstance.nIndex = cTutorialData.nIndex;
            mInstance.nType = cTutorialData.nType;
            mInstance.nLocation = cTutorialData.nLocation;
            mInstance.szNote = cTutorialData.szNote;
            mInstance.vPos.x = cTutorialData.fPosX;
            mInstance.vPos.y = cTutorialData.fPosY;
            mInstance.vPos.z = cTutorialData.fPosZ;
            scTutorial.m_apTutorialData[i] = mInstance;
        }
        // CreateArrow dereferences m_HUDMgr, so the HUD manager has to be assigned before
        // LoadTable is called.
        scTutorial.CreateArrow();
    }

    public static void CreateArrow()
    {
        scTutorial.m_apArrowDownTex = new Texture2D[4];
        scTutorial.m_apArrowLeftTex = new Texture2D[4];
        for (int i = 0; i < 4; i++)
        {
            // Frame paths end in 1 to 4; for example, i = 0 loads Tutorial/Arrow/down1 and
            // Tutorial/Arrow/left1.
            string sPath = "Tutorial/Arrow/down" + (i + 1);
            scTutorial.m_apArrowDownTex[i] = TMgr.Get(sPath);
            sPath = "Tutorial/Arrow/left" + (i + 1);
            scTutorial.m_apArrowLeftTex[i] = TMgr.Get(sPath);
        }
        // Both HUD arrows start hidden; Update or ShowArrowLeft turns them on when a row needs
        // them.
        scTutorial.m_HUDMgr.ArrowDown.gameObject.SetActiveRecursively(false);
        scTutorial.m_HUDMgr.ArrowLeft.gameObject.SetActiveRecursively(false);
    }

    public static void Start()
    {
        string sOne = null;
        // A language of NULL sends control to the HUD's language setup, and the tutorial is not
        // started on this load.
        if (scDataTable.sLang == "NULL")
        {
            scTutorial.m_HUDMgr.SetLang();
            return;
        }
        sOne = scDataTable.InitLang.Get("one");
        // The one setting selects the path: missing, empty or false runs the language setup, true
        // starts the tutorial, and any other value does neither.
        if (sOne == null || sOne == string.Empty || sOne == "false")
        {
            scTutorial.m_HUDMgr.SetLang();
        }
        else if (sOne == "true")
        {
            scTutorial.StartTutorial();
        }
    }

    public static void StartTutorial()
    {
        // The battle timer starts whenever battle points are below the maximum, before any
        // tutorial check.
        if (sGameDB.BattlePoint < sGameDB.BattleMaxPoint)
        {
            scBattleMgr.SetTimer(true);
        }
        // Steps 23 to 37 are exempt from this exit and from the stop below; this branch hides the
        // popup and arrows but leaves m_bStart as it was.
        if (scTutorial.m_bNewFriend && (scTutorial.m_nStep < 23 || scTutorial.m_nStep > 37))
        {
            scTutorial.HideArrowDown();
            scTutorial.HideArrowLeft();
            scTutorial.HidePopup();
            scTutorial.m_bArrow = false;
            return;
        }
        // When CheckVandMy fails, a running tutorial outside steps 23 to 37 is hidden and stopped,
        // and no new run starts.
        if (!sGameDB.CheckVandMy())
        {
            if (scTutorial.m_bStart && (scTutorial.m_nStep < 23 || scTutorial.m_nStep > 37))
            {
                scTutorial.HideArrowDown();
                scTutorial.HideArrowLeft();
                scTutorial.HidePopup();
                scTutorial.m_bStart = false;
            }
        }
        else
        {
            if (scTutorial.IsStart())
            {
                return;
            }
            int nBuyDino = sGameDB.GetTutorialStep() & scTutorial.BUY_DINO;
            int nBuySecDino = sGameDB.GetTutorialStep() & scTutorial.BUY_SEC_DINO;
            int nHybrid = sGameDB.GetTutorialStep() & scTutorial.HYBRID;
            int nNeighbor = sGameDB.GetTutorialStep() & scTutorial.NEIGHBOR;
            int nTraining = sGameDB.GetTutorialStep() & scTutorial.TRAINING;
            int nQuest = sGameDB.GetTutorialStep() & scTutorial.QUEST;
            // With every section flag set there is nothing left to show.
            if (nBuyDino != 0 && nBuySecDino != 0 && nHybrid != 0 && nNeighbor != 0 && nTraining != 0 && nQuest != 0)
            {
                return;
            }
            // m_nStep is set to the last row of the section before the first unfinished one, so
            // NextStep marks that section and moves into the next. For example, with BUY_DINO and
            // BUY_SEC_DINO set but HYBRID clear, m_nStep becomes 11 and NextStep shows row 12.
            // With BUY_DINO clear, -1 makes NextStep show row 0.
            if (nBuyDino == 0)
            {
                scTutorial.m_nStep = -1;
            }
            else if (nBuySecDino == 0)
            {
                scTutorial.m_nStep = 5;
            }
            else if (nHybrid == 0)
            {
                scTutorial.m_nStep = 11;
            }
            else if (nNeighbor == 0)
            {
                scTutorial.m_nStep = 22;
            }
            else if (nTraining == 0)
            {
                scTutorial.m_nStep = 36;
            }
            else if (nQuest == 0)
            {
                scTutorial.m_nStep = 48;
            }
            else
            {
                return;
            }
            // Animation state is reset before the first row of the run is shown.
            scTutorial.m_bStart = true;
            scTutorial.m_bArrow = false;
            scTutorial.m_bVisibleArrow = false;
            scTutorial.m_nArrow = 0;
            scTutorial.m_nFrame = 0;
            scTutorial.m_fFrame = 0f;
            scTutorial.m_bFrameType = false;
            scTutorial.NextStep();
        }
    }

    public static bool IsStart()
    {
        return scTutorial.m_bStart;
    }

    public static int GetStep()
    {
        return scTutorial.m_nStep;
    }

    /// <summary>
    /// Stores nStep - 1 and calls NextStep so that row nStep is shown. When nStep - 1 is a section
    /// end (5, 11, 22, 36, 48 or 53), NextStep also records that flag and may jump ahead. Always
    /// returns 0.
    /// </summary>
    public static int SetStep(int nStep)
    {
        scTutorial.m_nStep = nStep;
        scTutorial.m_nStep = scTutorial.m_nStep - 1;
        scTutorial.NextStep();
        return 0;
    }

    /// <summary>
    /// Called when the current row is finished: records the section flag for the row being left,
    /// hides the arrows, advances m_nStep and shows the new row according to its nType.
    /// </summary>
    public static void NextStep()
    {
        if (scTutorial.m_nStep < 29 && scTutorial.m_nStep > 36 && !sGameDB.CheckVandMy())
        {
            return;
        }
        bool bAllComplete = false;
        scTutorial.m_nArrowVisible = 0;
        // The branch below uses the row being left, captured here before the jumps change m_nStep.
        int nStep = scTutorial.m_nStep;
        // Leaving rows 5, 11, 22, 36, 48 and 53 sets BUY_DINO, BUY_SEC_DINO, HYBRID, NEIGHBOR,
        // TRAINING and QUEST in turn.
        if (nStep == 5)
        {
            if (!scTutorial.GetComplete(scTutorial.BUY_DINO))
            {
                sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.BUY_DINO);
            }
        }
        else if (nStep == 11)
        {
            if (!scTutorial.GetComplete(scTutorial.BUY_SEC_DINO))
            {
                sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.BUY_SEC_DINO);
            }
        }
        else if (nStep == 22)
        {
            if (!scTutorial.GetComplete(scTutorial.HYBRID))
            {
                sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.HYBRID);
            }
            // Sections already done are skipped: with NEIGHBOR and TRAINING set, the jump to 48
            // leads to row 49; with only NEIGHBOR set, the jump to 36 leads to row 37.
            if (scTutorial.GetComplete(scTutorial.NEIGHBOR) && scTutorial.GetComplete(scTutorial.TRAINING))
            {
                scTutorial.m_nStep = 48;
            }
            else if (scTutorial.GetComplete(scTutorial.NEIGHBOR))
            {
                scTutorial.m_nStep = 36;
            }
        }
        else if (nStep == 36)
        {
            if (!scTutorial.GetComplete(scTutorial.NEIGHBOR))
            {
                sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.NEIGHBOR);
            }
            // With TRAINING already set, the jump to 48 makes the next row 49.
            if (scTutorial.GetComplete(scTutorial.TRAINING))
            {
                scTutorial.m_nStep = 48;
            }
        }
        else if (nStep == 48)
        {
            if (!scTutorial.GetComplete(scTutorial.TRAINING))
            {
                sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.TRAINING);
            }
        }
        else if (nStep == 53)
        {
            if (!scTutorial.GetComplete(scTutorial.QUEST))
            {
                sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.QUEST);
            }
        }
        // This is checked after the flag updates, so leaving the last unfinished section ends the
        // run on this same call.
        if (scTutorial.GetComplete(scTutorial.BUY_DINO) && scTutorial.GetComplete(scTutorial.BUY_SEC_DINO) && scTutorial.GetComplete(scTutorial.HYBRID) && scTutorial.GetComplete(scTutorial.NEIGHBOR) && scTutorial.GetComplete(scTutorial.TRAINING) && scTutorial.GetComplete(scTutorial.QUEST))
        {
            bAllComplete = true;
        }
        // Only the arrows are hidden here; an open talk popup stays up until HidePopup runs or the
        // next ShowPopup replaces its text.
        scTutorial.HideArrowDown();
        scTutorial.HideArrowLeft();
        if (scTutorial.m_vArrow)
        {
            scTutorial.m_vArrow.active = false;
        }
        if (scTutorial.m_vDinoArrow)
        {
            scTutorial.m_vDinoArrow.active = false;
        }
        scTutorial.m_nStep = scTutorial.m_nStep + 1;
        // On row 29, m_vDinoArrow's material becomes m_ScrollMat, which Update animates on that
        // row.
        if (scTutorial.m_nStep == 29)
        {
            scTutorial.m_ScrollMat = scTutorial.m_vDinoArrow.gameObject.renderer.material;
        }
        // Past the last row, or with every flag set, the run ends and nothing is shown.
        if (scTutorial.m_nStep >= scTutorial.m_nMaxStep || bAllComplete)
        {
            scTutorial.m_bStart = false;
        }
        else
        {
            int nType = scTutorial.m_apTutorialData[scTutorial.m_nStep].nType;
            if (nType == 1)
            {
                scTutorial.ShowPopup();
            }
            else if (nType == 2)
            {
                scTutorial.ShowArrowDown(scTutorial.m_apTutorialData[scTutorial.m_nStep].nLocation);
            }
            else if (nType == 3)
            {
                scTutorial.ShowArrowLeft();
            }
        }
    }

    /// <summary>
    /// Steps back and shows that row again; it stops at 0, the first row of the table.
    /// </summary>
    public static void PrevStep()
    {
        // Section flags and m_bStart are left as they are; only the displayed row changes.
        scTutorial.m_nStep = scTutorial.m_nStep - 1;
        if (scTutorial.m_nStep < 0)
        {
            scTutorial.m_nStep = 0;
        }
        scTutorial.HideArrowDown();
        scTutorial.HideArrowLeft();
        int nType = scTutorial.m_apTutorialData[scTutorial.m_nStep].nType;
        if (nType == 1)
        {
            scTutorial.ShowPopup();
        }
        else if (nType == 2)
        {
            scTutorial.ShowArrowDown(scTutorial.m_apTutorialData[scTutorial.m_nStep].nLocation);
        }
        else if (nType == 3)
        {
            scTutorial.ShowArrowLeft();
        }
    }

    public static void ShowPopup()
    {
        // The note goes into the SpriteText on the Talk child of PopupTalk, and the whole popup is
        // activated afterwards.
        Transform transform = scTutorial.m_PopMgr.PopupTalk.FindChild("Talk");
        SpriteText spriteText = (SpriteText)transform.GetComponent("SpriteText");
        // The row's note is looked up through scMultiLanguage.GetV, and the result is coerced to a
        // string if it is not one.
        object oNote = scMultiLanguage.GetV(scTutorial.m_apTutorialData[scTutorial.m_nStep].GetNote());
        if (!(oNote is string))
        {
            oNote = RuntimeServices.Coerce(oNote, typeof(string));
        }
        spriteText.Text = (string)oNote;
        scTutorial.m_PopMgr.PopupTalk.gameObject.SetActiveRecursively(true);
    }

    public static void HidePopup()
    {
        scTutorial.m_PopMgr.PopupTalk.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Sets up the down-arrow animation for the current row; the HUD arrow is moved to vPos but
    /// only made visible by Update on its next frame change.
    /// </summary>
    public static void ShowArrowDown(int nLocation)
    {
        // m_fFrame is not reset, so if more than 0.23 s have already built up, the first frame
        // change happens on the next Update.
        scTutorial.m_nFrame = 0;
        scTutorial.m_bFrameType = false;
        scTutorial.m_bArrow = true;
        scTutorial.m_nArrow = 1;
        // Location 2 keeps the HUD arrow hidden; Update then animates m_ScrollMat and the 3D arrow
        // objects instead.
        if (nLocation != 2)
        {
            scTutorial.m_HUDMgr.ArrowDown.gameObject.transform.localPosition = scTutorial.m_apTutorialData[scTutorial.m_nStep].vPos;
        }
        else
        {
            scTutorial.m_HUDMgr.ArrowDown.gameObject.SetActiveRecursively(false);
            scTutorial.m_bVisibleArrow = false;
        }
    }

    /// <summary>
    /// Clears the shared m_bArrow, so hiding either arrow also stops Update from animating the
    /// other one.
    /// </summary>
    public static void HideArrowDown()
    {
        scTutorial.m_bArrow = false;
        scTutorial.m_bVisibleArrow = false;
        scTutorial.m_HUDMgr.ArrowDown.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Unlike ShowArrowDown, this activates the left arrow and places it at once.
    /// </summary>
    public static void ShowArrowLeft()
    {
        scTutorial.m_nFrame = 0;
        scTutorial.m_bFrameType = false;
        scTutorial.m_bArrow = true;
        scTutorial.m_nArrow = 2;
        scTutorial.m_HUDMgr.ArrowLeft.gameObject.SetActiveRecursively(true);
        scTutorial.m_HUDMgr.ArrowLeft.gameObject.transform.localPosition = scTutorial.m_apTutorialData[scTutorial.m_nStep].vPos;
    }

    public static void HideArrowLeft()
    {
        scTutorial.m_bArrow = false;
        scTutorial.m_bVisibleArrow = false;
        scTutorial.m_HUDMgr.ArrowLeft.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Advances only when nStep matches the current row, so a report for any other step is ignored.
    /// For example, CheckArrow(7) on row 7 moves to row 8, and a second CheckArrow(7) then does
    /// nothing. Popup rows hide nothing before NextStep.
    /// </summary>
    public static void CheckArrow(int nStep)
    {
        if (nStep == scTutorial.m_nStep)
        {
            int nType = scTutorial.m_apTutorialData[scTutorial.m_nStep].nType;
            if (nType == 2)
            {
                scTutorial.HideArrowDown();
            }
            else if (nType == 3)
            {
                scTutorial.HideArrowLeft();
            }
            scTutorial.NextStep();
        }
    }

    public static void Update()
    {
        // Before LoadTable, m_nMaxStep is 0 and an m_nStep of -1 still passes this check.
        if (scTutorial.m_nStep >= scTutorial.m_nMaxStep)
        {
            return;
        }
        scTutorial.m_fFrame = scTutorial.m_fFrame + Time.deltaTime;
        // Frames change only while an arrow is active and more than 0.23 s have built up. At a
        // steady 0.02 s per frame, the twelfth call reaches 0.24 s, so the four frames cycle about
        // every 0.96 s.
        if (scTutorial.m_bArrow && !(scTutorial.m_fFrame <= 0.23f))
        {
            scTutorial.m_fFrame = 0f;
            scTutorial.m_nFrame = scTutorial.m_nFrame + 1;
            if (scTutorial.m_nFrame > 3)
            {
                scTutorial.m_nFrame = 0;
            }
            int nArrow = scTutorial.m_nArrow;
            if (nArrow == 1)
            {
                // Location-2 down arrows never use the HUD arrows: both are hidden, and the frame
                // goes onto m_ScrollMat.
                if (scTutorial.m_apTutorialData[scTutorial.m_nStep].nLocation == 2)
                {
                    if (scTutorial.m_HUDMgr.ArrowDown.gameObject.active)
                    {
                        scTutorial.m_HUDMgr.ArrowDown.gameObject.active = false;
                    }
                    if (scTutorial.m_HUDMgr.ArrowLeft.gameObject.active)
                    {
                        scTutorial.m_HUDMgr.ArrowLeft.gameObject.active = false;
                    }
                    // Without m_ScrollMat, nothing is drawn and the 3D arrows are not toggled.
                    if ((bool)scTutorial.m_ScrollMat)
                    {
                        scTutorial.m_ScrollMat.mainTexture = scTutorial.m_apArrowDownTex[scTutorial.m_nFrame];
                        // Row 29 shows the dino arrow and every other location-2 row shows
                        // m_vArrow; the other object is turned off.
                        if (scTutorial.m_nStep == 29)
                        {
                            if ((bool)scTutorial.m_vDinoArrow)
                            {
                                if (!scTutorial.m_vDinoArrow.gameObject.active)
                                {
                                    scTutorial.m_vDinoArrow.gameObject.active = true;
                                }
                            }
                            if ((bool)scTutorial.m_vArrow)
                            {
                                scTutorial.m_vArrow.gameObject.active = false;
                            }
                        }
                        else
                        {
                            if ((bool)scTutorial.m_vArrow)
                            {
                                if (!scTutorial.m_vArrow.gameObject.active)
                                {
                                    scTutorial.m_vArrow.gameObject.active = true;
                                }
                            }
                            if ((bool)scTutorial.m_vDinoArrow)
                            {
                                scTutorial.m_vDinoArrow.gameObject.active = false;
                            }
                        }
                    }
                }
                else
                {
                    // Any other location animates the HUD down arrow and turns both 3D arrows off.
                    scTutorial.m_HUDMgr.ArrowDown.gameObject.renderer.material.mainTexture = scTutorial.m_apArrowDownTex[scTutorial.m_nFrame];
                    if (!scTutorial.m_HUDMgr.ArrowDown.gameObject.active)
                    {
                        scTutorial.m_HUDMgr.ArrowDown.gameObject.active = true;
                    }
                    if ((bool)scTutorial.m_vArrow)
                    {
                        if (scTutorial.m_vArrow.gameObject.active)
                        {
                            scTutorial.m_vArrow.gameObject.active = false;
                        }
                    }
                    if ((bool)scTutorial.m_vDinoArrow)
                    {
                        if (scTutorial.m_vDinoArrow.gameObject.active)
                        {
                            scTutorial.m_vDinoArrow.gameObject.active = false;
                        }
                    }
                }
            }
            else if (nArrow == 2)
            {
                // The left arrow has no location variant: it always uses the HUD left arrow and
                // hides both 3D arrows.
                scTutorial.m_HUDMgr.ArrowLeft.gameObject.renderer.material.mainTexture = scTutorial.m_apArrowLeftTex[scTutorial.m_nFrame];
                if (!scTutorial.m_HUDMgr.ArrowLeft.gameObject.active)
                {
                    scTutorial.m_HUDMgr.ArrowLeft.gameObject.active = true;
                }
                if ((bool)scTutorial.m_vArrow)
                {
                    if (scTutorial.m_vArrow.gameObject.active)
                    {
                        scTutorial.m_vArrow.gameObject.active = false;
                    }
                }
                if ((bool)scTutorial.m_vDinoArrow)
                {
                    if (scTutorial.m_vDinoArrow.gameObject.active)
                    {
                        scTutorial.m_vDinoArrow.gameObject.active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when any bit of the given mask is set in the saved progress; with the single-bit
    /// section flags, that means the section is done. The parameter is a mask, not a row index.
    /// </summary>
    public static bool GetComplete(int nStep)
    {
        int value = sGameDB.GetTutorialStep() & nStep;
        return value != 0;
    }

    public static void SetHybridBuy(bool bBuy)
    {
        scTutorial.m_bBuy = bBuy;
    }

    public static bool GetHybridBuy()
    {
        return scTutorial.m_bBuy;
    }
}

/// <summary>
/// Scene component that connects scTutorial to Unity: it registers the park-load hook and drives
/// the per-frame update.
/// </summary>
[Serializable]
public class TutorialScript : MonoBehaviour
{
    public TutorialScript()
    {
    }

    public virtual void Start()
    {
        // scTutorial.Start is handed to onParkLoad wrapped in an ActionCallable, so it runs when
        // that event fires.
        sGameEvent.onParkLoad.add(new ActionCallable(scTutorial.Start));
    }

    public virtual void Update()
    {
        // The tutorial animation runs before the notice check, so it keeps going even when no
        // notice is configured.
        scTutorial.Update();
        string sNotice = scGameSettingInfo.GetS("Notice");
        // The notice popup appears only when the Notice setting is 1, a popup manager and notice
        // image exist, and it has not yet been shown in this run.
        if (sNotice != "1")
        {
            return;
        }
        Type mType = typeof(scTutorial);
        if (mType != null)
        {
            if ((bool)scTutorial.m_PopMgr)
            {
                if ((bool)scDataTable.NoticeImg)
                {
                    if (!scTutorial.m_bNotice)
                    {
                        scTutorial.m_PopMgr.PopupNotice.gameObject.SetActiveRecursively(true);
                        scTutorial.m_PopMgr.PopupNotice.FindChild("Bg").gameObject.renderer.material.mainTexture = scDataTable.NoticeImg;
                        scTutorial.m_bNotice = true;
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
