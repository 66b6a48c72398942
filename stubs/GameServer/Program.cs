// Stand-in for the game server: a plain loopback TCP server speaking the client's frames
// ([int32 length][int32 op][data], see OpFrame). It answers what the boot chain needs and the
// alliance from the JSON files of its data folder, and logs every other op it receives. It applies
// no game rules.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;

public static class Program
{
	static string dataFolder;

	/// <summary>
	/// Usage: GameServer [--port N] [--data FOLDER]. The port defaults to GAME_SERVER_PORT, else
	/// to the client's ServerInfo setting; the data folder to the data folder beside the program.
	/// </summary>
	public static int Main(string[] args)
	{
		// The client's own setting (src/Resources/ServerInfo.json, copied beside this program), with
		// GAME_SERVER_PORT applied by ServerInfo.Load.
		int port = ServerInfo.Load()._instancePort;
		dataFolder = Path.Combine(AppContext.BaseDirectory, "data");
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--port") {
				port = int.Parse(args[i + 1]);
			}
			else if (args[i] == "--data") {
				dataFolder = Path.GetFullPath(args[i + 1]);
			}
			else {
				Console.Error.WriteLine("Usage: GameServer [--port N] [--data FOLDER]");
				return 2;
			}
		}

		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Log("Game server stand-in listening on {0}, data from {1}", listener.LocalEndpoint, dataFolder);

		while (true) {
			var socket = listener.AcceptSocket();
			Task.Run(() => Serve(socket));
		}
	}

	static void Serve(Socket socket)
	{
		var remote = socket.RemoteEndPoint;
		Log("Client connected: {0}", remote);
		var reader = new OpFrameReader();
		var buffer = new byte[8192];
		try {
			while (true) {
				int count = socket.Receive(buffer);
				if (count == 0) {
					break;
				}
				reader.Append(buffer, 0, count);
				int op;
				byte[] data;
				while (reader.TryRead(out op, out data)) {
					Handle(socket, (GameClientOps)op, data);
				}
			}
		}
		catch (Exception e) {
			Log("Connection {0} error: {1}", remote, e.Message);
		}
		finally {
			socket.Close();
		}
		Log("Client disconnected: {0}", remote);
	}

	static void Handle(Socket socket, GameClientOps op, byte[] data)
	{
		Log("<- {0} {1}", op, Decode(data));
		switch (op) {
			case GameClientOps.ValidateGame:
				Send(socket, GameServerOps.GameValidation, ReadData<ValidateGameResponseModel>("validation.json"));
				break;

			case GameClientOps.RequestDeviceRegistration: {
				var request = OpSerializer<DeviceRegistrationRequestModel>.Deserialize(data);
				// A registered device gets a new account of its own.
				Send(socket, GameServerOps.DeviceRegistered, new AuthSessionResponseModel {
					SessionGuid = Guid.NewGuid(),
					AccountGuid = Guid.NewGuid(),
					DeviceGuid = request.DeviceGuid
				});
				break;
			}

			case GameClientOps.RequestUserAuthentication: {
				var request = OpSerializer<AuthenticateUserRequestModel>.Deserialize(data);
				// The device authentication (stored device and account, no email or social login)
				// succeeds; there are no user accounts, so an email or social login fails.
				if (request != null && request.DeviceGuid != Guid.Empty && request.AccountGuid != Guid.Empty && string.IsNullOrEmpty(request.Email)) {
					Send(socket, GameServerOps.AccountAuthenticated, new AuthSessionResponseModel {
						SessionGuid = Guid.NewGuid(),
						AccountGuid = request.AccountGuid,
						DeviceGuid = request.DeviceGuid
					});
				}
				else {
					Send(socket, GameServerOps.AccountAuthenticationFailed, new AuthErrorResponseModel {
						ErrorCode = AccountServerResponseCode.ServerError,
						ResponseMessage = "No user accounts on this server"
					});
				}
				break;
			}

			case GameClientOps.RequestGameMetadata:
				Send(socket, GameServerOps.GameMetadata, ReadData<GameMetadataModel>("metadata.json"));
				break;

			case GameClientOps.RequestAccountData: {
				var account = ReadData<FullAccountData>("account.json");
				// The account carries the server's clock, from which the client sets its time offset.
				account.account.CurrentServerTime = DateTime.UtcNow;
				Send(socket, GameServerOps.AccountData, account);
				break;
			}

			case GameClientOps.RequestAllianceData:
				Send(socket, GameServerOps.AllianceData, ReadData<AllianceData>("alliance.json"));
				break;
		}
	}

	static T ReadData<T>(string file)
	{
		return OpSerializer<T>.Deserialize(File.ReadAllBytes(Path.Combine(dataFolder, file)));
	}

	static readonly object sendLock = new object();

	static void Send<T>(Socket socket, GameServerOps op, T model)
	{
		var data = OpSerializer<T>.Serialize(model);
		Log("-> {0} ({1} bytes)", op, data == null ? 0 : data.Length);
		var frame = OpFrame.Encode((int)op, data);
		lock (sendLock) {
			socket.Send(frame);
		}
	}

	/// <summary>
	/// The op data is OpSerializer JSON, so it is shown as its text.
	/// </summary>
	static string Decode(byte[] data)
	{
		if (data == null || data.Length == 0) {
			return "(no data)";
		}
		return Encoding.UTF8.GetString(data);
	}

	static readonly object logLock = new object();

	static void Log(string format, params object[] args)
	{
		lock (logLock) {
			Console.WriteLine("[server] " + string.Format(format, args));
		}
	}
}
