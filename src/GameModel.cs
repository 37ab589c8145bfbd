/*
 * Plain serializable data holders for the park model: grid nodes, placed objects, zone lockers,
 * incubators, hybrids and NPCs, each keeping only public fields. Their constructors put -1 in
 * index fields and start lockable items locked, so a fresh instance refers to nothing until code
 * assigns it. GameModel itself is an empty MonoBehaviour.
 */
using System;
using caltetix;
using UnityEngine;

[Serializable]
public class cNode
{
    public int iNodeUseType;                // 노드 사용 여부 (-1 : 불가, 0 : 가능, 0보다 크면 n번째 오브젝트가 사용중
    public int iArrangeIndex;               // 현재 노드에 해당하는 배치 번호
    public float fCenterx;
    public float fCentery;
    public float fOriginx;
    public float fOriginy;

    public cNode()
    {
        // Per the field comment, -1 makes a new node unusable, and with iArrangeIndex also -1 it
        // holds no arrangement until one is assigned.
        this.iNodeUseType = -1;
        this.iArrangeIndex = -1;
    }
}

[Serializable]
public class cArrangeObject
{
    public long iItemId;
    public int iIndex;             // 1 ~ 300
    public GameObject ViewObject;
    public Renderer ViewObjectRender;
    public Renderer vLoadingRenderer;
    public bool bRot;
    public int iArrangeNodeIndex; // node index
    public int iConnerIndex;      // 180도 구석일때는 여기출 나온 숫자로 배치
    public int iArrangeObjTableIndex;      // ArrangeObjTable index
    public int[] aiUseNodeIndexes;
    public int iGrade;  // 아이템의 등급값(검은색, 파란색 등)
    public float fCurrentAniStart;
    public bool bAniUse; // 점멸 사용여부
    public bool bAniPMMode; // 점멸 모드, + 모드, - 모드
    public float fAccAniTime;  // 변화 누적 시간
    public int iCurrentAniIndex; // 현재 시퀀스

    public cArrangeObject()
    {
        // Every id and index starts at -1, so a new object points at no item, node, corner or
        // ArrangeObjTable row; iIndex is only valid once set into its 1 to 300 range.
        this.iItemId = -1;
        this.iIndex = -1;
        this.iArrangeNodeIndex = -1;
        this.iConnerIndex = -1;
        this.iArrangeObjTableIndex = -1;
        // Blinking starts in + mode, while bAniUse stays false so it is off until enabled.
        this.bAniPMMode = true;
    }
}

[Serializable]
public class cZoneLocker
{
    public int iIndex;
    public bool bLock;
    public Vector3 vPos;
    public GameObject ViewObject;
    public bool bAddTrash;
    public UnityScript.Lang.Array avTrash;
    public bool bContentCheck;

    public cZoneLocker()
    {
        this.iIndex = -1;
        // Zones begin locked at the origin, and avTrash stays null until assigned.
        this.bLock = true;
        this.vPos = new Vector3(0, 0, 0);
    }
}

[Serializable]
public class cIncubator
{
    public int iStatus;
    public bool bLock;
    public int iCost;
    public cIncubator()
    {
        // Only the lock flag is set, and iStatus and iCost keep the default 0.
        this.bLock = true;
    }
}

[Serializable]
public class cHybrids
{
    public int iStatus;
    public bool bLock;
    public int iCost;
    public cHybrids()
    {
        this.bLock = true;
    }
}

[Serializable]
public class cNpcObject
{
    public int iInfoIndex;
    public int iCurrentSkillPlayCount;
    public float faccSkillGenTime;
    public GameObject gNpcObject;
    public Renderer rForAniNpcRender;
    public int iCurrentAniIndex;
    public float fAccAniTime;
    public bool bAniPMMode;
    public int iNpcAction;
    public int iNpcMoveCurrent;
    public int iNpcMoveDestination;
    public Vector2 vDir;
    public cNpcObject()
    {
        // Info and move indexes start at -1 with a zero direction, and iNpcMoveDestination keeps
        // the default 0.
        this.iInfoIndex = -1;
        this.bAniPMMode = true;
        this.iNpcMoveCurrent = -1;
        this.vDir = new Vector2(0, 0);
    }
}

[Serializable]
public class GameModel : MonoBehaviour
{
    /// <summary>
    /// Empty; the data classes above carry no behaviour.
    /// </summary>
    virtual public void Main() { }
}
