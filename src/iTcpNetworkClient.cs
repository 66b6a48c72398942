/*
 * Asynchronous TCP client with a two-stage connect: it resolves the instance server and tries
 * IPv4, and on any failure resolves the relay server and tries IPv6. Results and errors arrive
 * through the public delegate fields, which the events combine handlers into. After
 * OnConnectComplete, the caller calls Start to begin a receive loop that reuses one read buffer
 * and re-arms itself after each chunk. Zero bytes received means the peer closed, which triggers
 * Disconnect. Sends go straight to the socket, and bytes sent are counted on completion.
 */
using System;
using System.Net;
using System.Net.Sockets;
using TorlaNex.AppUtilities;
using System.Threading;

using TorlaNex.MightAndMayhem.Client.Data;

using UnityEngine;


public class iTcpNetworkClient
{
	/// <summary>
	/// Public delegate fields hold the handler lists that the events below add to. Code that raises
	/// them checks for null first, since a field with no handlers is null.
	/// </summary>
	public iAction_Object OnConnectComplete_Invoker;
	
	public iAction_Exception OnConnectError_Invoker;
	public iAction_Exception OnNetworkClientError_Invoker;
	
	public iAction_Object OnDisconnected_Invoker;
	
	public iAction_DataReceived OnDataReceived_Invoker;
	
	public iAction_Object OnSendComplete_Invoker;
	
	
	public event iAction_Object OnConnectComplete
	{
		add
		{
			OnConnectComplete_Invoker = (iAction_Object)System.Delegate.Combine(OnConnectComplete_Invoker, value);
		}
		remove
		{
			OnConnectComplete_Invoker = (iAction_Object)System.Delegate.Remove(OnConnectComplete_Invoker, value);
		}
	}
	
	public event iAction_Exception OnConnectError
	{
		add
		{
			OnConnectError_Invoker = (iAction_Exception)System.Delegate.Combine(OnConnectError_Invoker, value);
		}
		remove
		{
			OnConnectError_Invoker = (iAction_Exception)System.Delegate.Remove(OnConnectError_Invoker, value);
		}
	}
	
	public event iAction_Exception OnNetworkClientError
	{
		add
		{
			OnNetworkClientError_Invoker = (iAction_Exception)System.Delegate.Combine(OnNetworkClientError_Invoker, value);
		}
		remove
		{
			OnNetworkClientError_Invoker = (iAction_Exception)System.Delegate.Remove(OnNetworkClientError_Invoker, value);
		}
	}
	
	public event iAction_Object OnDisconnected
	{
		add
		{
			OnDisconnected_Invoker = (iAction_Object)System.Delegate.Combine(OnDisconnected_Invoker, value);
		}
		remove
		{
			OnDisconnected_Invoker = (iAction_Object)System.Delegate.Remove(OnDisconnected_Invoker, value);
		}
	}
	
	public event iAction_DataReceived OnDataReceived
	{
		add
		{
			OnDataReceived_Invoker = (iAction_DataReceived)System.Delegate.Combine(OnDataReceived_Invoker, value);
		}
		remove
		{
			OnDataReceived_Invoker = (iAction_DataReceived)System.Delegate.Remove(OnDataReceived_Invoker, value);
		}
	}

	public event iAction_Object OnSendComplete
	{
		add
		{
			OnSendComplete_Invoker = (iAction_Object)System.Delegate.Combine(OnSendComplete_Invoker, value);
		}
		remove
		{
			OnSendComplete_Invoker = (iAction_Object)System.Delegate.Remove(OnSendComplete_Invoker, value);
		}
	}
	
	public IPEndPoint ClientEndPoint { get; private set; }
	public Socket ClientSocket { get; set; }
	
	public bool Connected
	{
		get
		{
			return ClientSocket != null ? ClientSocket.Connected : false;
		}
	}
	
	/// <summary>
	/// bufferSize sizes the single read buffer and so caps the bytes one OnDataReceived call can
	/// carry, 8192 by default.
	/// </summary>
	public iTcpNetworkClient(int bufferSize = 8192)
	{
		ClientEndPoint = null;
		_init(bufferSize);
	}

	public iTcpNetworkClient(IPEndPoint Endpoint, int bufferSize = 8192)
	{
		ClientEndPoint = Endpoint;
		_init(bufferSize);
	}
	
	private long _totalBytesSent = 0;
	// Set by Disconnect, cleared by BeginConnect.
	private volatile bool _closed = false;
	
	private byte[] _readBuffer;
	private int _bufferSize;
	
	private void _init(int bufferSize)
	{
		_bufferSize = bufferSize;
		_readBuffer = new byte[bufferSize];
	}
	
	#region Begin Connect

	private ServerInfo cachedServerInfo;
	private IPEndPoint cachedIPv6EndPoint;
	private IPEndPoint cachedIPv4EndPoint;

