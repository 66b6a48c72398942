/*
 * Boots the game client end to end against a separately started server process and checks how the
 * server's game-validation answer decides what the client shows or sends. StartServer launches the
 * server and publishes its port through an environment variable. Boot then creates the init object
 * and steps frames until the main menu opens. RunUntil is the shared wait loop for both, and the
 * first test's finally block undoes the shared process, environment and static-event state so that
 * later tests start clean.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void Boot_RegistersTheDeviceThenAuthenticatesTheStoredDevice()
	{
		// Counters and the captured failure message are filled by static event handlers, so they
		// must be detached in the finally block or they would keep counting in other tests.
		int validated = 0, authenticated = 0;
		string loginFailure = null;
		Action onValidated = () => validated++, onAuthenticated = () => authenticated++;
		Action<AccountServerResponseCode, string> onLoginFailed = (code, message) => loginFailure = message;
		GameOperations.OnSessionValidated += onValidated;
		GameOperations.OnAccountAuthenticated += onAuthenticated;
		GameOperations.OnAccountAuthenticationFailed += onLoginFailed;
		var server = StartServer();
		try {
			// The first boot finds no stored device, so it registers one: the session is validated
			// once and no account is authenticated yet, giving (1, 0).
			var scene = Boot();
			var account = AuthManager.AuthConfig.AccountGuid;
			Assert.NotEqual(Guid.Empty, account);
			Assert.Equal((1, 0), (validated, authenticated));
			Assert.Equal("Sample Player", Account.DisplayName);

			// The shipped data answers the hero pool and the alliance; it holds no user account.
			Assert.Equal(new[] { 1, 2 }, Account.GetCharacterPool(1));
			GameOperations.RequestAllianceData();
			GameOperations.RequestAuthenticateUser("player@example.com", "secret");
			// Both requests are answered asynchronously over the socket, so frames are stepped
			// until the alliance has arrived and the login has failed.
			RunUntil(() => Account.Alliance != null && loginFailure != null);
			Assert.Contains(Account.AccountID, Account.Alliance.Members.Keys);
			Assert.Equal("No user accounts on this server", loginFailure);
			UnityEngine.Object.DestroyImmediate(scene);

			// Closing the menu and resetting the account make the second boot start from a cold
			// client that keeps only the stored device guid.
			MainMenu.Hide();
			Account.Reset();
			UnityEngine.Object.DestroyImmediate(Boot());
			// The stored guid now authenticates instead of registering, so the counts become (1,
			// 1) and the guid is unchanged.
			Assert.Equal((1, 1), (validated, authenticated));
			Assert.Equal(account, AuthManager.accountGuid);
			Assert.Equal("Sample Player", Account.DisplayName);
		}
		finally {
			GameOperations.OnSessionValidated -= onValidated;
			GameOperations.OnAccountAuthenticated -= onAuthenticated;
			GameOperations.OnAccountAuthenticationFailed -= onLoginFailed;
			// Clearing the port variable keeps later tests from connecting to a server that is
			// about to be killed.
			Environment.SetEnvironmentVariable(ServerInfo.PortVariable, null);
			server.Kill();
			server.WaitForExit();
		}
	}

	[Fact]
	public void GameValidation_CurrentOnlineGameStartsAuthentication()
	{
		Receive(GameServerOps.GameValidation, new ValidateGameResponseModel { GameVersion = ManagerInit.GameVersionCode, MetadataVersion = 7 });

		Assert.Equal(7, GameOperations.ExpectedMetadataVersion);
		Assert.Equal(GameRunningState.DeviceRegistration, Game.CurrentState);
		SentOne(GameClientOps.RequestDeviceRegistration);
	}

	/// <summary>
	/// A newer server version shows the outdated screen whether or not the system is offline; only
	/// the current version while offline shows the maintenance modal.
	/// </summary>
	[Theory]
	[InlineData(ManagerInit.GameVersionCode + 1, false, true)]
	[InlineData(ManagerInit.GameVersionCode + 1, true, true)]
	[InlineData(ManagerInit.GameVersionCode, true, false)]
	public void GameValidation_OutdatedOrOfflineShowsItsScreenAndSendsNothing(int version, bool offline, bool outdated)
	{
		Receive(GameServerOps.GameValidation, new ValidateGameResponseModel { GameVersion = version, SystemOffline = offline });

		Assert.Equal(outdated, Open<OutdatedAppMenu>() != null);
		Assert.Equal(!outdated, Open<ModalSystemMaintenance>() != null);
		Assert.Empty(Sent());
	}

	/// <summary>Starts the server stand-in on a free loopback port with its own data folder.</summary>
	static Process StartServer()
	{
		// Binding to port 0 makes the OS choose a free port, which is read back and released so
		// the server can bind to it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "--port", port.ToString(), "--data", Path.Combine(AppContext.BaseDirectory, "data") }) {
			info.ArgumentList.Add(arg);
		}
		var server = Process.Start(info);
		var listening = new ManualResetEventSlim();
		// The server counts as ready once any stdout line contains "listening"; reading begins
		// only after the handler is attached, so no line is missed.
		server.OutputDataReceived += (s, e) => {
			if (e.Data != null && e.Data.Contains("listening")) {
				listening.Set();
			}
		};
		server.BeginOutputReadLine();
		// After 30 seconds without that line the process is killed before the test fails, so no
		// orphan server is left running.
		if (!listening.Wait(TimeSpan.FromSeconds(30))) {
			server.Kill();
			Assert.Fail("The server stand-in did not start.");
		}
		Environment.SetEnvironmentVariable(ServerInfo.PortVariable, port.ToString());
		return server;
	}

	/// <summary>Runs the boot scene's frames until the main menu opens; returns the scene.</summary>
	static GameObject Boot()
	{
		var scene = new GameObject("ManagerInit");
		scene.AddComponent<ManagerInit>();
		RunUntil(() => MainMenu.ActiveInstance != null);
		Assert.NotNull(Open<MainMenu>());
		return scene;
	}

	/// <summary>Runs frames, with real time for the socket, until done or 30 s have passed.</summary>
	static void RunUntil(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		// On timeout the loop just returns; the caller's following assertions report the failure.
		// Each pass advances 0.02 s of game time and sleeps 20 ms so socket traffic can arrive.
		while (!done() && clock.Elapsed.TotalSeconds < 30) {
			PlayerLoop.Step(0.02f);
			Thread.Sleep(20);
		}
	}
}
