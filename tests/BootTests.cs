using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void Boot_RegistersTheDeviceThenAuthenticatesTheStoredDevice()
	{
		int validated = 0, authenticated = 0;
		Action onValidated = () => validated++, onAuthenticated = () => authenticated++;
		GameOperations.OnSessionValidated += onValidated;
		GameOperations.OnAccountAuthenticated += onAuthenticated;
		var server = StartServer();
		try {
			Boot();
			var account = AuthManager.AuthConfig.AccountGuid;
			Assert.NotEqual(Guid.Empty, account);
			Assert.Equal((1, 0), (validated, authenticated));
			Assert.Equal("Sample Player", Account.DisplayName);

			MainMenu.Hide();
			Account.Reset();
			Boot();
			Assert.Equal((1, 1), (validated, authenticated));
			Assert.Equal(account, AuthManager.accountGuid);
			Assert.Equal("Sample Player", Account.DisplayName);
		}
		finally {
			GameOperations.OnSessionValidated -= onValidated;
			GameOperations.OnAccountAuthenticated -= onAuthenticated;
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
		server.OutputDataReceived += (s, e) => {
			if (e.Data != null && e.Data.Contains("listening")) {
				listening.Set();
			}
		};
		server.BeginOutputReadLine();
		if (!listening.Wait(TimeSpan.FromSeconds(30))) {
			server.Kill();
			Assert.Fail("The server stand-in did not start.");
		}
		Environment.SetEnvironmentVariable(ServerInfo.PortVariable, port.ToString());
		return server;
	}

	/// <summary>Runs the boot scene's frames, with real time for the socket, until the main menu opens.</summary>
	static void Boot()
	{
		var scene = new GameObject("ManagerInit");
		scene.AddComponent<ManagerInit>();
		var clock = Stopwatch.StartNew();
		while (MainMenu.ActiveInstance == null && clock.Elapsed.TotalSeconds < 30) {
			PlayerLoop.Step(0.02f);
			Thread.Sleep(20);
		}
		UnityEngine.Object.DestroyImmediate(scene);
		Assert.NotNull(Open<MainMenu>());
	}
}
