/*
 * Presents the daily reward as a row of five nodes and claims it when the player taps. Show opens
 * it at most once per server day. Awake builds the nodes, hides the info text and backdrop, and
 * parks the content off screen before IntroSequence animates it in and sets the static AllReady
 * flag. A tap clears AllReady, starts the close sequence, fades the backdrop and then requests the
 * reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TorlaNex.MightAndMayhem.Client.Data;

public class DailyRewardModal : UI_Menu
{
	//Singleton
	public static DailyRewardModal ActiveInstance = null;
	public static bool AllReady = false;
	
	//Components
	public Image Background;
	public GameObject Content;
	public LocalizedText Info;
    public GameObject RewardContainer;
    public GameObject RewardNode;

	#region " Methods" 
	
	// external methods
	public static void Show()
	{
		if(ActiveInstance != null)
			return;

		// Comparing dates drops the time of day, so a reward claimed at 23:00 blocks another until
		// the server date changes.
		if (Account.account.LastDailyReward.Date >= ServerTime.Now.Date)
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

        RewardNode.SetActive(false);
        BuildNodes();

        Info.alpha = 0f;
        
        DisplayUtils.SetAlpha(Background, 0f);
		
		Content.transform.localPosition = Vector3.up * (Screen.height*2);

        StartCoroutine(IntroSequence());
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

	}
	
	void BuildNodes()
	{
		DestroyImmediateChildren(RewardContainer, false);
		
        // Indexes run 1 to 5; each node gets its index together with the account's current reward
        // id.
        for (int i = 1; i <= 5; i++)
        {
            AddRewardNode(i, Account.account.CurrentDailyRewardId);
        }
	}
	
	void AddRewardNode(int index, int currentRewardId)
	{
		// The template is kept inactive, so each copy is activated and placed under the template's
		// parent with its local position and scale.
		GameObject cObject = Instantiate(RewardNode);
		cObject.SetActive(true);
        
		// set transform values
		Transform cTransform = cObject.transform;
		Transform rTransform = RewardNode.transform;
		cTransform.SetParent(rTransform.parent);
        cTransform.localPosition = rTransform.localPosition;
		cTransform.localScale = rTransform.localScale;
		
		// save index
		cObject.SetId(index);
		
		ModalDailyReward_Node node = cTransform.GetComponent<ModalDailyReward_Node>();

        node.SetNodeValues(index, currentRewardId);
		
	}
	
	IEnumerator IntroSequence()
	{
        AllReady = false;
		
		// fade in
		LeanTween.alpha(Background.gameObject, 0.6f, 0.25f);
		
		yield return new WaitForSeconds(0.2f);
		
		LeanTween.moveLocal(Content, Vector3.zero, 0.3f).setEase(LeanTweenType.easeOutCubic);
		
		yield return new WaitForSeconds(0.5f);

        // Counting the earlier waits, input opens only after about 1.25 s plus a frame.
        yield return null;

        yield return new WaitForSeconds(0.25f);

        Info.alpha = 1;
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
	
	public void RewardSelected()
	{
		StartCoroutine(CloseSequence());
	}

    /// <summary>
    /// RewardSelected starts the slide-out on the active instance while this routine fades the
    /// backdrop faster alongside it; the request goes out 0.15 s later.
    /// </summary>
    IEnumerator SelectReward_Routine()
    {

        if (ActiveInstance != null)
        {
            ActiveInstance.RewardSelected();
        }

        LeanTween.alpha(Background.gameObject, 0f, 0.1f);

        yield return new WaitForSeconds(0.15f);

        GameOperations.RequestDailyReward(0);

    }

    public void OnTapped()
    {
        if (!AllReady)
            return;

		// Cleared at once so a second tap can't start another request.
		AllReady = false;
		
		StartCoroutine(SelectReward_Routine());

    }
	
	#endregion
}
