using System;
using System.IO;
using System.Net;
using System.Collections;
using UnityEngine;
using System.Linq;

/// <summary>
/// Базовый класс для запроса видеоинформации от видеокамеры
/// </summary>
public class WebStream : MonoBehaviour
{
    /// <summary>
    /// All state is static, so only one video feed can run at a time. Awake must have set instance
    /// before any static method runs.
    /// </summary>
    private static MonoBehaviour instance;
    private static string sourceURL = string.Empty;

    public GameObject OrigStreamWindow;
    public Texture OrigNoVideo;

    private static GameObject StreamWindow = null;
    private static Texture2D texture = null;

    private static Stream stream = null;
    private static HttpWebRequest req = null;
    private static WebResponse resp = null;

    private static Coroutine lastRoutine = null;
    private static Coroutine InetRoutine = null;
    private static Texture NoVideo = null;

    void Awake()
    {
        instance = this;
        StreamWindow = OrigStreamWindow;
        NoVideo = OrigNoVideo;
    }

    // Use this for initialization
    void Start()
    {
        // The 2x2 size is only a starting size, because LoadImage resizes the texture to each
        // decoded JPEG.
        texture = new Texture2D(2, 2);
        stream = null;
    }
    
	// Update is called once per frame
	void Update ()
    {
       
    }

    /// <summary>
    /// Opens URLCamera synchronously, so GetResponse blocks the calling frame until the camera
    /// answers. On failure it shows NoVideo, starts the retry routine and returns false.
    /// </summary>
    public static bool StartVideo(GameObject AFrame, string URLCamera)
    {       
        // Stop the coroutines before closing the stream, so GetFrame never reads from a disposed
        // stream.
        if (stream != null)
        {
            StopVideo();
            req.Abort();
            resp.Close();
            stream.Dispose();
            stream = null;
        }
        // A failed open leaves only the retry routine, which a new open replaces.
        else if (InetRoutine != null) instance.StopCoroutine(InetRoutine);

        StreamWindow = AFrame; 

        try
        {
            sourceURL = URLCamera;
            req = (HttpWebRequest)WebRequest.Create(sourceURL);
            // A read that stalls for more than 5 s throws, and GetFrame treats that as a dropped
            // link. Set on the request: .NET's response stream refuses ReadTimeout.
            req.ReadWriteTimeout = 5000;
            resp = req.GetResponse();
            stream = resp.GetResponseStream();
            lastRoutine = instance.StartCoroutine(GetFrame());
            return true;
        }
        catch
        {
            StreamWindow.GetComponent<MeshRenderer>().material.mainTexture = NoVideo;
            InetRoutine = instance.StartCoroutine(checkInternetConnection());
            return false;
        }       
    }

    public static void StopVideo()
    {
        instance.StopCoroutine(lastRoutine);
        if (InetRoutine !=null) instance.StopCoroutine(InetRoutine);
    }

    // Coroutine to get each MJPG frame from the stream
    public static IEnumerator GetFrame()
    {
        // A frame larger than 100000 bytes is rejected as a stream error.
        byte[] JpegData = new byte[100000];

        while (true)
        {
            // Find the MJPG header and length
            int bytesToRead = -1;

            // If header parsing fails, the loop shows NoVideo and ends without starting the retry
            // routine.
            try { bytesToRead = FindLength(stream); }
            catch
            {
                StreamWindow.GetComponent<MeshRenderer>().material.mainTexture = NoVideo;
                Debug.Log("Error stream");
                break;
            }

            // -1 means the stream ended, or the header block had no Content-Length. Either way the
            // coroutine ends quietly.
            if (bytesToRead == -1)
            {
                Debug.Log("End of stream");
                yield break;
            }

            if (bytesToRead < 0 || bytesToRead > JpegData.Length)
            {
                StreamWindow.GetComponent<MeshRenderer>().material.mainTexture = NoVideo;
                Debug.Log("Error stream");
                InetRoutine = instance.StartCoroutine(checkInternetConnection());
                yield break;
            }

            // Read in the JPEG data
            int leftToRead = bytesToRead;

            while (leftToRead > 0)
            {
                try
                {
                    // Read may return fewer bytes than asked, so each call continues at the offset
                    // already filled. Example: for a 5000-byte frame whose first read returns
                    // 3000, the next read fills from offset 3000 for 2000 bytes. The yield after
                    // each read keeps the game rendering. A read of 0 bytes means the camera
                    // closed the link in the middle of the frame.
                    int bytesRead = stream.Read(JpegData, bytesToRead - leftToRead, leftToRead);
                    if (bytesRead == 0) throw new EndOfStreamException();
                    leftToRead -= bytesRead;
                }
                catch
                {
                    StreamWindow.GetComponent<MeshRenderer>().material.mainTexture = NoVideo;
                    Debug.Log("Error stream");
                    InetRoutine = instance.StartCoroutine(checkInternetConnection());
                    yield break;
                }
                yield return null;
            }
            
            // Display it
            MemoryStream ms = new MemoryStream(JpegData, 0, bytesToRead, false, true);
            texture.LoadImage(ms.GetBuffer());
            StreamWindow.GetComponent<Renderer>().material.mainTexture = texture;
            // Hit the CRLF's
            stream.ReadByte();
            stream.ReadByte();
        }
    }

    // Do the work to find the length of the next JPG
    private static int FindLength(Stream stream)
    {
        // Reads header lines byte by byte. LF bytes are ignored and CR ends a line. Example:
        // "Content-Length: 5120\r\n\r\n" returns 5120.
        int b;
        string line = String.Empty;
        int length = -1;
        bool lineStarted = false;

        while ((b = stream.ReadByte()) != -1)
        {
            if (b == 10) continue;

            if (b == 13)
            {
                // A CR straight after another CR (LFs are skipped) is the blank line that ends the
                // headers. The next ReadByte consumes its LF.
                if (lineStarted)
                {
                    // Pull out the CRLF and move ahead to start reading data
                    stream.ReadByte();
                    return length;
                }

                if (line.StartsWith("Content-Length:"))
                    length = Convert.ToInt32(line.Substring("Content-Length:".Length).Trim());
                line = String.Empty;

                lineStarted = true;
            }
            else
            {
                lineStarted = false;
                line += (char)b;
            }
        }
        return -1;
    }

    /// <summary>
    /// Every 3 s it fetches a public page, and on the first success it restarts video with the last
    /// window and URL. A failed restart starts a new routine, so retries continue until the camera
    /// opens.
    /// </summary>
    public static IEnumerator checkInternetConnection()
    {
        float timeCheck = 3.0f;
        while (true)
        {
            yield return new WaitForSeconds(timeCheck);
            using (WWW www = new WWW("www.google.com"))
            {
                yield return www;
                if (www.error == null)
                {
                   WebStream.StartVideo(StreamWindow, sourceURL);
                    yield break;
                }
            }
        }
    }
}