	public void BeginConnect(ServerInfo serverInfo)
	{
		// Cached because the DNS and connect callbacks read its hosts and ports later.
		cachedServerInfo = serverInfo;
		_closed = false;
		Debug.LogFormat("instance [{0}] port [{1}] relay [{2}] port [{3}]", serverInfo._instanceServer, serverInfo._instancePort, serverInfo._relayServer, serverInfo._relayPort);
		BeginConnectIPv4();
	}

	public void BeginConnectIPv4()
	{
		Debug.LogFormat("************************** BeginConnect IPv4");
		try
		{
			// Resolves the instance host; if starting the lookup throws, the relay path is tried
			// at once.
			Dns.BeginGetHostEntry (cachedServerInfo._instanceServer, EndGetHostEntryV4, null);
		} 
		catch
		{
			Debug.LogFormat ("IPv4 GetHost failed, attempting IPv6");
			BeginConnectIPv6();
		}
	}

	public void EndGetHostEntryV4(IAsyncResult ar)
	{
		Debug.LogFormat("************************** EndGetHostEntryV4");
		try
		{
			IPHostEntry hostEntry = Dns.EndGetHostEntry (ar);
			// The last IPv4 address in the list wins. If the list has none, the next line throws
			// and the catch moves on to IPv6.
			cachedIPv4EndPoint = null;
			foreach (IPAddress address in hostEntry.AddressList) {
				Debug.LogFormat("IP: [{0}]", address);
				if(address.AddressFamily == AddressFamily.InterNetwork)
				{
					cachedIPv4EndPoint = new System.Net.IPEndPoint(address, cachedServerInfo._instancePort);
				}
			}

			Debug.LogFormat("IPv4 Connect: [{0}]", cachedIPv4EndPoint.Address.ToString());
		
			Socket client = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			client.BeginConnect(cachedIPv4EndPoint, EndConnectIPv4, client);
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			BeginConnectIPv6();
		}

	}

	public void EndConnectIPv4(IAsyncResult ar)
	{
		Debug.LogFormat("************************** EndConnect IPv4");
		try
		{
			// ClientSocket is taken from AsyncState, and OnConnectComplete receives that same
			// socket as its argument.
			ClientSocket = (Socket)ar.AsyncState;
			ClientSocket.EndConnect (ar);
			
			if (ClientSocket.Connected)
			{
				if (OnConnectComplete_Invoker != null)
				{
					OnConnectComplete_Invoker (ar.AsyncState);
				}
				return;
			}
			throw new Exception ("Failed to determine the state of an async socket connect operation.");
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			((Socket)ar.AsyncState).Close();
			BeginConnectIPv6();
		}
	}

	public void BeginConnectIPv6()
	{
		Debug.LogFormat("************************** BeginConnect IPv6");
		try
		{
			// The fallback resolves the relay host and later connects to the relay port, not to
			// the instance server.
			Dns.BeginGetHostEntry (cachedServerInfo._relayServer, EndGetHostEntryV6, null);
		} 
		catch(Exception e)
		{
			Debug.LogException(e);
			// Errors go to OnConnectError when it has handlers and otherwise to
			// OnNetworkClientError, so only one is raised.
			if (OnConnectError_Invoker != null) {
				OnConnectError_Invoker (e);
			} else if (OnNetworkClientError_Invoker != null) {
				OnNetworkClientError_Invoker (e);
			}
		}
	}

