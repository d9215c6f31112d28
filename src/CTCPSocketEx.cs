/*
 * Keeps a TCP client link to the game server and turns its byte stream into typed events that
 * other code drains from a queue. Socket callbacks run ReceiveDataEx, which reads a signature
 * byte, collects the fixed number of bytes that packet type needs, decodes them into the matching
 * packet struct and enqueues a TPacketPoll. Debug text and link status go through the same queue,
 * guarded by CriticalSection, and GetPacketPoll takes entries out oldest first. Two flag-driven
 * timers watch the link: the busy timer counts down while no data arrives and drops the link at
 * zero, then the reconnect timer opens a new one. Initialize must run before any connect, since it
 * creates the queue, sets the packet sizes and reads the host and port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// One queued event for the consumer; each enqueue method sets TypePacketPoll and only the field or
/// fields of its own kind, so the rest stay at their defaults.
/// </summary>
public class TPacketPoll {

	public TPacketPoll() {

	}

	public TTypePacketPoll TypePacketPoll { get; set; }
	public string StateText { get; set; }
	public TSocketStateConnect SocketStateConnect { get; set; }
	public TPlayerPacketData PlayerPacketData { get; set; }
	public TCommandType Cmd { get; set; }
	public TServerPacketData ServerPacketData { get; set; }
	public string stDebugText { get; set; }
	public TTimerPacketData TimerPacketData { get; set; }
	public TPingPacketData PingPacketData { get; set; }
	public TChatPacketData ChatPacketData { get; set; }
	public TSettingPacketData SettingPacketData { get; set; }
	public TCommandStatPacketDate CommandStatPacketDate { get; set; }
	public TLastGameStatisticPacketDate LastGameStatisticPacketDate { get; set; }

}

public class TCPSocketEx : MonoBehaviour {
	public delegate void TOnSocketTCPState(string AStateText, TSocketStateConnect ASocketStateConnect);
	public delegate void TUpdatePlayer(TPlayerPacketData APlayerPacketData, TCommandType ACmd);
	public delegate void TUpdateServerInfo(TServerPacketData AServerPacketData);
	public delegate void TUpdateTimer(TTimerPacketData ATimerPacketData);
	public delegate void TUpdatePing(TPingPacketData APingPacketData);
	public delegate void TUpdateChat(TChatPacketData AChatPacketData);
	public delegate void TUpdateSetting(TSettingPacketData ASettingPacketData);
	public delegate void TUpdateCommandStat(TCommandStatPacketDate ACommandStatPacketDate);
	public delegate void TUpdateLastGameStatistic(TLastGameStatisticPacketDate ALastGameStatisticDate);

	/// <summary>
	/// First byte of every packet; it picks the packet type and with it the fixed length
	/// ReceiveDataEx waits for. Zero is not a signature, because SignatureIden 0 means no packet is
	/// being assembled.
	/// </summary>
	private const byte SIGNATURE_PLAYER_PACKET = 1; //$01;
	private const byte SIGNATURE_SERVER_PACKET = 2; //$02;
	private const byte SIGNATURE_LAST_GAME_STATISTIC_PACKET = 3; //$03;
	private const byte SIGNATURE_COMMAND_STAT_PACKET = 4; //$04;
	private const byte SIGNATURE_PING_PACKET = 5;   //$05;
	private const byte SIGNATURE_TIMER_PACKET = 6;  //$06;
	private const byte SIGNATURE_CHAT_PACKET = 7;   //$07;
	private const byte SIGNATURE_SETTING_PACKET = 8;   //$08;

	/// <summary>
	/// Fallbacks used by Initialize when PlayerPrefs has no saved "ipsave" or "portsave" value.
	/// </summary>
	private string DEFAULT_SERVER_HOST = "localhost";
	private int DEFAULT_SERVER_PORT = 35690;

	private IPEndPoint _ipoint;
	
	public string ServerHost { get; set; }
	public int ServerPort { get; set; }
	public Socket Socket { get; set; }

	/// <summary>
	/// Each receive reads at most 2048 bytes here; ReceiveCallback copies them out before posting
	/// the next receive into the same array.
	/// </summary>
	private byte[] _receiveBuffer = new byte[2048];
	/// <summary>
	/// Parser instances: Initialize sets their PacketSize, which ReceiveDataEx uses as the expected
	/// length, and each complete packet is decoded into them before its value is queued.
	/// </summary>
	private TPlayerPacketData PlayerPacketData = new TPlayerPacketData();
	private TServerPacketData ServerPacketData = new TServerPacketData();
	private TTimerPacketData TimerPacketData = new TTimerPacketData();
	private TPingPacketData PingPacketData = new TPingPacketData();
	private TChatPacketData ChatPacketData = new TChatPacketData();
	private TSettingPacketData SettingPacketData = new TSettingPacketData();
	private TCommandStatPacketDate CommandStatPacketDate = new TCommandStatPacketDate();
	private TLastGameStatisticPacketDate LastGameStatisticDate = new TLastGameStatisticPacketDate();
	
	/// <summary>
	/// FIFO between the socket callback threads that add entries and the consumer that calls
	/// GetPacketPoll; every access is under CriticalSection. It is null before Initialize and after
	/// DeInitialize, and the enqueue methods need it set.
	/// </summary>
	private List<TPacketPoll> PacketPollList { get; set; }
	/// <summary>
	/// Bytes of the packet being assembled, signature included; PacketBufferSize is the full length
	/// it must reach, and SignatureIden is 0 while waiting for the first byte of a new packet.
	/// </summary>
	private MemoryStream PacketBuffer;
	private int PacketBufferSize;
	private byte SignatureIden;

	public TSocketStateConnect SocketState { get; set; }

	private object CriticalSection = new object();
	/// <summary>
	/// Watchdog count, reset to aBusyTimerCountMax on connect and on each received chunk; each busy
	/// tick takes one off. From 5, ticks leave 4, 3, 2, 1, 0, so the link is dropped on the fifth
	/// tick without data.
	/// </summary>
	int aBusyTimerCount;
	int aBusyTimerCountMax = 5;
	/// <summary>
	/// Start and stop only flip these flags under their own lock; the timers are registered once in
	/// Initialize, and the state delegates handed to MyTimers report the flags.
	/// </summary>
	TimerState stBusyTimerState = TimerState.tsStop;
	object csBusyTimer = new object();
	TimerState stReconnectTimerState = TimerState.tsStop;
	object csReconnectTimer = new object();

	private void InitBusyTimer() {
		MyTimers.AddTimer("InitBusyTimer", 5.0f, DoBusyTimerTick, DoBusyTimerState);
	}

	private void DoBusyTimerTick() {
		bool aFlagReconnect = false;
		// The decision is made under the lock, but the disconnect and restart run after it is
		// released, keeping the lock short while ReceiveCallback also resets the count under it.
		lock (csBusyTimer) {
			aBusyTimerCount--;
			if (aBusyTimerCount <= 0) {
				aFlagReconnect = true;
			}
		}
		if (aFlagReconnect) {
			DoDebugText("Busy Timer Reconnect зависло");
			// TcpSocketDisconnect(false) queues a "Disconnect" status and the next line queues
			// "Disconnected" as well; the reconnect timer, not this call, opens the next link.
			TcpSocketDisconnect(false);
			DoDebugText("Busy Timer Reconnect 1");
			DoStatusSocketTCP("Disconnected", TSocketStateConnect.Disconnected);
			BusyTimerStop();
			DoDebugText("Busy Timer Reconnect 2");
			ReconnectTimerStart();
			DoDebugText("Busy Timer Reconnect 3");
		}
		DoDebugText("Busy Timer Tick");
	}

	private void DoBusyTimerState(out TimerState ATimerState)
	{
		lock (csBusyTimer) {
			ATimerState = stBusyTimerState;
		}
	}

	private void BusyTimerStart() {
		lock (csBusyTimer) {
			stBusyTimerState = TimerState.tsStart;
		}
	}
	
	private void BusyTimerStop() {
		lock (csBusyTimer) {
			stBusyTimerState = TimerState.tsStop;
		}
	}

	private void InitReconnectTimer() {
		MyTimers.AddTimer("InitReconnectTimer", 10.0f, DoReconnectTimerTick, DoReconnectTimerState);
	}

	/// <summary>
	/// If this connect fails, OnConnectionToServerCompleted clears the busy flag and sets the
	/// reconnect flag again, so another attempt follows on a later reconnect tick until one
	/// succeeds.
	/// </summary>
	private void DoReconnectTimerTick() {
		DoDebugText("From Busy Timer Reconnect");
		ReconnectTimerStop();
		BusyTimerStart();
		TcpSocketConnect();
	}

	private void DoReconnectTimerState(out TimerState ATimerState) {
		lock (csReconnectTimer) {
			ATimerState = stReconnectTimerState;
		}
	}

	private void ReconnectTimerStart() {
		lock (csReconnectTimer) {
			stReconnectTimerState = TimerState.tsStart;
		}
	}

	private void ReconnectTimerStop() {
		lock (csReconnectTimer) {
			stReconnectTimerState = TimerState.tsStop;
		}
	}

	/// <summary>
	/// Takes the oldest entry and removes it; returns false with null both when the queue is empty
	/// and when it does not exist, before Initialize or after DeInitialize, so the consumer can
	/// poll at any time.
	/// </summary>
	public bool GetPacketPoll(out TPacketPoll APacketPoll) {
		lock (CriticalSection) {
			if (PacketPollList != null) {
				if (PacketPollList.Count == 0) {
					APacketPoll = null;
					return false;
				}
				else {
					APacketPoll = PacketPollList[0];
					PacketPollList.RemoveAt(0);
					return true;
				}
			}
			else {
				APacketPoll = null;
				return false;
			}
		}
	}
	
	/// <summary>
	/// Drops every pending entry, including queued status and debug text, so a disconnect through
	/// ClearVarBuffer discards events the consumer has not yet taken.
	/// </summary>
	public void ClearPacketPoll() {
		lock (CriticalSection) {
			if (PacketPollList != null) {
				for (int i = 0; i < PacketPollList.Count; i++) {
					PacketPollList[i] = null;
				}
				PacketPollList.Clear();
			}
		}
	}

	/// <summary>
	/// Queued under the lock, but Debug.Log runs after the lock is released.
	/// </summary>
	public void DoDebugText(string ADebugText) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppDebugLog;
			aPacketPoll.stDebugText = ADebugText;
			PacketPollList.Add(aPacketPoll);
		}
		Debug.Log(ADebugText);
	}

	/// <summary>
	/// Besides queuing the status this overwrites SocketState, so every call, including the None
	/// ones from parse errors, changes the state other code reads.
	/// </summary>
	public void DoStatusSocketTCP(string AStateText, TSocketStateConnect ASocketStateConnect = TSocketStateConnect.None) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppTCPState;
			aPacketPoll.StateText = AStateText;
			aPacketPoll.SocketStateConnect = ASocketStateConnect;
			PacketPollList.Add(aPacketPoll);
			SocketState = ASocketStateConnect;
		}
	}

	/// <summary>
	/// Each of these wraps one decoded packet in a TPacketPoll under CriticalSection; they run on
	/// the receive callback thread.
	/// </summary>
	private void DoUpdatePlayer(TPlayerPacketData APlayerPacketData, TCommandType ACmd) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdatePlayer;
			aPacketPoll.PlayerPacketData = APlayerPacketData;
			aPacketPoll.Cmd = ACmd;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdateServerInfo(TServerPacketData AServerPacketData) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdateServerInfo;
			aPacketPoll.ServerPacketData.Init();
			aPacketPoll.ServerPacketData = AServerPacketData;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdateTimer(TTimerPacketData ATimerPacketData) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdateTimer;
			aPacketPoll.TimerPacketData.Init();
			aPacketPoll.TimerPacketData = ATimerPacketData;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdatePing(TPingPacketData APingPacketData) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdatePing;
			aPacketPoll.PingPacketData.Init();
			aPacketPoll.PingPacketData = APingPacketData;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdateChat(TChatPacketData AChatPacketData) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdateChat;
			aPacketPoll.ChatPacketData.Init();
			aPacketPoll.ChatPacketData = AChatPacketData;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdateSetting(TSettingPacketData ASettingPacketData) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdateSetting;
			aPacketPoll.SettingPacketData.Init();
			aPacketPoll.SettingPacketData = ASettingPacketData;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdateCommandStat(TCommandStatPacketDate ACommandStatPacketDate) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdateStatCommands;
			aPacketPoll.CommandStatPacketDate.Init();
			aPacketPoll.CommandStatPacketDate = ACommandStatPacketDate;
			PacketPollList.Add(aPacketPoll);
		}
	}

	private void DoUpdateLastGameStatistic(TLastGameStatisticPacketDate ALastGameStatisticDate) {
		lock (CriticalSection) {
			TPacketPoll aPacketPoll = new TPacketPoll();
			aPacketPoll.TypePacketPoll = TTypePacketPoll.tppUpdateLastGameStatistic;
			aPacketPoll.LastGameStatisticPacketDate.Init();
			aPacketPoll.LastGameStatisticPacketDate = ALastGameStatisticDate;
			PacketPollList.Add(aPacketPoll);
		}
	}

	/// <summary>
	/// Resets assembly so the next received byte is read as a signature, then empties the queue.
	/// </summary>
	private void ClearVarBuffer() {
		SignatureIden = 0;
		PacketBufferSize = 0;
		if (PacketBuffer != null) {
			PacketBuffer.Dispose();
		}
		PacketBuffer = null;

		ClearPacketPoll();
	}

	/// <summary>
	/// Needs Initialize to have run first. ServerHost may be a literal address or a host name such
	/// as the default "localhost". Only a partly assembled packet is dropped here: the queue may
	/// still hold the Disconnected status of the link just closed.
	/// </summary>
	public void TcpSocketConnect() {
		DoDebugText("TcpSocketConnect begin");
		SignatureIden = 0;
		// Busy flag on and count reset before connecting, so a connect that never completes is
		// also dropped by the busy timer after five ticks.
		BusyTimerStart();
		lock (csBusyTimer) {
			aBusyTimerCount = aBusyTimerCountMax;
		}
		
		DoDebugText("Host: " + ServerHost + " Port: " + ServerPort);
		// Takes the host's first IPv4 address, because the socket is created with InterNetwork.
		_ipoint = new IPEndPoint(Array.Find(Dns.GetHostAddresses(ServerHost), a => a.AddressFamily == AddressFamily.InterNetwork), ServerPort);
		
		Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		
		var completeArgs = new SocketAsyncEventArgs { RemoteEndPoint = _ipoint };
		completeArgs.Completed += this.OnConnectionToServerCompleted;
		DoDebugText("TcpSocketConnect 1");
		// False means the connect completed at once and Completed will not be raised.
		if (!Socket.ConnectAsync(completeArgs)) {
			OnConnectionToServerCompleted(Socket, completeArgs);
		}
		DoDebugText("TcpSocketConnect 2");
	}

	/// <summary>
	/// Any failure while shutting down is logged and swallowed, so the socket is still closed and
	/// buffer cleanup and the Disconnected status always still happen.
	/// </summary>
	public void TcpSocketDisconnect(bool AReconnect) {
		if (Socket != null) {
			try {
				Socket.Shutdown(SocketShutdown.Both);
				Socket.Disconnect(true);
				DoDebugText("DISCONNECT COMPLETE!");
			} catch {
				DoDebugText("DISCONNECTION FAILED!");
			} finally {
				Socket.Close();
				Socket = null;
			}
		}
		// Order matters: ClearVarBuffer empties the queue, so the Disconnected status must be
		// queued after it to reach the consumer.
		ClearVarBuffer();
		DoStatusSocketTCP("Disconnect", TSocketStateConnect.Disconnected);
		// With true a new connect starts at once, without waiting for the reconnect timer.
		if (AReconnect) {
			TcpSocketConnect();
		}
	}
	
	/// <summary>
	/// Runs on a socket callback thread, or on the caller's thread when ConnectAsync finished at
	/// once. Failure queues Disconnected and hands over from the busy flag to the reconnect flag;
	/// success starts the receive loop with the socket itself as state, so ReceiveCallback can tell
	/// this link from a later one.
	/// </summary>
	private void OnConnectionToServerCompleted(object sender, SocketAsyncEventArgs e) {
		if (e.SocketError != SocketError.Success) {
			DoDebugText("CONNECTION FAILED!");
			DoStatusSocketTCP("Disconnected", TSocketStateConnect.Disconnected);
			BusyTimerStop();
			ReconnectTimerStart();
		}
		else {
			DoStatusSocketTCP("Connected", TSocketStateConnect.Connected);
			Socket.BeginReceive(_receiveBuffer, 0, _receiveBuffer.Length, SocketFlags.None, ReceiveCallback, Socket);
		}
	}

	/// <summary>
	/// A read of zero bytes or a failed read means the peer closed or reset the link, so the client
	/// reconnects at once without waiting for the timer. A socket that TcpSocketDisconnect already
	/// closed or replaced ends its own receive loop here.
	/// </summary>
	private void ReceiveCallback(IAsyncResult AR) {
		Socket aSocket = (Socket) AR.AsyncState;
		int size;
		try {
			size = aSocket.EndReceive(AR);
		} catch (Exception) {
			// A failed read on a socket that is no longer current ends its loop quietly; on the
			// current socket it is treated as a zero-byte read below.
			if (aSocket != Socket) {
				return;
			}
			size = 0;
		}
		DoDebugText("Data: " + size);

		if (size <= 0) {
			DoDebugText("Reconnect");
			TcpSocketDisconnect(/*reconnect*/true);
			return;
		}

		// Any data counts as life for the watchdog, whatever it holds.
		lock (csBusyTimer) {
			aBusyTimerCount = aBusyTimerCountMax;
		}

		// Copied out because the next BeginReceive reuses _receiveBuffer.
		var packet = new byte[size];
		Buffer.BlockCopy(_receiveBuffer, 0, packet, 0, size);

		// Parsing finishes before the next receive is posted, so the chunks of this link reach
		// ReceiveDataEx one at a time and in order.
		ReceiveDataEx(packet, size);

		// Listen for more data (recursive call)
		try {
			aSocket.BeginReceive(_receiveBuffer, 0, _receiveBuffer.Length, SocketFlags.None, ReceiveCallback, aSocket);
		} catch (ObjectDisposedException) {
			// Closed by TcpSocketDisconnect meanwhile: this link's receive loop ends.
		}
	}

	/// <summary>
	/// Order matters: the queue is created first because every DoDebugText call below needs it, and
	/// the Init calls must precede any receive since they set the packet sizes ReceiveDataEx relies
	/// on. Both timers start with their flags at tsStop.
	/// </summary>
	public void Initialize() {
		SocketState = TSocketStateConnect.None;
		PacketPollList = new List<TPacketPoll>();
		PlayerPacketData.Init();
		ServerPacketData.Init();
		PingPacketData.Init();
		TimerPacketData.Init();
		ChatPacketData.Init();
		SettingPacketData.Init();
		CommandStatPacketDate.Init();
		LastGameStatisticDate.Init();
		DoDebugText("Player packet size: " + PlayerPacketData.PacketSize);
		DoDebugText("Server packet data: " + ServerPacketData.PacketSize);
		DoDebugText("Ping packet size: " + PingPacketData.PacketSize);
		DoDebugText("Timer packet data: " + TimerPacketData.PacketSize);
		DoDebugText("Chat packet data: " + ChatPacketData.PacketSize);
		DoDebugText("Setting packet data: " + SettingPacketData.PacketSize);
		DoDebugText("LastGameStat packet data: " + LastGameStatisticDate.PacketSize);
		ServerHost = PlayerPrefs.GetString("ipsave", DEFAULT_SERVER_HOST);
		ServerPort = PlayerPrefs.GetInt("portsave", DEFAULT_SERVER_PORT);
		InitBusyTimer();
		InitReconnectTimer();
	}

	/// <summary>
	/// After this GetPacketPoll returns false, while any enqueue, including debug text from a later
	/// socket callback, needs Initialize to run again.
	/// </summary>
	public void DeInitialize() {
		ClearPacketPoll();
		PacketPollList = null;
	}

	/// <summary>
	/// Feeds one chunk into a state machine that handles a packet split across chunks and several
	/// packets in one chunk. With the three-byte timer packet and chunk 6, 2, 30, 6, 1: byte 6 sets
	/// size 3, two more bytes complete it and it is queued with 2 and 30; the second 6 starts a new
	/// packet, one byte is stored, and the loop ends with SignatureIden still 6, so the next chunk
	/// supplies the last byte.
	/// </summary>
	private void ReceiveDataEx(byte[] ARecBuffer, int ARecBufferSize) {
		int aPtr = 0;
		try {
			if (ARecBufferSize != 0) {
				while (aPtr < ARecBufferSize) {
					if (SignatureIden == 0) {
						SignatureIden = ARecBuffer[aPtr];
						if (PacketBuffer != null) {
							PacketBuffer.Dispose();
							PacketBuffer = null;
						}
						// The signature byte goes into the buffer too, since ReadBuffer reads it
						// at offset 0 and PacketSize counts it.
						PacketBuffer = new MemoryStream();
						PacketBuffer.Write(ARecBuffer, aPtr, 1);
						aPtr++;
						if (SignatureIden == SIGNATURE_SERVER_PACKET) {
							PacketBufferSize = ServerPacketData.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_PLAYER_PACKET) {
							PacketBufferSize = PlayerPacketData.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_TIMER_PACKET) {
							PacketBufferSize = TimerPacketData.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_PING_PACKET) {
							PacketBufferSize = PingPacketData.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_CHAT_PACKET) {
							PacketBufferSize = ChatPacketData.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_COMMAND_STAT_PACKET) {
							PacketBufferSize = CommandStatPacketDate.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_SETTING_PACKET) {
							PacketBufferSize = SettingPacketData.PacketSize;
						}
						else if (SignatureIden == SIGNATURE_LAST_GAME_STATISTIC_PACKET) {
							PacketBufferSize = LastGameStatisticDate.PacketSize;
						}
						else {
							// Невозможная ситуация когда SignatureIden становится не известным, тогда переинициализируем буфер
							SignatureIden = 0;
							PacketBuffer.Dispose();
							PacketBuffer = null;
							// This also sets SocketState to None, whatever the link state.
							DoStatusSocketTCP("Not detect packet", TSocketStateConnect.None);
							// The unknown byte is skipped and the next one read as a signature.
							continue;
						}
					}
					// Enough bytes remain: take exactly what the packet still lacks and leave the
					// rest of the chunk for the next packet.
					if (ARecBufferSize - aPtr >= PacketBufferSize - PacketBuffer.Length) {
						int size = (int) PacketBuffer.Length;
						PacketBuffer.Write(ARecBuffer, aPtr, PacketBufferSize - size);
						aPtr += (PacketBufferSize - size);
					}
					else if (ARecBufferSize - aPtr < PacketBufferSize - PacketBuffer.Length) {
						// Otherwise take the whole remainder; the packet stays open for the next
						// chunk.
						PacketBuffer.Write(ARecBuffer, aPtr, ARecBufferSize - aPtr);
						aPtr += (ARecBufferSize - aPtr);
					}
					if (PacketBufferSize != 0 && PacketBuffer.Length == PacketBufferSize) {
						if (SignatureIden == SIGNATURE_SERVER_PACKET) {
							// GetBuffer returns the stream's internal array, which may be longer
							// than Length; TServerPacketData.ReadBuffer reads only its first
							// SizeStruct bytes.
							ServerPacketData.ReadBuffer(PacketBuffer.GetBuffer());
							TServerPacketData aServerPacketData = new TServerPacketData();
							aServerPacketData.Init();
							// TServerPacketData is a struct, so this assignment copies it and the
							// queued value keeps these fields when the parser instance decodes the
							// next packet.
							aServerPacketData = ServerPacketData;
							DoUpdateServerInfo(aServerPacketData);
						}
						else if (SignatureIden == SIGNATURE_PLAYER_PACKET) {
							PlayerPacketData.ReadBuffer(PacketBuffer.GetBuffer());
							TPlayerPacketData aPlayerPacketData = new TPlayerPacketData();
							aPlayerPacketData.Init();
							aPlayerPacketData.Assign(PlayerPacketData);
							// The queued command type is the packet's own fFullCmd field.
							DoUpdatePlayer(aPlayerPacketData, aPlayerPacketData.fFullCmd);
						}
						else if (SignatureIden == SIGNATURE_TIMER_PACKET) {
							TimerPacketData.ReadBuffer(PacketBuffer.GetBuffer());
							TTimerPacketData aTimerPacketData = new TTimerPacketData();
							aTimerPacketData.Init();
							// Struct copy, as for the server packet; the setting packet below
							// works the same way.
							aTimerPacketData = TimerPacketData;
							DoUpdateTimer(aTimerPacketData);
						}
						else if (SignatureIden == SIGNATURE_PING_PACKET) {
							PingPacketData.ReadBuffer(PacketBuffer.GetBuffer());
							TPingPacketData aPingPacketData = new TPingPacketData();
							aPingPacketData.Init();
							aPingPacketData = PingPacketData;
							DoUpdatePing(aPingPacketData);
						}
						else if (SignatureIden == SIGNATURE_CHAT_PACKET) {
							ChatPacketData.ReadBuffer(PacketBuffer.GetBuffer());
							TChatPacketData aChatPacketData = new TChatPacketData();
							aChatPacketData.Init();
							aChatPacketData = ChatPacketData;
							DoUpdateChat(aChatPacketData);
						}
						else if (SignatureIden == SIGNATURE_COMMAND_STAT_PACKET) {
							CommandStatPacketDate.ReadBuffer(PacketBuffer.GetBuffer());
							TCommandStatPacketDate aCommandStatPacketDate = new TCommandStatPacketDate();
							aCommandStatPacketDate.Init();
							aCommandStatPacketDate = CommandStatPacketDate;
							DoUpdateCommandStat(aCommandStatPacketDate);
						}
						else if (SignatureIden == SIGNATURE_SETTING_PACKET) {
							SettingPacketData.ReadBuffer(PacketBuffer.GetBuffer());
							TSettingPacketData aSettingPacketData = new TSettingPacketData();
							aSettingPacketData.Init();
							aSettingPacketData = SettingPacketData;
							DoUpdateSetting(aSettingPacketData);
						}
						else if (SignatureIden == SIGNATURE_LAST_GAME_STATISTIC_PACKET) {
							LastGameStatisticDate.ReadBuffer(PacketBuffer.GetBuffer());
							TLastGameStatisticPacketDate aLastGameStatisticDate = new TLastGameStatisticPacketDate();
							aLastGameStatisticDate.Init();
							aLastGameStatisticDate = LastGameStatisticDate;
							DoUpdateLastGameStatistic(aLastGameStatisticDate);
						}
						// Packet done; the next byte, in this chunk or the next, is read as a new
						// signature.
						SignatureIden = 0;
					}
				}
			}
			else {
				// Невозможная ситуация когда ARecBuffer.Length = 0, тогда переинициализируем буфер
				SignatureIden = 0;
				// ReceiveCallback returns before calling here when the size is zero or less.
				DoStatusSocketTCP("Invalide packet", TSocketStateConnect.None);
			}
		} catch (Exception e) {
			// PacketBuffer is left as it is; the next signature byte disposes it and starts a new
			// one.
			DoStatusSocketTCP("Erorr receive data: " + e.Message.ToString(), TSocketStateConnect.None);
			// Only the broken packet is dropped; the status and the packets already queued stay.
			SignatureIden = 0;
		}
	}
}
