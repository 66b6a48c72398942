using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using Xunit;

// The game is static-heavy: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh data folder, the test metadata and account loaded through the game's
/// own GameMetadata.Load and Account.LoadAccountData, and no queued ops or open screens left over.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly string dataFolder = Path.Combine(AppContext.BaseDirectory, "TestData");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		GameOperationsManager.Disconnect();
		GameMetadata.Load(Read<GameMetadataModel>("metadata.json"));
		Account.LoadAccountData(Read<FullAccountData>("account.json"));
		GameOperationsManager.DequeueClientOps();
	}

	public void Dispose()
	{
		CloseScreens();
		Account.Reset();
		GameOperationsManager.Disconnect();
		PlayerLoop.Step(0f);
	}

	protected static T Read<T>(string file)
	{
		return OpSerializer<T>.Deserialize(File.ReadAllBytes(Path.Combine(dataFolder, file)));
	}

	/// <summary>The client ops that would leave now, in send order.</summary>
	protected static List<ClientOperationItem> Sent()
	{
		return GameOperationsManager.DequeueClientOps();
	}

	/// <summary>The one op of this kind that would leave now.</summary>
	protected static ClientOperationItem SentOne(GameClientOps op)
	{
		return Assert.Single(Sent(), o => o.op == op);
	}

	protected static T Data<T>(ClientOperationItem item)
	{
		return OpSerializer<T>.Deserialize(item.data);
	}

	/// <summary>A server op arriving: dispatched through GameOperationsManager's table.</summary>
	protected static void Receive<T>(GameServerOps op, T data)
	{
		GameOperationsManager.Dispatch(new ServerOperationItemModel { op = op, data = OpSerializer<T>.Serialize(data) });
	}

	protected static void Frames(float seconds, float frame = 0.05f)
	{
		for (float t = 0; t < seconds; t += frame) {
			PlayerLoop.Step(frame);
		}
	}

	protected static CharacterData Hero(int index)
	{
		return Account.account.CHaracters[index];
	}

	/// <summary>The screen of this type that is open now (its ActiveInstance), or null.</summary>
	protected static T Open<T>() where T : UI_Menu
	{
		var field = typeof(T).GetField("ActiveInstance", BindingFlags.Public | BindingFlags.Static);
		var menu = (T)field.GetValue(null);
		return menu != null ? menu : null;
	}

	/// <summary>Taps the option of the open alert.</summary>
	protected static void Tap(string label)
	{
		Open<ModalAlert>().OnOptionTapped(label);
		PlayerLoop.Step(0f);
	}

	/// <summary>Destroys every screen still open, so the next test starts with none.</summary>
	static void CloseScreens()
	{
		foreach (var type in typeof(UI_Menu).Assembly.GetTypes().Where(t => typeof(UI_Menu).IsAssignableFrom(t))) {
			var field = type.GetField("ActiveInstance", BindingFlags.Public | BindingFlags.Static);
			var menu = field != null ? field.GetValue(null) as UnityEngine.Object : null;
			if (menu != null) {
				UnityEngine.Object.DestroyImmediate(((Component)menu).gameObject);
			}
		}
	}
}
