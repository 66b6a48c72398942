using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;
using UnityEngine;

/// <summary>
/// The loaded battle of BattleSystem.CurrentBattle. Instance exists from Init until Unload. The
/// battle's server events wait in EventQueue in the order they arrived.
/// </summary>
public class BattleManager
{
	public static BattleManager Instance;

	/// <summary>
	/// Set once the server reports that every client has loaded the battle's assets.
	/// </summary>
	public bool AllClientsReady;

	public readonly Queue<BattleEvent> EventQueue = new Queue<BattleEvent>();

	/// <summary>
	/// Health changes of characters that were made outside this client, applied to this battle.
	/// </summary>
	public readonly List<PersistedCharacterHealthModification> HealthModifications = new List<PersistedCharacterHealthModification>();

	/// <summary>
	/// Accounts played by the bot, by account ID. Set before or during the battle.
	/// </summary>
	static readonly Dictionary<int, bool> botModeAccounts = new Dictionary<int, bool>();

	/// <summary>
	/// Loads the battle of BattleSystem.CurrentBattle, replacing any battle still loaded.
	/// </summary>
	public static void Init()
	{
		Instance = new BattleManager();
		BattleSystem.BoostsConsumedLocally.Clear();
		if (BattleSystem.CurrentBattle != null && BattleSystem.CurrentBattle.BattleData != null) {
			Debug.LogFormat("Battle loaded [{0}]", BattleSystem.CurrentBattle.BattleData.BattleType);
		}
	}

	public static void Unload()
	{
		Instance = null;
	}

	public static void SetBotModeForAccount(int accountId, bool botMode)
	{
		botModeAccounts[accountId] = botMode;
	}

	public static bool IsBotModeForAccount(int accountId)
	{
		bool botMode;
		return botModeAccounts.TryGetValue(accountId, out botMode) && botMode;
	}

	/// <summary>
	/// Events that arrive while no battle is loaded have nothing to act on and are dropped.
	/// </summary>
	public static void EnqueueBattleEvent(BattleEvent bEvent)
	{
		if (Instance == null) {
			Debug.LogWarningFormat("Battle event [{0}] dropped: no battle loaded.", bEvent.EventType);
			return;
		}
		Instance.EventQueue.Enqueue(bEvent);
	}

	public void ApplyHealthModification(PersistedCharacterHealthModification modification)
	{
		HealthModifications.Add(modification);
	}
}
