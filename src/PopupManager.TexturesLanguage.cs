/*
 * Polls whether card textures have arrived for five card lists (store, owned dinos, deco, food,
 * facility) and puts them onto each list item's image button, and it also builds the
 * language-choice popup. The only state shared between polls is the bTextureLoading flag on each
 * DinoCardData, which is set true once a card has been handled. Each IsCheckTexture method first
 * counts cards whose flag is still false. If none are left, it hides the loading popup and stops.
 * Otherwise it fills ready cards only while its scroll popup is visible, then schedules itself
 * again through sTimer. The language popup's two buttons each set a language, hide the popup and
 * start the tutorial.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Runs the poll for ButtonManagerScript.DinoCardGroup. The method keeps calling itself every
	/// 500 ms until every card in the group is marked, so the loading popup stays up while any card
	/// is still pending.
	/// </summary>
	public virtual void IsCheckTextureDinoStore()
	{
		cArrangeObjectInfo arrangeObjectInfo = null;
		DinoCardData dinoCardData = null;
		int objIndex = -1;
		UIButton button = null;
		UIListItemContainer container = null;
		int pendingCount = 0;
		// The first pass only counts unmarked cards. For example, 3 cards with 1 marked gives
		// pendingCount 2, so the poll goes on; with all 3 marked it gives 0, and the poll ends
		// here.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoCardGroup);
		while (enumerator.MoveNext())
		{
			DictionaryEntry item = (DictionaryEntry)enumerator.Current;
			object value = item.Value;
			if (!(value is DinoCardData))
			{
				// Entries that are not already DinoCardData are converted through the Boo runtime
				// before the cast below.
				value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
			}
			dinoCardData = (DinoCardData)value;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
			if (!dinoCardData.bTextureLoading)
			{
				pendingCount = checked(pendingCount + 1);
			}
		}
		// An empty group also counts as zero pending, so an empty list ends the poll and hides the
		// loading popup at once.
		if (pendingCount <= 0)
		{
			if (PopupLoading.gameObject.active == true)
			{
				PopupLoading.gameObject.SetActiveRecursively(false);
			}
			return;
		}
		// When the scroll popup is hidden, no card is filled, but the reschedule at the end still
		// runs. Polling therefore continues until the popup is shown again and the cards get
		// marked.
		if (PopupDinoScroll.gameObject.active == true)
		{
			IEnumerator fillEnumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoCardGroup);
			while (fillEnumerator.MoveNext())
			{
				DictionaryEntry item = (DictionaryEntry)fillEnumerator.Current;
				object value = item.Value;
				if (!(value is DinoCardData))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
				}
				dinoCardData = (DinoCardData)value;
				UnityScript.Lang.UnityRuntimeServices.Update(fillEnumerator, item);
				objIndex = dinoCardData.iObjindex;
				if (dinoCardData != null && !dinoCardData.bTextureLoading)
				{
					arrangeObjectInfo = scDataTable.GetArrangeObjectInfo(objIndex);
					// A card with no arrange info is skipped and stays unmarked. That keeps it
					// pending and the timer running.
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arrangeObjectInfo, null))
					{
						continue;
					}
					// Only entries whose iLoadCardTex equals 2 are applied. Any other value leaves
					// the card unmarked, so it is checked again on the next tick.
					if (arrangeObjectInfo.iLoadCardTex == 2)
					{
						container = dinoCardData.item;
						// If the card has no list item, it is still marked as handled below, so it
						// is not retried.
						if ((bool)container)
						{
							button = (UIButton)container.GetElement("DinoImage");
							if ((bool)arrangeObjectInfo.tCardTexture)
							{
								// Style 0 keeps full width at 0.7 height, style 2 keeps full
								// height at 0.7 width, and any other style uses full size.
								if (arrangeObjectInfo.iTextureStyle == 0)
								{
									button.transform.localScale = new Vector3(1f, 0.7f, 1f);
								}
								else if (arrangeObjectInfo.iTextureStyle == 2)
								{
									button.transform.localScale = new Vector3(0.7f, 1f, 1f);
								}
								else
								{
									button.transform.localScale = new Vector3(1f, 1f, 1f);
								}
								button.renderer.material.mainTexture = arrangeObjectInfo.tCardTexture;
							}
							else
							{
								// When the info exists but holds no texture, the button is shrunk
								// to 0.2 by 0.3 instead of being left blank, and the card is still
								// marked.
								button.transform.localScale = new Vector3(0.2f, 0.3f, 1f);
							}
						}
						// Marking the card removes it from the pending count, which is what lets
						// the poll eventually stop.
						dinoCardData.bTextureLoading = true;
					}
				}
			}
		}
		// The next check runs after 500 ms. The chain only ends through the early return when
		// nothing is pending.
		sTimer.SetDelay(500L, new ArgCallback((UnityScript.Lang.Array)new PopupManager[] { this }, delegate
		{
			IsCheckTextureDinoStore();
		}));
	}

	/// <summary>
	/// Runs the same poll for the owned-dino list, DinoMyCardGroup, gated on PopupMyDinoScroll. The
	/// differences from the store version are noted below.
	/// </summary>
	public virtual void IsCheckTextureMyDino()
	{
		cArrangeObjectInfo arrangeObjectInfo = null;
		DinoCardData dinoCardData = null;
		int objIndex = -1;
		UIButton button = null;
		UIListItemContainer container = null;
		int pendingCount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoMyCardGroup);
		while (enumerator.MoveNext())
		{
			DictionaryEntry item = (DictionaryEntry)enumerator.Current;
			object value = item.Value;
			if (!(value is DinoCardData))
			{
				value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
			}
			dinoCardData = (DinoCardData)value;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
			if (!dinoCardData.bTextureLoading)
			{
				pendingCount = checked(pendingCount + 1);
			}
		}
		if (pendingCount <= 0)
		{
			if (PopupLoading.gameObject.active == true)
			{
				PopupLoading.gameObject.SetActiveRecursively(false);
			}
			return;
		}
		if (PopupMyDinoScroll.gameObject.active == true)
		{
			IEnumerator fillEnumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoMyCardGroup);
			while (fillEnumerator.MoveNext())
			{
				DictionaryEntry item = (DictionaryEntry)fillEnumerator.Current;
				object value = item.Value;
				if (!(value is DinoCardData))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
				}
				dinoCardData = (DinoCardData)value;
				UnityScript.Lang.UnityRuntimeServices.Update(fillEnumerator, item);
				objIndex = dinoCardData.iObjindex;
				if (!dinoCardData.bTextureLoading)
				{
					arrangeObjectInfo = scDataTable.GetArrangeObjectInfo(objIndex);
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arrangeObjectInfo, null))
					{
						// Unlike the store poll, a missing arrange info stops the whole pass.
						// Later cards in this pass are left for the next tick.
						break;
					}
					if (arrangeObjectInfo.iLoadCardTex == 2)
					{
						container = dinoCardData.item;
						// The list item is used without checking it first, unlike the store poll.
						button = (UIButton)container.GetElement("DinoImage");
						if ((bool)arrangeObjectInfo.tCardTexture)
						{
							if (arrangeObjectInfo.iTextureStyle == 0)
							{
								button.transform.localScale = new Vector3(1f, 0.7f, 1f);
							}
							else if (arrangeObjectInfo.iTextureStyle == 2)
							{
								button.transform.localScale = new Vector3(0.7f, 1f, 1f);
							}
							else
							{
								button.transform.localScale = new Vector3(1f, 1f, 1f);
							}
							button.renderer.material.mainTexture = arrangeObjectInfo.tCardTexture;
						}
						else
						{
							button.transform.localScale = new Vector3(0.2f, 0.3f, 1f);
						}
						dinoCardData.bTextureLoading = true;
					}
				}
			}
		}
		sTimer.SetDelay(500L, new ArgCallback((UnityScript.Lang.Array)new PopupManager[] { this }, delegate
		{
			IsCheckTextureMyDino();
		}));
	}

	/// <summary>
	/// Runs the same poll for DinoDecoCardGroup, gated on PopupDecoScroll. The image element here
	/// is "etcImage", and the texture is set before the scale.
	/// </summary>
	public virtual void IsCheckTextureDeco()
	{
		cArrangeObjectInfo arrangeObjectInfo = null;
		DinoCardData dinoCardData = null;
		int objIndex = -1;
		UIButton button = null;
		UIListItemContainer container = null;
		int pendingCount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoDecoCardGroup);
		while (enumerator.MoveNext())
		{
			DictionaryEntry item = (DictionaryEntry)enumerator.Current;
			object value = item.Value;
			if (!(value is DinoCardData))
			{
				value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
			}
			dinoCardData = (DinoCardData)value;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
			if (!dinoCardData.bTextureLoading)
			{
				pendingCount = checked(pendingCount + 1);
			}
		}
		if (pendingCount <= 0)
		{
			if (PopupLoading.gameObject.active == true)
			{
				PopupLoading.gameObject.SetActiveRecursively(false);
			}
			return;
		}
		if (PopupDecoScroll.gameObject.active == true)
		{
			IEnumerator fillEnumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoDecoCardGroup);
			while (fillEnumerator.MoveNext())
			{
				DictionaryEntry item = (DictionaryEntry)fillEnumerator.Current;
				object value = item.Value;
				if (!(value is DinoCardData))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
				}
				dinoCardData = (DinoCardData)value;
				UnityScript.Lang.UnityRuntimeServices.Update(fillEnumerator, item);
				objIndex = dinoCardData.iObjindex;
				if (!dinoCardData.bTextureLoading)
				{
					arrangeObjectInfo = scDataTable.GetArrangeObjectInfo(objIndex);
					if (arrangeObjectInfo.iLoadCardTex == 2)
					{
						container = dinoCardData.item;
						button = (UIButton)container.GetElement("etcImage");
						if ((bool)arrangeObjectInfo.tCardTexture)
						{
							button.renderer.material.mainTexture = arrangeObjectInfo.tCardTexture;
							// Styles 0 and other values both use full scale. Only style 2 gets a
							// narrowed, taller image.
							if (arrangeObjectInfo.iTextureStyle == 0)
							{
								button.transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if (arrangeObjectInfo.iTextureStyle == 2)
							{
								button.transform.localScale = new Vector3(0.7f, 1.3f, 1f);
								// Style 2 also moves the image within its item, so this case
								// changes position as well as size.
								button.transform.localPosition = new Vector3(0f, 0.7787466f, -0.19f);
							}
							else
							{
								button.transform.localScale = new Vector3(1f, 1f, 1f);
							}
						}
						else
						{
							button.transform.localScale = new Vector3(0.2f, 0.3f, 1f);
						}
						dinoCardData.bTextureLoading = true;
					}
				}
			}
		}
		sTimer.SetDelay(500L, new ArgCallback((UnityScript.Lang.Array)new PopupManager[] { this }, delegate
		{
			IsCheckTextureDeco();
		}));
	}

	/// <summary>
	/// Runs the same poll for DinoFoodCardGroup, gated on PopupFoodScroll. Loaded textures always
	/// get full scale here, whatever iTextureStyle holds.
	/// </summary>
	public virtual void IsCheckTextureFood()
	{
		cArrangeObjectInfo arrangeObjectInfo = null;
		DinoCardData dinoCardData = null;
		int objIndex = -1;
		UIButton button = null;
		UIListItemContainer container = null;
		int pendingCount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoFoodCardGroup);
		while (enumerator.MoveNext())
		{
			DictionaryEntry item = (DictionaryEntry)enumerator.Current;
			object value = item.Value;
			if (!(value is DinoCardData))
			{
				value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
			}
			dinoCardData = (DinoCardData)value;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
			if (!dinoCardData.bTextureLoading)
			{
				pendingCount = checked(pendingCount + 1);
			}
		}
		if (pendingCount <= 0)
		{
			if (PopupLoading.gameObject.active == true)
			{
				PopupLoading.gameObject.SetActiveRecursively(false);
			}
			return;
		}
		if (PopupFoodScroll.gameObject.active == true)
		{
			IEnumerator fillEnumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoFoodCardGroup);
			while (fillEnumerator.MoveNext())
			{
				DictionaryEntry item = (DictionaryEntry)fillEnumerator.Current;
				object value = item.Value;
				if (!(value is DinoCardData))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
				}
				dinoCardData = (DinoCardData)value;
				UnityScript.Lang.UnityRuntimeServices.Update(fillEnumerator, item);
				objIndex = dinoCardData.iObjindex;
				if (!dinoCardData.bTextureLoading)
				{
					arrangeObjectInfo = scDataTable.GetArrangeObjectInfo(objIndex);
					if (arrangeObjectInfo.iLoadCardTex == 2)
					{
						container = dinoCardData.item;
						button = (UIButton)container.GetElement("etcImage");
						if ((bool)arrangeObjectInfo.tCardTexture)
						{
							button.renderer.material.mainTexture = arrangeObjectInfo.tCardTexture;
							button.transform.localScale = new Vector3(1f, 1f, 1f);
						}
						else
						{
							button.transform.localScale = new Vector3(0.2f, 0.3f, 1f);
						}
						dinoCardData.bTextureLoading = true;
					}
				}
			}
		}
		sTimer.SetDelay(500L, new ArgCallback((UnityScript.Lang.Array)new PopupManager[] { this }, delegate
		{
			IsCheckTextureFood();
		}));
	}

	/// <summary>
	/// Runs the same poll for DinoFacCardGroup, gated on PopupFacScroll. Loaded textures always get
	/// full scale, the same as the food poll.
	/// </summary>
	public virtual void IsCheckTextureFac()
	{
		cArrangeObjectInfo arrangeObjectInfo = null;
		DinoCardData dinoCardData = null;
		int objIndex = -1;
		UIButton button = null;
		UIListItemContainer container = null;
		int pendingCount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoFacCardGroup);
		while (enumerator.MoveNext())
		{
			DictionaryEntry item = (DictionaryEntry)enumerator.Current;
			object value = item.Value;
			if (!(value is DinoCardData))
			{
				value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
			}
			dinoCardData = (DinoCardData)value;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
			if (!dinoCardData.bTextureLoading)
			{
				pendingCount = checked(pendingCount + 1);
			}
		}
		if (pendingCount <= 0)
		{
			if (PopupLoading.gameObject.active == true)
			{
				PopupLoading.gameObject.SetActiveRecursively(false);
			}
			return;
		}
		if (PopupFacScroll.gameObject.active == true)
		{
			IEnumerator fillEnumerator = UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoFacCardGroup);
			while (fillEnumerator.MoveNext())
			{
				DictionaryEntry item = (DictionaryEntry)fillEnumerator.Current;
				object value = item.Value;
				if (!(value is DinoCardData))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(DinoCardData));
				}
				dinoCardData = (DinoCardData)value;
				UnityScript.Lang.UnityRuntimeServices.Update(fillEnumerator, item);
				objIndex = dinoCardData.iObjindex;
				if (!dinoCardData.bTextureLoading)
				{
					arrangeObjectInfo = scDataTable.GetArrangeObjectInfo(objIndex);
					if (arrangeObjectInfo.iLoadCardTex == 2)
					{
						container = dinoCardData.item;
						button = (UIButton)container.GetElement("etcImage");
						if ((bool)arrangeObjectInfo.tCardTexture)
						{
							button.renderer.material.mainTexture = arrangeObjectInfo.tCardTexture;
							button.transform.localScale = new Vector3(1f, 1f, 1f);
						}
						else
						{
							button.transform.localScale = new Vector3(0.2f, 0.3f, 1f);
						}
						dinoCardData.bTextureLoading = true;
					}
				}
			}
		}
		sTimer.SetDelay(500L, new ArgCallback((UnityScript.Lang.Array)new PopupManager[] { this }, delegate
		{
			IsCheckTextureFac();
		}));
	}

	/// <summary>
	/// Builds the language popup from the PopupLang field and binds its buttons. It must run before
	/// PopupLang is shown, because the field holds the source object until this call.
	/// </summary>
	public virtual void StartPopupLang()
	{
		// The field is overwritten with the new instance, so later uses of PopupLang refer to the
		// copy, not the source.
		PopupLang = (Transform)Object.Instantiate(PopupLang);
		UIButton button = null;
		// Passing true also finds buttons on inactive children, so buttons are bound even if parts
		// of the popup start hidden.
		Component[] buttons = PopupLang.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < buttons.Length; i = checked(i + 1))
		{
			button = (UIButton)buttons[i];
			if ((bool)button)
			{
				button.scriptWithMethodToInvoke = this;
				string name = button.name;
				// CYesBtn selects Korean and CNoBtn selects English. Buttons with any other name
				// get only the script target and no delegate.
				if (name == "CYesBtn")
				{
					button.SetValueChangedDelegate(delegate
					{
						SetInvokePopupKorBtn();
					});
				}
				else if (name == "CNoBtn")
				{
					button.SetValueChangedDelegate(delegate
					{
						SetInvokePopupEngBtn();
					});
				}
			}
		}
		// The popup stays hidden after setup until other code shows it.
		PopupLang.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Language is set before the tutorial starts, so the tutorial runs in the chosen language.
	/// </summary>
	public virtual void SetInvokePopupKorBtn()
	{
		scMultiLanguage.init_Kor();
		PopupLang.gameObject.SetActiveRecursively(false);
		scTutorial.StartTutorial();
	}

	/// <summary>
	/// Mirrors the Korean handler with English. The popup is hidden before the tutorial starts.
	/// </summary>
	public virtual void SetInvokePopupEngBtn()
	{
		scMultiLanguage.init_Eng();
		PopupLang.gameObject.SetActiveRecursively(false);
		scTutorial.StartTutorial();
	}

	public virtual void Main()
	{
	}
}
