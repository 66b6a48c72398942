/*
 * Checks two subsystems against real assets and real sockets. The first is the sprite map, which
 * serves sprites by name from loaded modules. The second is the TCP client, which connects to the
 * instance server over IPv4 and falls back to the relay. Socket tests bind listeners to loopback
 * on port 0 so the OS picks a free port, and every wait is bounded by Timeout. The client is reset
 * and the listener stopped in finally blocks, so a failing assertion still releases the sockets.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class AssetAndNetworkTests : GameTest
{
	/// <summary>
	/// Upper bound for every wait on accept, connect and data. A hang then fails the test instead
	/// of blocking the run.
	/// </summary>
	static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

	#region Sprites

	[Fact]
	public void SpriteMap_GivesTheModuleSpriteOrTheNullSprite()
	{
		SpriteMap.Init();

		Assert.Equal("Gems", SpriteMap.GetSprite("Gems").name);
		Assert.Equal("Tokens", SpriteMap.GetSprite("Tokens").name);
		// A name found in no module yields the map's shared nullSprite, whose name is "null".
		Assert.Same(SpriteMap.Instance.nullSprite, SpriteMap.GetSprite("Crowns"));
		Assert.Equal("null", SpriteMap.GetSprite("Crowns").name);
	}

	[Fact]
	public void SpriteMap_UnloadedModulesAreLoadedAgain()
	{
		SpriteMap.Init();
		var gold = SpriteMap.GetSprite("Gold");

		// Unloading Currency with true and asking again loads the module anew, so a different
		// Sprite object named Gold comes back. The same happens after UnloadAllSprites.
		SpriteMap.UnloadSpriteModule("Currency", true);
		var reloaded = SpriteMap.GetSprite("Gold");
		SpriteMap.UnloadAllSprites(true);

		Assert.Equal("Gold", reloaded.name);
		Assert.NotSame(gold, reloaded);
		Assert.NotSame(reloaded, SpriteMap.GetSprite("Gold"));
	}

	[Fact]
	public void SpriteMapModule_GetsAddsUpdatesAndRemovesByName()
	{
		// Instantiate makes a clone, so AddOrUpdate, Remove and Clear change the copy rather than
		// the asset that Resources.Load returned.
		var module = UnityEngine.Object.Instantiate(Resources.Load<SpriteMapModule>("UI/Prefabs/Assets/SpriteMapModule_Currency"));
		var gold = new Sprite { name = "Gold" };
		var gems = new Sprite { name = "Gems" };

		Assert.Equal("Gold", module["Gold"].name);
		// A missing name yields the module's sprite keyed "empty", not null.
		Assert.Equal("empty", module.GetSprite("Crowns").name);
		module.AddOrUpdate("Gold", gold);
		module.AddOrUpdate("Gems", gems);
		Assert.Same(gold, module.GetSprite("Gold"));
		Assert.Same(gems, module["Gems"]);
		Assert.Equivalent(new[] { "empty", "Gold", "Gems", "Orbs", "Dust", "Tokens" }, module.Keys);
		Assert.Contains(gold, module.Values);

		Assert.True(module.Remove("Gems"));
		Assert.False(module.ContainsKey("Gems"));
		Assert.Equal("empty", module.GetSprite("Gems").name);

		// Remove, Add, the indexer and Clear also reach the sprites behind Keys, Values and Count.
		Assert.DoesNotContain("Gems", module.Keys);
		var crowns = new Sprite { name = "Crowns" };
		var newGold = new Sprite { name = "Gold" };
		module.Add("Crowns", crowns);
		Assert.Contains("Crowns", module.Keys);
		module["Gold"] = newGold;
		// Removing Gems leaves five names and adding Crowns makes six. Assigning Gold through the
		// indexer replaces the entry rather than adding one.
		Assert.Equal(6, module.Count);
		Assert.Contains(newGold, module.Values);
		module.Clear();
		Assert.False(module.ContainsKey("Gold"));
	}

	#endregion

	#region TCP client

	/// <summary>
	/// Clones the loaded ServerInfo and overwrites the instance and relay hosts and ports. A test
	/// can then aim the client at its own listener without changing the shared asset.
	/// </summary>
	static ServerInfo Server(string instance, int instancePort, string relay, int relayPort)
	{
		var info = UnityEngine.Object.Instantiate(ServerInfo.Load());
		info._instanceServer = instance;
		info._instancePort = instancePort;
		info._relayServer = relay;
		info._relayPort = relayPort;
		return info;
	}

	static int Port(TcpListener listener)
	{
		// Reads back the port the OS chose for a listener started on port 0.
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	/// <summary>Connects a client as the game does and returns the listener's side of it.</summary>
	static Socket Connect(iTcpNetworkClient client, ServerInfo server, TcpListener listener)
	{
		// The accept starts only after BeginConnect returns. The incoming connection waits in the
		// listener's backlog until it is accepted, and both the accept and OnConnectComplete must
		// finish within Timeout.
		var connected = new ManualResetEventSlim();
		client.OnConnectComplete += state => connected.Set();
		client.BeginConnect(server);
		var accept = listener.AcceptSocketAsync();
		Assert.True(accept.Wait(Timeout), "no connection arrived");
		Assert.True(connected.Wait(Timeout), "OnConnectComplete not raised");
		return accept.Result;
	}

	[Fact]
	public void TcpClient_ConnectsOverIPv4SendsReceivesAndDisconnects()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var client = new iTcpNetworkClient();
		var received = new MemoryStream();
		var gotData = new ManualResetEventSlim();
		int disconnects = 0, errors = 0;
		// TCP may deliver the bytes in pieces. Chunks are therefore appended under a lock, and the
		// event is set once all three bytes have arrived.
		client.OnDataReceived += (buffer, offset, count) => {
			lock (received) {
				received.Write(buffer, offset, count);
				if (received.Length >= 3) {
					gotData.Set();
				}
			}
		};
		client.OnDisconnected += state => Interlocked.Increment(ref disconnects);
		client.OnNetworkClientError += e => Interlocked.Increment(ref errors);
		try {
			using (var peer = Connect(client, Server("localhost", Port(listener), "localhost", 0), listener)) {
				// The listener is bound to IPv4 loopback, so the client's socket must belong to
				// InterNetwork.
				Assert.Equal(AddressFamily.InterNetwork, client.ClientSocket.AddressFamily);
				client.Start();

				// Offset 1 and count 3 must send only 1, 2 and 3, skipping the leading 9.
				client.Send(new byte[] { 9, 1, 2, 3 }, 1, 3);
				var sent = new byte[3];
				// ReadTimeout keeps ReadExactly from blocking forever if the bytes never come.
				var stream = new NetworkStream(peer) { ReadTimeout = 10000 };
				stream.ReadExactly(sent);
				Assert.Equal(new byte[] { 1, 2, 3 }, sent);

				peer.Send(new byte[] { 4, 5, 6 });
				Assert.True(gotData.Wait(Timeout));
				lock (received) {
					Assert.Equal(new byte[] { 4, 5, 6 }, received.ToArray());
				}

				client.Disconnect();
				// The receive that was pending ends quietly: one disconnect, no error.
				Thread.Sleep(200);
				Assert.Equal((1, 0), (disconnects, errors));
				Assert.False(client.Connected);
				// A read returning 0 shows that the peer saw the connection close.
				Assert.Equal(0, stream.Read(sent, 0, 3));
			}
		}
		finally {
			client.Reset();
			listener.Stop();
		}
	}

	[Fact]
	public void TcpClient_FallsBackToTheIPv6RelayWhenIPv4Fails()
	{
		// Only the IPv6 relay attempt reports OnConnectError, so the error shows that the fall-back ran.
		// Both ports are closed (loopback only), so the relay attempt fails too.
		var closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		// Starting and stopping a listener yields a port that was free and is now closed.
		int closedPort = Port(closed);
		closed.Stop();
		var client = new iTcpNetworkClient();
		var failed = new ManualResetEventSlim();
		client.OnConnectError += e => failed.Set();
		try {
			// The instance and the relay both point at the closed port, so every attempt fails.
			client.BeginConnect(Server("localhost", closedPort, "localhost", closedPort));
			Assert.True(failed.Wait(Timeout), "the relay attempt reported no error");
			Assert.False(client.Connected);
		}
		finally {
			client.Reset();
		}
	}

	#endregion
}
