using System;
using UnityEngine;

/// <summary>
/// Runs the boot chain: connects to the game server named by ServerInfo, validates the game and
/// carries out each GameRunningState that the server ops enter. A lost or failed connection shows
/// DisconnectedMenu, whose reconnect calls ResetNetworking.
/// </summary>
public static class Game
{
	public static GameRunningState CurrentState { get; private set; }

	/// <summary>
	/// The kind of device this client runs on, sent with validation and device registration.
	/// </summary>
	public static int DeviceTypeID
	{
		get { return (int)SystemInfo.deviceType; }
	}

	static bool subscribed;

	public static void Start()
	{
		CurrentState = GameRunningState.Startup;
		if (!subscribed) {
			GameOperationsManager.OnConnected += OnConnected;
			GameOperationsManager.OnConnectionFailed += OnConnectionFailed;
			GameOperationsManager.OnConnectionLost += OnConnectionLost;
			subscribed = true;
		}

		Connect();
	}

	/// <summary>
	/// The frame step of the game's network: dispatches the server ops and sends the queued ones.
	/// </summary>
	public static void Update()
	{
		GameOperationsManager.Update();
	}

	static void Connect()
	{
		ServerInfo serverInfo = ServerInfo.Load();
		Debug.LogFormat("Connecting to game server [{0}:{1}]", serverInfo._instanceServer, serverInfo._instancePort);
		GameOperationsManager.Connect(serverInfo);
	}

	/// <summary>
	/// Drops the current connection and connects again; the boot chain restarts with game
	/// validation once connected.
	/// </summary>
	public static void ResetNetworking()
	{
		GameOperationsManager.Disconnect();
		Connect();
	}

	static void OnConnected()
	{
		Debug.Log("Connected to game server. Validating game.");
		GameOperations.RequestGameValidation();
	}

	static void OnConnectionFailed(Exception error)
	{
		Debug.LogErrorFormat("Connection to game server failed: {0}", error != null ? error.Message : "unknown error");
		DisconnectedMenu.Show();
	}

	static void OnConnectionLost(Exception error)
	{
		Debug.LogWarningFormat("Connection to game server lost{0}", error != null ? ": " + error.Message : ".");
		DisconnectedMenu.Show();
	}

	public static void TransitionGameState(GameRunningState state)
	{
		Debug.LogFormat("Game state [{0}] -> [{1}]", CurrentState, state);
		CurrentState = state;

		switch (state) {
			case GameRunningState.DeviceRegistration:
				GameOperations.RequestRegisterDevice();
				break;
			case GameRunningState.GameMetadataLoad:
				// The account is requested once the metadata has arrived (GameMetadataServerOp).
				GameOperations.RequestGameMetadata();
				break;
			case GameRunningState.LoginScreen:
				// No login screen exists: the state waits for a GameOperations.RequestAuthenticateUser call.
				Debug.Log("Waiting for user login.");
				break;
			case GameRunningState.FatalException:
				Debug.LogError("Fatal error in the boot chain. Closing the connection.");
				GameOperationsManager.Disconnect();
				break;
		}
	}
}
