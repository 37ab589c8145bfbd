using System;
using UnityEngine;

/// <summary>
/// The dino card panel ("DinoInfoPanel" under the "HUDManager" object): a big card of one dino with
/// an OK button ("iDinoInfoOkBtn") and a close button ("iDinoInfoCloseBtn"). Card 0 is the dino
/// picked in the store (OK buys it), or with the incubator open the dino of the selected slot
/// (OK starts an empty slot with the picked dino, or takes the trained one out). Card 1 is the
/// finished hybrid of the selected slot (OK places it).
/// </summary>
[Serializable]
public class PaneManager : MonoBehaviour
{
	public static Transform DinoPanelData;
	public static bool Panecheck;	// true while the card is open; the store windows ignore their close buttons
	public int iCardType;
	public int iCardIndex;
	protected PopupManager PopMgr;
	protected ButtonManagerScript com;

	public virtual void Start()
	{
		PopMgr = (PopupManager)GetComponent("PopupManager");
		com = (ButtonManagerScript)GetComponent("ButtonManagerScript");
		DinoPanelData = transform.FindChild("DinoInfoPanel");
		UIButton button = (UIButton)DinoPanelData.FindChild("iDinoInfoOkBtn").GetComponent("UIButton");
		button.scriptWithMethodToInvoke = this;
		button.SetValueChangedDelegate(delegate { SetInvokeCardOkBtn(); });
		button = (UIButton)DinoPanelData.FindChild("iDinoInfoCloseBtn").GetComponent("UIButton");
		button.scriptWithMethodToInvoke = this;
		button.SetValueChangedDelegate(delegate
		{
			com.SoundPlay(1);
			DinoDetailCloseEvent();
		});
		DinoPanelData.gameObject.SetActiveRecursively(false);
	}

	public virtual void SelectCardPopUp(int iType)
	{
		int iSlot = PopupManager.iSelectIncubator;
		iCardType = iType;
		if (iType == 1)
			iCardIndex = sGameDB.GetHybridTypeId(PopupManager.iSelectHybrid);
		else if (PopupManager.bIncubator && sGameDB.GetIncubateTime(iSlot) > 0)
			iCardIndex = scGameModel.FindItem(sGameDB.GetIncubateItemId(iSlot)).iArrangeObjTableIndex;
		else
			iCardIndex = ButtonManagerScript.iSelectScrollIndexDino;
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(iCardIndex);
		scObjTexLoadingManager.ReserveLoadCard(iCardIndex);
		Panecheck = true;
		DinoPanelData.gameObject.SetActiveRecursively(true);
		DinoPanelData.FindChild("iDinoInfoCard").renderer.material.mainTexture = vInfo.tCardTexture;
		((SpriteText)DinoPanelData.FindChild("iDinoInfoName").GetComponent("SpriteText")).Text = vInfo.sLocalName;
	}

	public virtual void SetInvokeCardOkBtn()
	{
		int iSlot = PopupManager.iSelectIncubator;
		com.SoundPlay(1);
		DinoDetailCloseEvent();
		if (iCardType == 0 && PopupManager.bIncubator)
		{
			if (sGameDB.GetIncubateTime(iSlot) > 0)
				sGameDB.IncubateEnd(iSlot);
			else if (PopMgr.SetIncubatorReservation())
				PopMgr.PopupMyDinoScroll.gameObject.SetActiveRecursively(false);
			return;
		}
		if (iCardType == 0 && !com.GetCheckMoney(0, iCardIndex))
			return;
		if (!PopMgr.comMapObj.ArrangeObjCreate(iCardIndex))
		{
			PopMgr.SetMapEmptyVisible();
			return;
		}
		PopMgr.SetAllPopupVisible(false);
	}

	public virtual void DinoDetailCloseEvent()
	{
		Panecheck = false;
		DinoPanelData.gameObject.SetActiveRecursively(false);
	}
}
