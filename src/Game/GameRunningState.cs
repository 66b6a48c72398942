/// <summary>
/// The boot states that Game.TransitionGameState carries out. Startup is the state before the
/// first transition.
/// </summary>
public enum GameRunningState
{
	Startup,
	DeviceRegistration,
	LoginScreen,
	GameMetadataLoad,
	FatalException
}
