using System;
using UnityEngine;

/// <summary>
/// The game server's address, a setting asset in Resources (ServerInfo.json). The instance server
/// is tried over IPv4 first, the relay over IPv6 after it.
/// </summary>
public class ServerInfo : ScriptableObject
{
	public const string path = "ServerInfo";

	/// <summary>
	/// When set, this environment variable replaces both ports, e.g. for a server stand-in
	/// started on another port.
	/// </summary>
	public const string PortVariable = "GAME_SERVER_PORT";

	public string _instanceServer;
	public int _instancePort;
	public string _relayServer;
	public int _relayPort;

	public static ServerInfo Load()
	{
		var info = Resources.Load(path, typeof(ServerInfo)) as ServerInfo;
		int port;
		var portSetting = Environment.GetEnvironmentVariable(PortVariable);
		if (!string.IsNullOrEmpty(portSetting) && int.TryParse(portSetting, out port)) {
			info._instancePort = port;
			info._relayPort = port;
		}
		return info;
	}
}
