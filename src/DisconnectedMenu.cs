/*
 * Shown when the connection drops: opening it hides the wait screen and unloads the current
 * battle, and its buttons either reset networking and close the menu or quit the application.
 * Passing true to Display differs from the other menus here, which pass false.
 */
using UnityEngine;

public class DisconnectedMenu : UI_Menu {

	// Singleton
	public static DisconnectedMenu ActiveInstance = null;

    // Private Vars
    bool isReady = true;

	#region " Methods"
	
	// external methods
	public static void Show() {
		
		if (ActiveInstance != null)
			return;

		Display ("DisconnectedMenu", true);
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

        ModalWaitScreen.Hide();
        
        ActiveInstance = this;

        isReady = true;

        // unload battle
        BattleManager.Unload();
    }

	void Reconnect()
    {
        // Cleared first so further taps are ignored while networking resets and the menu closes.
        isReady = false;

        SoundManager.ExecuteSoundEvent("ModalMenuClick");
        
		Game.ResetNetworking();
		
		Close();
	}

    void ResetReady()
    {
        isReady = true;
    }

    public void OnReconnectTapped()
    {
        if (!isReady)
            return;

        Reconnect();
    }

    public void OnCloseTapped()
    {
        if (!isReady)
            return;
        
        Application.Quit();
    }

	#endregion

}
