using System;
using System.Collections.Generic;
using System.IO;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;

/// <summary>
/// Carries the ops between GameOperations and the server. Client ops wait in a queue per priority
/// and leave on the frame step (Update) while connected. Bytes from the socket arrive on socket
/// threads: they are copied and framed there, and the whole ops wait under a lock until the frame
/// step dispatches them on the main thread through the one table below.
/// </summary>
public static class GameOperationsManager
{
	#region Connection events (raised on the frame step)

	public static event Action OnConnected;
	public static event Action<Exception> OnConnectionFailed;
	public static event Action<Exception> OnConnectionLost;

	#endregion

	enum InboundKind { Op, Connected, ConnectFailed, Lost }

	class Inbound
	{
		public InboundKind kind;
		public ServerOperationItemModel sop;
		public Exception error;
	}

	static readonly object sync = new object();
	static iTcpNetworkClient client;
	static OpFrameReader reader;
	static readonly Queue<Inbound> inbound = new Queue<Inbound>();
	static readonly Queue<ClientOperationItem>[] outbound = CreateOutboundQueues();

	/// <summary>
	/// True from the frame step that reports the connection until it is lost or closed.
	/// </summary>
	public static bool IsConnected { get; private set; }

	static Queue<ClientOperationItem>[] CreateOutboundQueues()
	{
		var queues = new Queue<ClientOperationItem>[Enum.GetValues(typeof(GameOpPriorities)).Length];
		for (int i = 0; i < queues.Length; i++) {
			queues[i] = new Queue<ClientOperationItem>();
		}
		return queues;
	}

	#region Client ops

	public static void EnqueueClient(ClientOperationItem item)
	{
		lock (sync) {
			outbound[(int)item.priority].Enqueue(item);
		}
	}

	/// <summary>
	/// Takes every queued client op out, realtime first, FIFO within a priority. The frame step
	/// sends what this returns.
	/// </summary>
	public static List<ClientOperationItem> DequeueClientOps()
	{
		var items = new List<ClientOperationItem>();
		lock (sync) {
			foreach (var queue in outbound) {
				while (queue.Count > 0) {
					items.Add(queue.Dequeue());
				}
			}
		}
		return items;
	}

	static void SendQueuedClientOps()
	{
		iTcpNetworkClient current;
		lock (sync) {
			current = client;
		}
		if (!IsConnected || current == null) {
			return;
		}
		var items = DequeueClientOps();
		if (items.Count == 0) {
			return;
		}

		// All frames of one step go out in one send, so their order on the wire is the queue order.
		var stream = new MemoryStream();
		foreach (var item in items) {
			var frame = OpFrame.Encode((int)item.op, item.data);
			stream.Write(frame, 0, frame.Length);
		}
		var bytes = stream.ToArray();
		current.Send(bytes, 0, bytes.Length);
	}

	#endregion

	#region Connection

	/// <summary>
	/// Closes any current connection and starts a new one. The result is reported on a later
	/// frame step through OnConnected or OnConnectionFailed.
	/// </summary>
	public static void Connect(ServerInfo serverInfo)
	{
		Disconnect();

		var c = new iTcpNetworkClient();
		lock (sync) {
			client = c;
			reader = new OpFrameReader();
		}
		c.OnConnectComplete += state => {
			if (!IsCurrent(c)) {
				return;
			}
			Post(c, InboundKind.Connected, null);
			c.Start();
		};
		c.OnConnectError += e => Post(c, InboundKind.ConnectFailed, e);
		c.OnNetworkClientError += e => Post(c, InboundKind.Lost, e);
		c.OnDisconnected += state => Post(c, InboundKind.Lost, null);
		c.OnDataReceived += (buffer, offset, count) => Receive(c, buffer, offset, count);
		c.BeginConnect(serverInfo);
	}

	/// <summary>
	/// Closes the connection on purpose: no connection-lost is reported for it. Queued server ops
	/// and unsent client ops of the old connection are dropped.
	/// </summary>
	public static void Disconnect()
	{
		iTcpNetworkClient old;
		lock (sync) {
			old = client;
			client = null;
			reader = null;
			inbound.Clear();
			foreach (var queue in outbound) {
				queue.Clear();
			}
		}
		IsConnected = false;
		if (old != null) {
			old.Reset();
		}
	}

