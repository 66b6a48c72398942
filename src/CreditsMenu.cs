/*
 * Shows a credits panel over a dimmed backdrop, with buttons that open web pages and a close
 * button. Awake registers the singleton, hides the backdrop and parks the content off screen, then
 * OpenSequence fades and slides it in. The isReady flag is false during either animation, so taps
 * are ignored until the panel has settled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditsMenu : UI_Menu {

    public GameObject Background;
	public GameObject Content;

	// Singleton
	public static CreditsMenu ActiveInstance = null;

    // Private Vars
    bool isReady = false;

	#region " Methods"
	
	// external methods
	public static void Show() {
		
		// Only one credits panel can exist, so a repeat call is a no-op.
		if (ActiveInstance != null)
			return;

		Display ("CreditsMenu", false);
	}
	
	public static void Hide() {
		
		if (ActiveInstance == null)
			return;

        ActiveInstance.Close();
	}

    // Base methods
    protected override void Awake()
    {
        base.Awake();

        ActiveInstance = this;

        DisplayUtils.SetUIObjectOpacity(Background, 0f);

		// Starts two screen heights above its resting point so OpenSequence can slide it down to
		// the origin.
		Content.transform.localPosition = Vector3.up * (Screen.height * 2);

		StartCoroutine(OpenSequence());

    }

    IEnumerator OpenSequence()
    {
		
		// no input
		isReady = false;
		
		// fade in
		LeanTween.alpha(Background, 0.75f, 0.25f);
		
		// The 0.2 s wait is shorter than the 0.25 s fade, so the slide begins while the backdrop
		// is still fading in.
		yield return new WaitForSeconds(0.2f);
		
		LeanTween.moveLocal(Content, Vector3.zero, 0.3f).setEase(LeanTweenType.easeOutCubic);

        yield return new WaitForSeconds(0.3f);

        isReady = true;

    }

    IEnumerator CloseSequence()
    {

        isReady = false;

		// move container down
		LeanTween.moveLocal(Content, Vector3.up * (Screen.height * -2), 0.3f).setEase(LeanTweenType.easeInCubic);
		
		yield return new WaitForSeconds(0.2f);

		// fade out
		LeanTween.alpha(Background, 0f, 0.25f);
		
		yield return new WaitForSeconds(0.3f);
		
		// Returns the player to the settings menu before this panel closes itself.
		SettingsMenu.Show();
		
		Close();

    }

    public void OnEULATapped()
    {
        // Each link button is ignored until OpenSequence has finished.
        if (!isReady)
            return;

        DisplayUtils.OpenURL("http://www.torlanex.com/terms_might.html");
    }

	public void OnLegalTapped() {
	
		if(!isReady)
			return;
		
		DisplayUtils.OpenURL("http://www.torlanex.com/terms_might.html");
	}

    public void OnPrivacyTapped()
    {
        if (!isReady)
            return;

        DisplayUtils.OpenURL("http://www.torlanex.com/privacypolicy.html");
    }

    public void OnGeorgiaTapped()
    {
        if (!isReady)
            return;

        DisplayUtils.OpenURL("http://www.tourgeorgiafilm.com");
    }

    public void OnEGGTapped()
    {
        if (!isReady)
            return;

        DisplayUtils.OpenURL("https://gamesgroup.eu/");
    }

    public void OnCloseTapped()
    {
        if (!isReady)
            return;

        SoundManager.ExecuteSoundEvent("MenuClick");

        StartCoroutine(CloseSequence());
    }

	#endregion

}
