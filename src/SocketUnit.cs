/*
 * Keeps one TCP link to a game server open from a coroutine. It retries the connection about once
 * a second, sends a hello frame on connect, then each frame passes any received bytes to
 * ParserProtoBuffer, sends a ping every few seconds and drops the link when nothing has arrived
 * within the timeout. State changes are posted through PullListManager.StatusSocketTCP, which also
 * sets SocketState. The socket, host, port and parser are static so that the static coroutine,
 * SetServerParams and OnDestroy share them. Awake must run before SetServerParams is called,
 * because that method uses instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;

using tvout;

using NamespaceProtoBuffer;

using UnityEngine;
using ProtoBuf;

public class SocketUnit : MonoBehaviour
{

    /// <summary>
    /// Component that hosts the connect coroutine, so static code can start and stop it.
    /// </summary>
    private static UnityEngine.MonoBehaviour instance;
    public static ParserProtoBuffer ParserProtoBuffer = new ParserProtoBuffer();

    /// <summary>
    /// ServerConnect reads the host and port only when it starts, so a change needs the coroutine
    /// restarted, as SetServerParams does.
    /// </summary>
    static string ServerHost;
    static int ServerPort;
    /// <summary>
    /// The open link, or null while it is down; static so OnDestroy can close it.
    /// </summary>
    static Socket Soc;

    /// <summary>
    /// Seconds without received data before the link is dropped.
    /// </summary>
    static int DEFAULT_CONNECT_TIMEOUT = 10;
    /// <summary>
    /// Seconds between pings.
    /// </summary>
    static int DEFAULT_PING_TIME = 3;


    /// <summary>
    /// Fallback host and port, used when none are saved in PlayerPrefs.
    /// </summary>
    string DEFAULT_SERVER_HOST = "192.168.0.101";
    int DEFAULT_SERVER_PORT = 35790;



    public static TSocketStateConnect SocketState { get; set; }

    /// <summary>
    /// Takes effect while the link is down, also when it never came up (state None). While it is
    /// Connected, the new host and port are ignored.
    /// </summary>
    public static void SetServerParams(string AServerHost, int AServerPort)
    {
        if (SocketState != TSocketStateConnect.Connected)
        {
            // Ends the running connect loop so that it restarts with the new host and port. This
            // stops every coroutine started on this component.
            instance.StopAllCoroutines();

            ServerHost = AServerHost;
            ServerPort = AServerPort;

            instance.StartCoroutine(ServerConnect());
        }
    }

    static IEnumerator ServerConnect()
    {
        byte[] ReceiveBuffer = new byte[1024 * 8];

        // ServerHost must be an IP address literal, because IPAddress.Parse does not resolve host
        // names and throws otherwise.
        IPEndPoint IPPoint = new IPEndPoint(IPAddress.Parse(ServerHost), ServerPort); //порт игрового сервера


        //(event timers for send ping - tryData-Alive)
        float iEventPingTime = 0;
        // Both timers compare against Time.time, which is scaled game time, as is WaitForSeconds,
        // so the timeouts stretch with Time.timeScale.
        float iEventDataTime = 0;

        while (true)
        {

            if (Soc == null)
            {
                // Waits before each attempt, so together with the 100 ms connect wait a retry
                // comes about every 1.1 s.
                yield return new WaitForSeconds(1f); //ожидания

                try
                {
                    Soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IAsyncResult AConnecting = Soc.BeginConnect(IPPoint, null, null);

                    // Blocks the frame for at most 100 ms while waiting for the connect. On
                    // timeout the socket is closed and the next pass retries.
                    bool isSuccess = AConnecting.AsyncWaitHandle.WaitOne(100, true);

                    if (isSuccess)
                    {
                        Soc.EndConnect(AConnecting);

                        Debug.Log("Client connect");

                        // Clearing the parser before reporting Connected keeps bytes from an
                        // earlier link out of the new stream.
                        ParserProtoBuffer.ClearBuffer();

                        PullListManager.StatusSocketTCP("Connected", TSocketStateConnect.Connected);



                        //////// Hello /////
                        iEventPingTime = Time.time + DEFAULT_PING_TIME;
                        // Both timers start at connect. For example, a link made at t=20 sends its
                        // first ping at 23 and is dropped at 30 unless data arrives first.
                        iEventDataTime = Time.time + DEFAULT_CONNECT_TIMEOUT;

                        TVOutHello mtHello = new TVOutHello();
                        MemoryStream memHello = new MemoryStream();


                        mtHello.serial_number =
                            Menu.ConvertDeviceUniqueIdentifierToInt(SystemInfo.deviceUniqueIdentifier);
                        mtHello.major_ver = Menu.ConvertVersionToInt(1);
                        mtHello.minor_ver = Menu.ConvertVersionToInt(2);
                        mtHello.release_ver = Menu.ConvertVersionToInt(3);

                        mtHello.device_model = SystemInfo.deviceModel;

                        Serializer.Serialize(memHello, mtHello);


                        // Frame layout is one command byte, one length byte, then the protobuf
                        // payload. The payload must fit in this 128-byte buffer, so at most 126
                        // bytes; a 20-byte hello gives len 22 and buffW[1] = 20.
                        Byte[] buffW = new byte[128];

                        memHello.Position = 0;
                        int len = 2 + (int)memHello.Length;

                        buffW[0] = ParserProtoBuffer.CMD_HELLO;
                        buffW[1] = (Byte)memHello.Length;

                        memHello.Read(buffW, 2, (int)memHello.Length);
                        
                          try
                          {
                              Soc.Send(buffW, 0, (byte)len, SocketFlags.None);
                          }
                          catch (Exception)
                          {
                              Soc.Close();
                              Soc = null;

                              PullListManager.StatusSocketTCP("Disconnect", TSocketStateConnect.Disconnected);
                          }

                        

                        //////// Hello /////


                    }
                    else
                    {
                        Soc.Close();
                        Soc = null;
                    }
                }
                catch
                {
                    // A failed attempt is closed without posting a state event, so listeners hear
                    // only of Connected and of a lost link.
                    if (Soc != null) Soc.Close();
                    Soc = null;
                }


            }

            if (Soc != null)
            {
                yield return null; //сохранение в кортине

                try
                {


                    // Checking Available keeps Receive from blocking the frame when nothing is
                    // waiting. Only received data refreshes the timeout, not sent pings, so the
                    // server must send something at least every 10 s.
                    if (Soc.Available != 0)
                    {
                        iEventDataTime = Time.time + DEFAULT_CONNECT_TIMEOUT;

                        // Reads at most 8 KB per frame; a larger backlog is read over later
                        // frames.
                        int ReceiveBufferSize = Soc.Receive(ReceiveBuffer, 0, ReceiveBuffer.Length, SocketFlags.None);


                        if (ReceiveBufferSize != 0)
                        {
                            Debug.Log("receive data");

                            ParserProtoBuffer.AddToBuffer(ReceiveBuffer, ReceiveBufferSize);
                        }
                    }

                    ///отправляем пинг
                    if (Time.time >= iEventPingTime)
                    {
                        TVOutPing mtPing = new TVOutPing();


                        MemoryStream memPing = new MemoryStream();

                        Serializer.Serialize(memPing, mtPing);

                        byte[] buffW = new byte[128];

                        memPing.Position = 0;
                        int len = 2 + (int)memPing.Length;

                        buffW[0] = ParserProtoBuffer.CMD_PING;
                        buffW[1] = (Byte)memPing.Length;

                        memPing.Read(buffW, 2, (int)memPing.Length);

                        try
                        {
                            Soc.Send(buffW, 0, (byte)len, SocketFlags.None);
                        }
                        catch (Exception)
                        {
                            Soc.Close();
                            Soc = null;

                            PullListManager.StatusSocketTCP("Disconnect", TSocketStateConnect.Disconnected);
                        }



                        iEventPingTime = Time.time + DEFAULT_PING_TIME;
                        Debug.Log("Send ping");
                    }


                    ///отключаемся по ожиданию
                    if (Time.time >= iEventDataTime)
                    {
                        // Setting Soc to null here makes the next pass of the loop reconnect.
                        Soc.Close();
                        Soc = null;

                        PullListManager.StatusSocketTCP("Disconnect", TSocketStateConnect.Disconnected);
                    }

                }
                catch
                {
                    // Any socket error in this section drops the link and reports Disconnected,
                    // after which the loop reconnects.
                    if (Soc != null) Soc.Close();
                    Soc = null;

                    PullListManager.StatusSocketTCP("Disconnect", TSocketStateConnect.Disconnected);
                    Debug.Log("Client disconnect");
                }
            }
        }
    }

    void Awake()
    {
        // Restores the last saved host and port. Unity runs Awake before Start, so the first
        // connect uses them.
        instance = this;
        SocketState = TSocketStateConnect.None;
        ParserProtoBuffer.InitBuffer();

        ServerHost = PlayerPrefs.GetString("ipsave", DEFAULT_SERVER_HOST);
        ServerPort = PlayerPrefs.GetInt("portsave", DEFAULT_SERVER_PORT);

    }

    void Start()
    {
        instance = this;
        instance.StartCoroutine(ServerConnect());
    }

    /// <summary>
    /// Stops the connect loop and closes an open link.
    /// </summary>
    void OnDestroy()
    {
        instance.StopAllCoroutines();
        if (Soc != null) Soc.Close();
        Soc = null;
    }
}
