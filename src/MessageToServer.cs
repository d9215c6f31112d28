/*
 * Opens a TCP connection to a fixed IPv4 host and port without blocking, and the completion
 * callback records the outcome in a flag. A separate probe tests any socket with a zero-byte send.
 * ConnectFromServer must run before the Socket field is used, and ConnectCallback then runs when
 * that attempt finishes.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;
using System;
using UnityEngine.UI;
using tvout;
using ProtoBuf.Meta; // RTTI
using ProtoBuf;
using System.IO;


public class MessageToServer : MonoBehaviour
{
    private string DEFAULT_SERVER_HOST = "192.168.0.101";
    private int DEFAULT_SERVER_PORT = 35690;

    public Text identif;

    private IPEndPoint IPPoint;

    public Socket Socket = null; 
    private bool Connect = false;

    void Start()
    {
    }

    public void TestConvert()
    {
        String b = "aaaa1";
        // The unchecked cast to uint and back keeps the same 32 bits, so the hash is shown
        // unchanged, negative values included.
        int hash = b.GetHashCode();
        unchecked
        { 
            uint x = (uint)hash;
            hash = (int)x;
        }
        identif.text = hash.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetupClient()
    {
    }

    private void ConnectCallback(IAsyncResult ar)
    {
        try
        {
            Socket s1 = (Socket)ar.AsyncState;
            // EndConnect throws if the attempt failed, which sends control to the catch that
            // clears Connect.
            s1.EndConnect(ar);
            Debug.Log("Socket connected");
            Connect = true;
            
        }
        catch (System.Exception e)
        {
            Debug.Log("Callback");
            Connect = false;
            // The connect failed, so there is no link to shut down: the socket is only closed.
            Socket.Close();
        }
    }
    public void ConnectFromServer()
    {
        try
        {
            IPPoint = new IPEndPoint(IPAddress.Parse(DEFAULT_SERVER_HOST), DEFAULT_SERVER_PORT);
            Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // ReceiveTimeout applies only to blocking Receive calls, so it does not limit the
            // connect attempt.
            Socket.ReceiveTimeout = 5000;
            Socket.BeginConnect(IPPoint, new AsyncCallback(ConnectCallback), Socket);
        }
        catch (SocketException)
        {
        }
    }

    public bool SocketConnected(Socket s)
    {
        bool wasBlocking = s.Blocking;
        try
        {       
            byte[] tmp = new byte[1];
            s.Blocking = false;           
            // A zero-byte send in non-blocking mode returns at once. Any SocketException is taken
            // as a lost link, and finally restores the caller's blocking mode either way.
            s.Send(tmp, 0, 0);
            return true;          
        }
        catch (SocketException)
        {
            return false;
        }
        finally
        {
            s.Blocking = wasBlocking;
        }
    }
}
