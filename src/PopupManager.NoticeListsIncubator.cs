/*
 * Builds popup windows from template Transforms and wires their buttons to handlers on this
 * manager. Each Start method replaces its template field with an instantiated clone, scans the
 * clone's UIButton children (inactive ones too), points each at this manager, attaches a click
 * delegate chosen by the child's name, then deactivates the whole clone so it begins hidden. The
 * close handlers share a guard, call com.SoundPlay(1), clear their scroll list and hide the popup.
 * The incubator methods compare each slot's stored end time from sGameDB with sGameDB.GetTime() to
 * pick between a confirm dialog, the dino scroll, a card popup or a cost prompt, and advance the
 * tutorial at fixed step numbers.
 */
using UnityEngine;

public partial class PopupManager : MonoBehaviour
{
	public virtual  void  StartPopupNotice (){
		// The field is overwritten with the clone, so calling this method a second time would
		// clone the already-instantiated popup rather than the template.
		PopupNotice = (Instantiate(PopupNotice) as Transform);
		var _btn = (null as UIButton);
		// The true argument includes inactive children, so buttons hidden in the prefab are still
		// found and wired.
		var _objectList = PopupNotice.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				// Every UIButton found is pointed at this manager, even those whose name matches
				// no case below and get no delegate.
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "Bg":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupNoticeBtn(); });
					break;
				}
			}
		}
		
		// Hiding happens after wiring, so delegates are attached while the hierarchy is still
		// active and the popup starts closed.
		PopupNotice.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupNoticeBtn (){
		PopupNotice.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  StartStaffScrollPopup (){
		PopupStaffScroll = (Instantiate(PopupStaffScroll) as Transform);
		var _scroll = PopupStaffScroll.FindChild("Scroll List");
		// Stafflist is assigned here and cleared by SetInvokePopupScrollStaffCloseBtn, which is
		// only attached as a delegate by this method.
		Stafflist = (UIScrollList)_scroll.GetComponent("UIScrollList");
		var _btn = (null as UIButton);
		var _objectList = PopupStaffScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "PopupCloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupScrollStaffCloseBtn(); });
					break;
				}
			}
		}
		PopupStaffScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupScrollStaffCloseBtn (){
		// Close is refused while comPanel exists and PaneManager.Panecheck is true; a null com
		// also blocks it, before any sound or list clearing.
		bool _Panecheck = true;
		if( comPanel && PaneManager.Panecheck == _Panecheck )
			return;
		
		if (com == null)
			 return ;
		com.SoundPlay(1);
		// Passing true to ClearList empties the list before the popup is hidden, so reopening
		// starts from an empty list.
		Stafflist.ClearList(true);
		
		if( PopupStaffScroll )
			PopupStaffScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  StartFoodScrollPopup (){
		PopupFoodScroll = (Instantiate(PopupFoodScroll) as Transform);
		var _scroll = PopupFoodScroll.FindChild("Scroll List");
		Foodlist = (UIScrollList)_scroll.GetComponent("UIScrollList");
		var _btn = (null as UIButton);
		var _objectList = PopupFoodScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "PopupCloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupScrollFoodCloseBtn(); });
					break;
				}
			}
		}
		PopupFoodScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupScrollFoodCloseBtn (){
		bool _Panecheck = true;
		if( comPanel && PaneManager.Panecheck == _Panecheck )
			return;
		
		if (com == null)
			 return ;
		com.SoundPlay(1);
		// Same guard and teardown as the staff list, applied to Foodlist and PopupFoodScroll.
		Foodlist.ClearList(true);
		
		if( PopupFoodScroll )
			PopupFoodScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  StartFacScrollPopup (){
		PopupFacScroll = (Instantiate(PopupFacScroll) as Transform);
		var _scroll = PopupFacScroll.FindChild("Scroll List");
		Faclist = (UIScrollList)_scroll.GetComponent("UIScrollList");
		var _btn = (null as UIButton);
		var _objectList = PopupFacScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "PopupCloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupScrollFacCloseBtn(); });
					break;
				}
			}
		}
		PopupFacScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupScrollFacCloseBtn (){
		bool _Panecheck = true;
		if( comPanel && PaneManager.Panecheck == _Panecheck )
			return;
		
		if (com == null)
			 return ;
		com.SoundPlay(1);
		// Same guard and teardown as the staff list, applied to Faclist and PopupFacScroll.
		Faclist.ClearList(true);
		
		if( PopupFacScroll )
			PopupFacScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  StartDecoScrollPopup (){
		PopupDecoScroll = (Instantiate(PopupDecoScroll) as Transform);
		var _scroll = PopupDecoScroll.FindChild("Scroll List");
		Decolist = (UIScrollList)_scroll.GetComponent("UIScrollList");
		var _btn = (null as UIButton);
		var _objectList = PopupDecoScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "PopupCloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupScrollDecoCloseBtn(); });
					break;
				}
			}
		}
		PopupDecoScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupScrollDecoCloseBtn (){
		bool _Panecheck = true;
		if( comPanel && PaneManager.Panecheck == _Panecheck )
			return;
		
		if (com == null)
			 return ;
		com.SoundPlay(1);
		Decolist.ClearList(true);
		
		if( PopupDecoScroll )
		{
		    // Unlike the other close handlers, this one also calls com.Test2(), and only when
		    // PopupDecoScroll exists.
		    com.Test2();
			PopupDecoScroll.gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual  void  StartMainQuestScrollPopup (){
		PopupMainQuestScroll = (Instantiate(PopupMainQuestScroll) as Transform);
		var _scroll = PopupMainQuestScroll.FindChild("Scroll List");
		MainQuestlist = (UIScrollList)_scroll.GetComponent("UIScrollList");
		var _btn = (null as UIButton);
		var _objectList = PopupMainQuestScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				// The quest popups use a button named "CloseBtn" where the other scroll popups use
				// "PopupCloseBtn".
				case "CloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupScrollMainQuestBackBtn(); });
					break;
				}
			}
		}
		PopupMainQuestScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupScrollMainQuestBackBtn (){
		bool _Panecheck = true;	
		int index = 0;
		if( comPanel && PaneManager.Panecheck == _Panecheck )
			return;
		
		if (com == null)
			 return ;
		com.SoundPlay(1);
		
		if( PopupMainQuestScroll )
			PopupMainQuestScroll.gameObject.SetActiveRecursively(false);
		
		// If the tutorial is at step 54 when this quest list closes, the tutorial moves to its
		// next step; other steps are left alone.
		if(scTutorial.IsStart())
		{
			int _step = scTutorial.GetStep();
			if(_step == 54)
				scTutorial.NextStep();
		}
		
		// index is fixed at 0, so closing always resets scQuestMgr.MoveIndex to 0, even when the
		// guard above did not pass the tutorial check.
		scQuestMgr.MoveIndex =index;
		
	}
	
	
	public virtual  void  StartSubQuestScrollPopup (){
		PopupSubQuestScroll = (Instantiate(PopupSubQuestScroll) as Transform);
		var _scroll = PopupSubQuestScroll.FindChild("Scroll List");
		SubQuestlist = (UIScrollList)_scroll.GetComponent("UIScrollList");
		var _btn = (null as UIButton);
		var _objectList = PopupSubQuestScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "CloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupScrollSubQuestBackBtn(); });
					break;
				}
			}
		}
		PopupSubQuestScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void  SetInvokePopupScrollSubQuestBackBtn (){
		bool _Panecheck = true;
		if( comPanel && PaneManager.Panecheck == _Panecheck )
			return;
		
		if (com == null)
			 return ;
		com.SoundPlay(1);
		
		if( PopupSubQuestScroll )
			PopupSubQuestScroll.gameObject.SetActiveRecursively(false);
		
		if(scTutorial.IsStart())
		{
			int _step = scTutorial.GetStep();
			// Here closing moves the tutorial back from step 3 to step 2 instead of forward.
			if(_step == 3)
				scTutorial.SetStep(2);
		}
	}
	
	
	/// <summary>
	/// Sets the active flag of the coin and star buttons and labels in PopupCoinScroll to bcheck;
	/// PopupCoinScroll is not instantiated in this method.
	/// </summary>
	public virtual  void SetSrollCoinSetVisible (bool bcheck){
		var _btn = (null as UIButton);
		var _objectList = PopupCoinScroll.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				// Each button found is also pointed at this manager, even when only visibility
				// changes.
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "PopupScrollCoinBtn":
					_btn.active = bcheck;				
					break;
				case "PopupScrollStarBtn":
					_btn.active = bcheck;					
					break;
				}
			}
		}
		var _label = (null as SpriteText);
		var _objectList2 = PopupCoinScroll.GetComponentsInChildren(typeof(SpriteText), true);
		for(var j = 0; j < _objectList2.Length; j++)
		{
			_label = (_objectList2[j] as SpriteText);
			if(_label)
			{
				switch(_label.name)
				{
				case "PopupCoinLabel":
					_label.active = bcheck;
					break;
				case "PopupStarLabel":
					_label.active = bcheck;
					break;
				}
			}
		}

	}
	
	
	
	
	public virtual  void  StartIncubatorPopup (){
		PopupIncubator = (Instantiate(PopupIncubator) as Transform);
		UIButton _btn = null ;
		var _objectList = PopupIncubator.GetComponentsInChildren(typeof(UIButton), true);
		for(var i = 0; i < _objectList.Length; i++)
		{
			_btn = (_objectList[i] as UIButton);
			if( _btn )
			{
				_btn.scriptWithMethodToInvoke = this;
				switch(_btn.name)
				{
				case "incubator0btn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupincubator0btn(); });
					break;
				case "incubator1btn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupincubator1btn(); });
					break;
				case "incubator2btn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupincubator2btn(); });
					break;
				case "PopupCloseBtn":
					_btn.SetValueChangedDelegate(delegate { SetInvokePopupincubatorClose(); });
					break;
				}
			}
		}
		// For j = 0, 1, 2 this builds "incubator00btn" and "incubator000btn", then
		// "incubator11btn" and "incubator111btn", and so on; FindChild must return each of the
		// six, since the result is used without a null check.
		for(int j = 0; j < 3; j++)
		{
				var btnNametres = "incubator" + j + j + "btn";
				Transform _btnResLine = PopupIncubator.FindChild(btnNametres);
				UIButton _GorgeButton = (UIButton)_btnResLine.GetComponent("UIButton");
				// Only the UIButton component is disabled; the GameObjects stay in the hierarchy
				// (SetIncubatorHide deactivates them later).
				_GorgeButton.enabled = false;
				var btnNametimes = "incubator" + j + j + j + "btn";
				Transform _btnTimeLine = PopupIncubator.FindChild(btnNametimes);
				UIButton _TimeButton = (UIButton)_btnTimeLine.GetComponent("UIButton");
				_TimeButton.enabled = false;
		}
		PopupIncubator.gameObject.SetActiveRecursively(false);
	}
	public virtual  void SetInvokePopupincubator0btn (){
		if (com == null)
			 return ;
		com.SoundPlay(1);
		// Slot 0 has no slot-count check, so it always goes straight to SetSetting.
		SetSetting(0);
	}
	public virtual void SetInvokePopupincubator1btn (){
		if (com == null)
			 return ;
		com.SoundPlay(1);
		// Slot 1 needs a slot count of at least 1 and slot 2 at least 2; for example, with a count
		// of 1, tapping slot 2 gives 1 < 2, so SetIncubatorCheckVisible(2) runs and SetSetting
		// does not.
		if(sGameDB.GetIncubateSlotCount()<1)
			SetIncubatorCheckVisible(1);
		else
		SetSetting(1);
	}
	public virtual  void SetInvokePopupincubator2btn (){
		if (com == null)
			 return ;
		com.SoundPlay(1);
		if(sGameDB.GetIncubateSlotCount()<2)
			SetIncubatorCheckVisible(2);
		else
		SetSetting(2);
	}
	
	public virtual  void SetFinishTextLabel (int iIndex){
			var btnName = "TimeLabel"+iIndex;
			Transform _btnLine = PopupIncubator.FindChild(btnName);
			// A missing "TimeLabel" child is skipped, unlike in SetIncubatorHide, which
			// dereferences the result directly.
			if(_btnLine)
				_btnLine.gameObject.SetActiveRecursively(false);
	}
	
	public virtual  void SetSetting (int iCount){
		// Stores the chosen slot in iSelectIncubator before any branch, so later handlers can read
		// which slot was picked.
		iSelectIncubator = iCount;
		int _incubateCount = sGameDB.GetIncubateSlotCount();
		Transform _label = PopupConform.FindChild("CLabel");
		SpriteText _conformLabel = (SpriteText)_label.GetComponent("SpriteText");
		long _endTime = sGameDB.GetIncubateTime(iCount);
		long _time = _endTime - sGameDB.GetTime();
		
		// An end time of -1 or less leads to the cost prompt at the bottom; 0 opens the dino
		// scroll; otherwise the end time is compared with the current time.
		if(-1 < _endTime)
		{
			if(0 == _endTime)
			{
				SetIncubatorStatusScroll(1);
			}
			else if(0 < _endTime - sGameDB.GetTime())
			{
				// Remaining time is divided by 1000, then by 1800 plus one; for example, a
				// remaining time of 4,000,000 gives 4000, then 4000 / 1800 = 2, plus 1 gives 3
				// shown in the label. Integer division keeps any nonzero remainder from rounding
				// down to 0.
				long _gSecond = (_endTime - sGameDB.GetTime())/1000;
				int _gMinute = (int)(_gSecond/1800 + 1);
				string text;
				if(_conformLabel)
					{
					text = scMultiLanguage.T(_gMinute);
					_conformLabel.Text = scMultiLanguage.GetV("incubator4")+"\n"+scMultiLanguage.GetV("combat1")+" "+text+" "+scMultiLanguage.GetV("star");
					}	
				SetConformDialogOpen();
				if(scTutorial.IsStart())
				{
					// The tutorial check reads the item in slot 0, not in iCount, and advances
					// from step 46 only if that item's iArrangeObjTableIndex is 1000.
					cArrangeObject _drop = scGameModel.FindItem(sGameDB.GetIncubateItemId(0));
				    int _step = scTutorial.GetStep();
					if(_step == 46)
						if(_drop.iArrangeObjTableIndex == 1000)
				    	scTutorial.NextStep();
				}
			}	
			else if(_endTime < sGameDB.GetTime())
			{
				if(comPanel == null)
					return;
			    comPanel.SelectCardPopUp(0);
			    if(scTutorial.IsStart())
				{
					cArrangeObject _drop2 = scGameModel.FindItem(sGameDB.GetIncubateItemId(0));
				    int _step2 = scTutorial.GetStep();
					if(_step2 == 46)
						if(_drop2.iArrangeObjTableIndex == 1000)
				    	scTutorial.SetStep(48);
				}
			}
		}	
		else 
		{			
			// Slot 0 shows a price of 100 coin; slots 1 and 2 show 300 star.
			if(iCount==0)
				_conformLabel.Text = scMultiLanguage.GetV("hybrid1")+"\n"+scMultiLanguage.GetV("combat1")+" 100 "+scMultiLanguage.GetV("coin");
			else
				_conformLabel.Text = scMultiLanguage.GetV("hybrid1")+"\n"+scMultiLanguage.GetV("combat1")+" 300 "+scMultiLanguage.GetV("star");
			SetIncubatorStatusScroll(0);
		}
	}
	
	public virtual  void  SetIncubatorStatusScroll(int iStauts){
		// Status 0 runs the coin check, 1 opens the dino scroll and advances the tutorial from
		// step 43, and 2 or any other value does nothing.
		switch(iStauts)
		{
			case 0:
				SetIncubatorCoinCheck();
			     break;
			case 1:
				SetMyDinoScroll();
				if(scTutorial.IsStart())
				   if(scTutorial.GetStep() == 43)
					scTutorial.NextStep();
	        	 break;
			case 2:
	        	 break;
		}
	}
	
	public virtual  void SetMyDinoScroll (){
		PopupMyDinoScroll.gameObject.SetActiveRecursively(true);
		// When bIncubator is set, the owner button is hidden after the whole popup has been
		// activated, so it stays hidden while the rest of the popup shows.
		if(bIncubator)
		{
			Transform btn = PopupMyDinoScroll.FindChild("PopupDinoOwnerBtn");
			btn.gameObject.SetActiveRecursively(false);
		}
		// The coroutine runs on this MonoBehaviour, so it stops if this object is disabled or
		// destroyed.
		StartCoroutine(DoDino(1));
	}
	
	public virtual  void SetInCubatorbtn (int index){
		// Builds names such as "incubator1btn" to find the button, then updates it through
		// SetImage(1, index, 1).
		var _btnNameText = "incubator" + index +"btn";
		Transform _btnLine = PopupIncubator.FindChild(_btnNameText);
		UIButton _gachapon = (UIButton)_btnLine.GetComponent("UIButton");
		SetImage(1,index,1);
	}
		
	public virtual  void SetIncubatorHide (){
		long _endTime ;
		_endTime = sGameDB.GetIncubateTime(0) - sGameDB.GetTime();
		// A time label is hidden once its slot's end time is at or before the current time; it is
		// left alone while time remains.
		if(0>=_endTime)
		{
			Transform _btnLine = PopupIncubator.FindChild("TimeLabel0");
			_btnLine.gameObject.SetActiveRecursively(false);
		}
		_endTime = sGameDB.GetIncubateTime(1) - sGameDB.GetTime();
		if(0>=_endTime )	
		{
			Transform _btn1Line = PopupIncubator.FindChild("TimeLabel1");
			_btn1Line.gameObject.SetActiveRecursively(false);
		}
		_endTime = sGameDB.GetIncubateTime(2) - sGameDB.GetTime();
		if(0>=_endTime)
		{
			Transform _btn3Line = PopupIncubator.FindChild("TimeLabel2");
			_btn3Line.gameObject.SetActiveRecursively(false);
		}
		
		// Unlike the time labels above, all six "incubatorNNbtn" and "incubatorNNNbtn" objects are
		// deactivated unconditionally.
		for(int i = 0; i < 3; i++)
		{
				var btnNametres = "incubator" + i + i + "btn";
				Transform _btnResLine = PopupIncubator.FindChild(btnNametres);
				_btnResLine.gameObject.SetActiveRecursively(false);
				var btnNametimes = "incubator" + i + i + i + "btn";
				Transform _btnTimeLine = PopupIncubator.FindChild(btnNametimes);
				_btnTimeLine.gameObject.SetActiveRecursively(false);
		}
	}
}
