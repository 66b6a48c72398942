/*
 * Shows a brief toast for one daily quest: its title plus either a completion text or its
 * description with progress out of target. Show stores the quest id in a static field that Awake
 * later reads; if a modal can't be shown yet, ShowDelayed is registered with the alert manager to
 * run once CanDisplayModal passes. The toast slides in, holds, slides out and closes itself,
 * clearing PopupAlertActive when destroyed.
 */
using UnityEngine;
using System;
using TorlaNex.MightAndMayhem.Client.Data;

public class DailyQuestProgressAlert : UI_Menu
{
	// Components
	public GameObject Container;
	public LocalizedText Title;
	public LocalizedText Description;

    public static int DailyQuestId = 0;

    #region " Methods"

    // external methods
    public static void Show(int id)
    {
        // Skips the alert when this stored preference exists and isn't 1; a missing key lets it
        // through.
        if (PlayerPrefs.HasKey("s_ga") && PlayerPrefs.GetFloat("s_ga") != 1f)
            return;

        // Unknown quest ids are dropped here, since Awake indexes the dictionary directly.
        if (!GameMetadata.DailyQuests.ContainsKey(id))
            return;

        DailyQuestId = id;

        if (!DisplayUtils.CanDisplayModal())
        {
            AlertManager.RegisterConditionalEvent(DisplayUtils.CanDisplayModal, ShowDelayed);

            return;
        }

        ShowDelayed(null);
    }

    public static void ShowDelayed(object obj)
    {
        DisplayUtils.PopupAlertActive = true;
        Display("DailyQuestProgressAlert",false);
    }

    // Base methods
    protected override void Awake()
    {
        base.Awake();

        DailyQuest quest = GameMetadata.DailyQuests[DailyQuestId];
        DailyQuestData data = Account.DailyQuests.Find(q =>
        {
            return q.ID == DailyQuestId;
        });


        Title.SetText(quest.TitleId);

        if (data.Progress >= quest.TargetValue)
        {
            Description.SetText(2261);
        }
        else
        {
            Description.SetText("{0} <color=#aaddffff>({1}/{2})</color>", Localization.GetString(quest.DescriptionId), data.Progress, quest.TargetValue);
        }

        LeanTween.moveLocalY(Container, -20f, 0.2f).setEase(LeanTweenType.easeOutCubic);
        // This tween is delayed 2 s, so after the 0.2 s slide to -20 the toast rests about 1.8 s
        // before moving to -120 and closing.
        LeanTween.moveLocalY(Container, -120f, 0.2f).setEase(LeanTweenType.easeOutCubic).setDelay(2f).setOnComplete(TweenCompleted);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        DisplayUtils.PopupAlertActive = false;
     
    }

    public void TweenCompleted()
    {
        Close();
    }

    #endregion

}