	public void EndGetHostEntryV6(IAsyncResult result)
	{
		Debug.LogFormat("************************** EndGetHostEntryV6");
		try
		{
			IPHostEntry hostEntry = Dns.EndGetHostEntry (result);
			cachedIPv6EndPoint = null;
			// As with IPv4, the last address of this family is used. With none, the null endpoint
			// throws and the error is reported, since this is the last attempt.
			foreach (IPAddress address in hostEntry.AddressList) {
				Debug.LogFormat("IP: [{0}]", address);
				if(address.AddressFamily == AddressFamily.InterNetworkV6)
				{
					cachedIPv6EndPoint = new System.Net.IPEndPoint(address, cachedServerInfo._relayPort);
				}
			}
			
			Debug.LogFormat("IPv6 Connect: [{0}]", cachedIPv6EndPoint.Address.ToString());
			
			Socket client = new Socket( AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
			client.BeginConnect(cachedIPv6EndPoint, EndConnectIPv6, client);
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			if (OnConnectError_Invoker != null) {
				OnConnectError_Invoker (e);
			} else if (OnNetworkClientError_Invoker != null) {
				OnNetworkClientError_Invoker (e);
			}
		}
	}

	public void EndConnectIPv6(IAsyncResult ar)
	{
		Debug.LogFormat("************************** EndConnect IPv6");
		try
		{
			ClientSocket = (Socket)ar.AsyncState;
			ClientSocket.EndConnect (ar);
			
			if (ClientSocket.Connected)
			{
				if (OnConnectComplete_Invoker != null)
				{
					OnConnectComplete_Invoker (ar.AsyncState);
				}
				return;
			}
		}
		catch(Exception e)
		{
			// IPv6 is the last attempt, so a failure here is reported only to OnConnectError.
			Debug.LogException(e);
			if (e.InnerException != null)
				Debug.LogException(e.InnerException);
			if (OnConnectError_Invoker != null) {
				OnConnectError_Invoker (e);
			}
		}
	}
	
	#endregion Begin Connect

	#region Begin Send

	public void BeginSend(byte[] buffer, object token = null)
	{
		// Sends the whole array; a null buffer throws here.
		BeginSend(buffer, 0, buffer.Length, token);
	}
	
	public void BeginSend(byte[] buffer, int offset, int size, object token = null)
	{
		// Sends made before a connection, or after it drops, are dropped silently with no
		// callback.
		if (ClientSocket == null || !ClientSocket.Connected)
		{
			return;
		}
		
		// The token comes back as AsyncState and is handed to OnSendComplete, so callers can match
		// completions to sends.
		ClientSocket.BeginSend(buffer, offset, size, SocketFlags.None, CompleteSend, token);
	}

	protected void CompleteSend(IAsyncResult ar)
	{
		try
		{
			int bytesSent = ClientSocket.EndSend(ar);
			// Added with Interlocked so concurrent completions do not lose counts.
			Interlocked.Add (ref _totalBytesSent, bytesSent);
			if (OnSendComplete_Invoker != null)
			{
				OnSendComplete_Invoker(ar.AsyncState);
			}
		}
		catch (Exception ex)
		{
			// A failed send closes the connection, raising OnDisconnected before the error event.
			Reset();
			if (OnNetworkClientError_Invoker != null)
			{
				OnNetworkClientError_Invoker(ex);
			}
		}
	}
	
	#endregion Begin Send
	
	
	#region Receive / Read Async
	
	public void BeginRead()
	{
		// Must follow a completed connect, because ClientSocket is used without a null check.
		ClientSocket.BeginReceive(_readBuffer, 0, _bufferSize, SocketFlags.None, CompleteRead, null);
	}
	
	public void CompleteRead(IAsyncResult ar)
	{
		// A receive ended by Disconnect closing the socket is neither data nor an error:
		// Disconnect has already raised OnDisconnected.
		if (_closed)
			return;
		try
		{
			if (ar.IsCompleted)
			{
				try
				{
					int bytesRead = ClientSocket.EndReceive(ar);
					// Each chunk is handed over before the next receive starts, and the same
					// buffer is reused, so handlers must copy any bytes they keep past the call.
					if (bytesRead > 0)
					{
						if (OnDataReceived_Invoker != null)
						{
							OnDataReceived_Invoker(_readBuffer, 0, bytesRead);
						}
						ClientSocket.BeginReceive(_readBuffer, 0, _bufferSize, SocketFlags.None, CompleteRead, null);
					}
					else
					{
						// Zero bytes means the peer closed the connection.
						Disconnect();
					}
				}
				catch (Exception ex)
				{
					// The error event runs before Reset raises OnDisconnected, the reverse of the
					// order in CompleteSend.
					if (OnNetworkClientError_Invoker != null)
					{
						OnNetworkClientError_Invoker(ex);
					}
					Reset();
				}
			}
		}
		finally
		{ }
	}
	#endregion Receive


	#region Close / Disconnect / Reset
	public void Reset()
	{
		// Swallows any exception from closing, so it can run on a socket that has already failed.
		try
		{
			Disconnect();
		}
		catch
		{
		}
	}
	
	public void Disconnect()
	{
		// Set first so that a receive completing during the close is ignored by CompleteRead.
		_closed = true;
		if (ClientSocket != null)
		{
			// Shutdown runs only on a connected socket, while Close runs either way.
			if (ClientSocket.Connected)
			{
				ClientSocket.Shutdown(SocketShutdown.Both);
			}
			ClientSocket.Close();
		}
		if (OnDisconnected_Invoker != null)
		{
			// OnDisconnected receives this client, while OnConnectComplete receives the socket.
			OnDisconnected_Invoker(this);
		}
	}
	#endregion Close / Disconnect / Reset
	
	public bool CanSend 
	{
		get {
			return true;
		}
	}

	/// <summary>
	/// Goes through BeginSend, which is asynchronous, so completion is reported later by
	/// OnSendComplete.
	/// </summary>
	public void Send(byte[] buffer, int offset, int size, object token = null)
	{
		if (CanSend)
		{
			BeginSend(buffer, offset, size, token);
		}
		else
		{
			var ex = new InvalidOperationException("TcpNetworkClient.Send() called while a send operation was pending");
			if (OnNetworkClientError_Invoker != null)
			{
				OnNetworkClientError_Invoker(ex);
			}
			else
			{
				throw ex;
			}
		}
	}
	
	public void Start()
	{
		SystemLogger.LogTrace ("TcpNetworkClient Start() called.", "iTcpNetworkClient");
		// Only begins receiving, so connecting must be done first with BeginConnect.
		BeginRead();
	}
	
	public void Stop()
	{
		// Closes the socket and raises OnDisconnected, ignoring any exception from the close.
		Reset();
	}
}