	static bool IsCurrent(iTcpNetworkClient c)
	{
		lock (sync) {
			return client == c;
		}
	}

	/// <summary>
	/// Runs on socket threads. A failure or loss ends the connection, so only the first one of a
	/// connection is reported.
	/// </summary>
	static void Post(iTcpNetworkClient c, InboundKind kind, Exception error)
	{
		lock (sync) {
			if (client != c) {
				return;
			}
			if (kind != InboundKind.Connected) {
				client = null;
				reader = null;
			}
			inbound.Enqueue(new Inbound { kind = kind, error = error });
		}
	}

	/// <summary>
	/// Runs on the socket's receive thread with the client's shared buffer: the bytes are copied
	/// into the frame reader before returning.
	/// </summary>
	static void Receive(iTcpNetworkClient c, byte[] buffer, int offset, int count)
	{
		lock (sync) {
			if (client != c) {
				return;
			}
			reader.Append(buffer, offset, count);
			int op;
			byte[] data;
			while (reader.TryRead(out op, out data)) {
				inbound.Enqueue(new Inbound {
					kind = InboundKind.Op,
					sop = new ServerOperationItemModel { op = (GameServerOps)op, data = data }
				});
			}
		}
	}

	#endregion

	#region Frame step

	/// <summary>
	/// The frame step: reports connection changes and dispatches the server ops in the order they
	/// arrived, then sends the queued client ops.
	/// </summary>
	public static void Update()
	{
		while (true) {
			Inbound next;
			lock (sync) {
				if (inbound.Count == 0) {
					break;
				}
				next = inbound.Dequeue();
			}

			switch (next.kind) {
				case InboundKind.Op:
					Dispatch(next.sop);
					break;
				case InboundKind.Connected:
					IsConnected = true;
					if (OnConnected != null) {
						OnConnected();
					}
					break;
				case InboundKind.ConnectFailed:
					IsConnected = false;
					if (OnConnectionFailed != null) {
						OnConnectionFailed(next.error);
					}
					break;
				case InboundKind.Lost:
					IsConnected = false;
					if (OnConnectionLost != null) {
						OnConnectionLost(next.error);
					}
					break;
			}
		}

		SendQueuedClientOps();
	}

	/// <summary>
	/// Runs the handler of the op. As in a Unity frame, an exception in one handler is logged and
	/// the next op still runs.
	/// </summary>
	public static void Dispatch(ServerOperationItemModel sop)
	{
		Action<ServerOperationItemModel> handler;
		if (!handlers.TryGetValue(sop.op, out handler)) {
			Debug.LogWarningFormat("No handler for server op [{0}]", sop.op);
			return;
		}
		try {
			handler(sop);
		}
		catch (Exception e) {
			Debug.LogException(e);
		}
	}

	#endregion

	#region Handler table

