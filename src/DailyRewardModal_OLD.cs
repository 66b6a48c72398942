/*
 * Older daily reward flow built on spinning slot cards with one paid reroll. Awake subscribes to
 * the options-received event, builds one slot per reward option and runs the intro, which chains
 * into SpinSequence. That sequence starts the slots with staggered delays, waits until every slot
 * reports it has spun, then offers the reroll button or, after a reroll, a follow-up text.
 * Confirming a reroll deducts 25 gems and requests new options, whose arrival starts the spin
 * again.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TorlaNex.MightAndMayhem.Client.Models;

public class DailyRewardModal_OLD : UI_Menu
{
	//Singleton
	public static DailyRewardModal_OLD ActiveInstance = null;
	public static bool AllReady = false;
	
	//Components
	public Image Background;
	public GameObject Content;
	public LocalizedText Info;
	public LocalizedText PickOneText;
	public GameObject SlotContainer;
	public GameObject SlotTemplate;
	public GameObject RerollButton;
	
	// bool to keep track of reroll
	bool hasRerolled = false;
	
	#region " Methods" 
	
	// external methods
	public static void Show()
	{
		if(ActiveInstance != null)
			return;
		
		Display("DailyRewardModal",false);
	}
	
	public static void Hide()
	{
		if(ActiveInstance == null)
			return;
		
		ActiveInstance.Close();
	}
	
	// Base methods
	protected override void Awake () 
	{
		base.Awake();
		
		ActiveInstance = this;
		
		// Paired with the removal in OnDestroy so the static event stops calling into this menu
		// once it is gone.
		GameOperations.OnDailyRewardOptionsReceived += OnDailyRewardOptionsReceived;

		SlotTemplate.SetActive(false);
		RerollButton.SetActive(false);
		
		RebuildSlots();
		
		Info.alpha = 0f;
		Info.SetText(5159);
		
		DisplayUtils.SetAlpha(Background, 0f);
		
		Content.transform.localPosition = Vector3.up * (Screen.height*2);
		
		StartCoroutine(IntroSequence());
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		GameOperations.OnDailyRewardOptionsReceived -= OnDailyRewardOptionsReceived;
	}
	
	void RebuildSlots()
	{
		DestroyImmediateChildren(SlotContainer, false);
		
		// With zero options no slots are built, and SpinSequence then finds none and finishes
		// right away.
		for(int i=0;i<Account.account.DailyRewardOptions.Count;i++)
		{
			AddSlotNode(i);
		}
	}
	
	void AddSlotNode(int index)
	{
		GameObject cObject = Instantiate(SlotTemplate);
		cObject.SetActive(true);
		
		// set transform values
		Transform cTransform = cObject.transform;
		Transform rTransform = SlotTemplate.transform;
		cTransform.SetParent(rTransform.parent);
		cTransform.localPosition = rTransform.localPosition;
		cTransform.localScale = rTransform.localScale;
		
		// save index
		cObject.SetId(index);
		
	}
	
	IEnumerator IntroSequence()
	{
		
		// fade in
		LeanTween.alpha(Background.gameObject, 0.5f, 0.25f);
		
		yield return new WaitForSeconds(0.2f);
		
		LeanTween.moveLocal(Content, Vector3.zero, 0.3f).setEase(LeanTweenType.easeOutCubic);
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(SpinSequence());
	}
	
	IEnumerator SpinSequence()
	{
		
		// no input
		AllReady = false;
		
		yield return null;
		
        // start cards
        ModalDailyReward_SlotNode[] slots = SlotContainer.GetComponentsInChildren<ModalDailyReward_SlotNode>();
		
		// Delays step by 0.25 s, e.g. three slots start at 0.25, 0.5 and 0.75 s.
		float del = 0.25f;
		
        foreach (ModalDailyReward_SlotNode slot in slots)
        {
            slot.Reset(del);
			del += 0.25f;
        }
		
        yield return null;
		
		// wait till done
        while (slots.Any(slot => !slot.hasSpun))
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(0.25f);
		
		// Only one reroll is offered: after it the button stays hidden and the info text changes
		// instead.
		if(hasRerolled)
		{
			// set text
			Info.SetText(5161);
			
			LeanTween.punchScale(Info.gameObject,0.2f,0.5f);
		}
		else
		{
			Info.alpha = 0;
			
			RerollButton.SetActive(true);
			
			LeanTween.punchScale(RerollButton,0.2f,1f);
		}
		
		AllReady = true;
		
	}
	
	IEnumerator CloseSequence()
	{
		
		// move container down
		LeanTween.moveLocal(Content, Vector3.up * (Screen.height*-2), 0.3f).setEase(LeanTweenType.easeInCubic);
		
		yield return new WaitForSeconds(0.2f);
		
		// fade out
		LeanTween.alpha(Background.gameObject, 0f, 0.25f);
		
		yield return new WaitForSeconds(0.3f);
		
		Close();
		
	}
	
	public void SpinningHasStarted()
	{
		Info.alpha = 1;
	}
	
	public void RewardSelected()
	{
		RerollButton.SetActive(false);
	}
	
	// callback events
	void OnDailyRewardOptionsReceived()
	{
		StartCoroutine(SpinSequence());
	}
	
	// ui events
	public void OnRerollTapped()
	{
		// if not enough gems, show alert
		if(Account.Gems < 25)
		{
			ModalPushAlert.ShowAlert(Localization.GetString(2385,DisplayUtils.GetCurrencyIcon(CurrencyTypes.Gems)));
			return;
		}

		// show modal to confirm
		Dictionary<string,System.Action> actions = new Dictionary<string, System.Action>();
		actions.Add(Localization.GetString(Localization.CommonStrings.Yes), OnRerollPurchaseConfirmed);
		// No has no action attached.
		actions.Add(Localization.GetString(Localization.CommonStrings.No), null);

		ModalAlert.ShowAlert(Localization.GetString(Localization.CommonStrings.Are_you_sure), Localization.GetString(5160), actions);
	}
	
	void OnRerollPurchaseConfirmed()
	{	
		// Checked again at confirmation time, since the first check ran before the dialog opened.
		if(Account.Gems < 25)
		{
			ModalPushAlert.ShowAlert(Localization.GetString(2385,DisplayUtils.GetCurrencyIcon(CurrencyTypes.Gems)));
			return;
		}
		
		hasRerolled = true;
		
		RerollButton.SetActive(false);
		
		// Gems are deducted locally before the server request, and the analytics entry records the
		// same -25.
		Account.Gems -= 25;
		
		Analytics.EGGLog("daily_reward_reroll",-25);
		
		// tell game to reroll
		GameOperations.RequestDailyRewardReroll();
	}
	
	#endregion
}