	static readonly Dictionary<GameServerOps, Action<ServerOperationItemModel>> handlers = new Dictionary<GameServerOps, Action<ServerOperationItemModel>> {
		// Boot and authentication
		{ GameServerOps.GameValidation, GameOperations.GameValidationServerOp },
		{ GameServerOps.AccountAuthenticated, GameOperations.AccountAuthenticatedServerOp },
		{ GameServerOps.AccountAuthenticationFailed, GameOperations.AccountAuthenticationFailedServerOp },
		{ GameServerOps.AccountRegistered, GameOperations.AccountRegisteredServerOp },
		{ GameServerOps.AccountRegistrationFailed, GameOperations.AccountRegistrationFailedServerOp },
		{ GameServerOps.SessionValidationCompleted, GameOperations.SessionValidationCompletedServerOp },
		{ GameServerOps.SessionValidationFailed, GameOperations.SessionValidationFailedServerOp },
		{ GameServerOps.DeviceRegistered, GameOperations.DeviceRegisteredServerOp },
		{ GameServerOps.DeviceRegistrationFailed, GameOperations.DeviceRegistrationFailedServerOp },
		{ GameServerOps.GameMetadata, GameOperations.GameMetadataServerOp },
		{ GameServerOps.AccountData, GameOperations.AccountDataServerOp },
		{ GameServerOps.ForcedDisconnect, GameOperations.ForcedDisconnectServerOp },

		// Account
		{ GameServerOps.EmailVerified, GameOperations.EmailVerifiedServerOp },
		{ GameServerOps.EmailChanged, GameOperations.EmailChangedServerOp },
		{ GameServerOps.FacebookConnected, GameOperations.FacebookConnectedServerOp },
		{ GameServerOps.DisplayNameSet, GameOperations.DisplayNameSetServerOp },
		{ GameServerOps.GemsModified, GameOperations.GemsModifiedServerOp },
		{ GameServerOps.GoldModified, GameOperations.GoldModifiedServerOp },
		{ GameServerOps.OrbsModified, GameOperations.OrbsModifiedServerOp },
		{ GameServerOps.DustModified, GameOperations.DustModifiedServerOp },
		{ GameServerOps.TrophiesModified, GameOperations.TrophiesModifiedServerOp },

		// Characters and castle
		{ GameServerOps.CharacterUpgraded, GameOperations.CharacterUpgradedServerOp },
		{ GameServerOps.CharacterModified, GameOperations.CharacterModifiedServerOp },
		{ GameServerOps.CharacterAdded, GameOperations.CharacterAddedServerOp },
		{ GameServerOps.CharacterCrateOpened, GameOperations.CharacterCrateOpenedServerOp },
		{ GameServerOps.CharacterCratesReceived, GameOperations.CharacterCratesReceivedServerOp },
		{ GameServerOps.CastleUpgraded, GameOperations.CastleUpgradedServerOp },

		// Daily quests and rewards
		{ GameServerOps.DailyQuestProgressModified, GameOperations.DailyQuestProgressModifiedServerOp },
		{ GameServerOps.DailyQuestCompleted, GameOperations.DailyQuestCompletedServerOp },
		{ GameServerOps.DailyQuestRewardReceived, GameOperations.DailyQuestRewardReceivedServerOp },
		{ GameServerOps.DailyQuestsReceived, GameOperations.DailyQuestsReceivedServerOp },
		{ GameServerOps.DailyRewardOptionsReceived, GameOperations.DailyRewardOptionsReceivedServerOp },

		// Leaderboards
		{ GameServerOps.LeaderboardData, GameOperations.LeaderboardDataServerOp },
		{ GameServerOps.AllianceLeaderboard, GameOperations.AllianceLeaderboardServerOp },

		// Messages
		{ GameServerOps.Announcement, GameOperations.AnnouncementServerOp },
		{ GameServerOps.SystemMessage, GameOperations.SystemMessageServerOp },
		{ GameServerOps.SystemMailbox, GameOperations.SystemMailboxServerOp },
		{ GameServerOps.SystemMessageOpened, GameOperations.SystemMessageOpenedServerOp },

		// Alliances
		{ GameServerOps.AllianceData, GameOperations.AllianceDataServerOp },
		{ GameServerOps.AllianceRewardAvailable, GameOperations.AllianceRewardAvailableServerOp },
		{ GameServerOps.AllianceRewardReceived, GameOperations.AllianceRewardReceivedServerOp },

		// Battle and duels
		{ GameServerOps.StartBattle, GameOperations.StartBattleServerOp },
		{ GameServerOps.ReceiveBattleEvent, GameOperations.ReceiveBattleEventServerOp },
		{ GameServerOps.BattleResults, GameOperations.BattleResultsServerOp },
		{ GameServerOps.AllBattleAssetsLoaded, GameOperations.AllBattleAssetsLoaded },
		{ GameServerOps.BattleCanceled, GameOperations.BattleCanceled },
		{ GameServerOps.ReceiveBattleEnded, GameOperations.ReceiveBattleEndedServerOp },
		{ GameServerOps.TerminateBattle, GameOperations.TerminateBattleOps },
		{ GameServerOps.NotifyCharactersDamaged, GameOperations.NotifyCharactersDamagedServerOp },
		{ GameServerOps.DuelRequested, GameOperations.DuelRequested },
		{ GameServerOps.DuelRequestAccepted, GameOperations.DuelRequestAccepted },
		{ GameServerOps.DuelRequestRejected, GameOperations.DuelRequestRejected },
		{ GameServerOps.DuelCanceled, GameOperations.DuelCanceled }
	};

	#endregion
}
