/*
 * Checks the screen features other than the player cards: chat lines, switching between the table
 * and tiled views, moving the last-game frame, locking the settings button, placing the header
 * line, and the camera stream. Each test starts a fresh scene with TestScene.Start. The tests
 * drive the scene either by sending command frames through TestScene.Send or by calling the
 * scripts directly. The stream tests point WebStream at a loopback HTTP server that ServeMjpeg
 * runs once on a background task. That server serves one client and then stops.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using NamespaceProtoBuffer;
using tvout;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, view, last-game frame, settings panel, header line, camera stream.
/// </summary>
public class ScreenTests
{
    /// <summary>
    /// Chat events carry a name and a team for each of their two players.
    /// </summary>
    static TVOutPlayerInfoForChat Who(string name, TVOutEnumCommandType team) => new TVOutPlayerInfoForChat { player_name = name, player_command = team };

    /// <summary>
    /// Three frames give the scene time to parse the command and switch cameras.
    /// </summary>
    static void View(TVOutEnumStatisticView view)
    {
        TestScene.Send(ParserProtoBuffer.CMD_STATISTIC_VIEW, new TVOutStatisticView { statistic_view = view });
        TestScene.Step(3);
    }

    /// <summary>
    /// Compares each axis to three decimal places, so float rounding from the layout maths does not
    /// fail the test.
    /// </summary>
    static void AssertVector(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    [Fact]
    public void ChatLinesAreColouredWithIconsAndTheOldestLeaveAtTheLimit()
    {
        TestScene.Start();
        // Example: with a limit of 10, sent is 12, made up of 11 kills by P0 to P10 and then one
        // shot. The screen should keep P2 to P10 plus the shot, which is 10 lines.
        int limit = MainScript.ChatLineCount, sent = limit + 2;
        for (int i = 0; i < sent - 1; i++)
            TestScene.Send(ParserProtoBuffer.CMD_CHAT_INFO, new TVOutEventForChat { chat_event = TVOutEnumChatEvent.cheKill, tvout_player_1_info_for_chat = Who("P" + i, TVOutEnumCommandType.ctRed), tvout_player_2_info_for_chat = Who("Vic", TVOutEnumCommandType.ctBlue) });
        TestScene.Send(ParserProtoBuffer.CMD_CHAT_INFO, new TVOutEventForChat { chat_event = TVOutEnumChatEvent.cheShot, tvout_player_1_info_for_chat = Who("AlexanderTheGreat", TVOutEnumCommandType.ctGreen), tvout_player_2_info_for_chat = Who("Ann", TVOutEnumCommandType.ctYellow) });
        TestScene.Step(sent + 2);

        // Descending Y lists the lines from top to bottom.
        var lines = TestScene.Items.Where(i => i.Object.name == "ChatLine").OrderByDescending(i => i.Y).ToList();
        // The expected strings give red and blue their own colour codes, a kill sprite index of 6
        // and a shot sprite index of 7.
        var expected = Enumerable.Range(2, sent - 3).Select(i => "<color=#F5564B>P" + i + " <sprite=\"SpriteAtlasForChat\" index=6> <color=#50ABDF>Vic").ToList();
        // Names past 13 characters are cut to 12 plus "..".
        expected.Add("<color=#98E85A>AlexanderThe.. <sprite=\"SpriteAtlasForChat\" index=7> <color=#FBC025>Ann");
        Assert.Equal(expected, lines.Select(i => i.Text));
        Assert.All(lines, i => Assert.Equal("CameraGame", i.Camera));
        // Stacked down from PlaceChat (y 5.2) - 1.45, 0.38 apart, oldest on top.
        for (int k = 0; k < lines.Count; k++)
            Assert.Equal(5.2f - 1.45f - 0.38f * k, lines[k].Y, 3);
        // The two oldest lines were pushed out at the limit.
        Assert.DoesNotContain(">P0 ", TestScene.Screen);
        Assert.DoesNotContain(">P1 ", TestScene.Screen);
    }

    [Fact]
    public void TableViewShowsOnlyTheStatisticCameraAndTileTheOthers()
    {
        TestScene.Start();
        View(TVOutEnumStatisticView.stTable);
        // The table view turns on only the statistic camera.
        Assert.True(SceneBuilder.StatisticCamera.enabled);
        Assert.False(SceneBuilder.GameCamera.enabled);
        Assert.False(SceneBuilder.DopCamera.enabled);
        Assert.Contains("== CameraStatistic ==", TestScene.Screen);
        Assert.DoesNotContain("== CameraGame ==", TestScene.Screen);

        View(TVOutEnumStatisticView.stTile);
        Assert.False(SceneBuilder.StatisticCamera.enabled);
        Assert.True(SceneBuilder.GameCamera.enabled);
        Assert.True(SceneBuilder.DopCamera.enabled);
        Assert.Contains("== CameraGame ==", TestScene.Screen);
        Assert.Contains("== DOP_Camera ==", TestScene.Screen);
        Assert.DoesNotContain("== CameraStatistic ==", TestScene.Screen);

        // stUNKNOWN matches neither branch: the view stays.
        View(TVOutEnumStatisticView.stUNKNOWN);
        Assert.True(SceneBuilder.GameCamera.enabled);
        Assert.False(SceneBuilder.StatisticCamera.enabled);
    }

    [Fact]
    public void LastGameFrameComesInFrontOfTheCameraWhenShownAndBackWhenHidden()
    {
        TestScene.Start();
        // Both objects are looked up by name once; their transforms are then read after each
        // command.
        GameObject frame = GameObject.Find("FrameLastGameStat");
        GameObject red = GameObject.Find("CommandFrameLastGameStatRed");

        TestScene.Send(ParserProtoBuffer.CMD_SHOW_LAST_STATISTIC, new TVOutShowLastStatistic { showing = true });
        TestScene.Step(3);
        // The camera sits at z -3: -2.6 is in front of it, -4 behind; x and y stay.
        AssertVector(new Vector3(0f, 1f, -2.6f), frame.transform.position);
        AssertVector(new Vector3(0f, -12f, -2.6f), red.transform.position);

        TestScene.Send(ParserProtoBuffer.CMD_SHOW_LAST_STATISTIC, new TVOutShowLastStatistic { showing = false });
        TestScene.Step(3);
        AssertVector(new Vector3(0f, 1f, -4f), frame.transform.position);
        AssertVector(new Vector3(0f, -12f, -4f), red.transform.position);
    }

    [Fact]
    public void SettingsButtonSendsUpThenDownAndIsIgnoredWhileMoveUpHoldsTheLock()
    {
        TestScene.Start();
        // The first click triggers "Up" at once.
        SceneBuilder.SettingsButton.onClick.Invoke();
        Assert.Equal("Up", MovePanelSetting.Anim.LastTrigger);

        TestScene.Step();   // OnStateEnter: MoveUp takes the lock
        Assert.True(MovePanelSetting.ButtonLock);
        SceneBuilder.SettingsButton.onClick.Invoke();
        // One frame short of the state's length, so MoveUp still holds the lock.
        TestScene.Step(Animator.StateFrames - 1);   // the state still plays
        SceneBuilder.SettingsButton.onClick.Invoke();
        // Clicks during the lock leave the last trigger unchanged.
        Assert.Equal("Up", MovePanelSetting.Anim.LastTrigger);

        TestScene.Step();   // OnStateExit: the lock is released
        Assert.False(MovePanelSetting.ButtonLock);
        SceneBuilder.SettingsButton.onClick.Invoke();
        Assert.Equal("Down", MovePanelSetting.Anim.LastTrigger);

        // Enough frames for the Down state to play out, so the lock is free for the next click.
        TestScene.Step(Animator.StateFrames + 1);
        SceneBuilder.SettingsButton.onClick.Invoke();
        Assert.Equal("Up", MovePanelSetting.Anim.LastTrigger);
    }

    [Fact]
    public void HeaderLineIsPlacedFromTheStatisticCameraAndAddLayerSetsSortingOrder()
    {
        TestScene.Start();
        View(TVOutEnumStatisticView.stTable);
        Camera cam = SceneBuilder.StatisticCamera;
        // Centre x; top edge + half the line's height - 2.67.
        float height = SceneBuilder.HeaderLine.GetComponent<MeshRenderer>().bounds.size.y;
        // The z coordinate of 94.4 is fixed and does not depend on the camera.
        Vector3 expected = new Vector3(cam.transform.position.x, cam.transform.position.y + cam.orthographicSize + height / 2 - 2.67f, 94.4f);
        AssertVector(expected, SceneBuilder.HeaderLine.transform.position);

        ScreenItem name = TestScene.Items.Single(i => i.Object.name == "HeaderLinePlayerName");
        Assert.Equal("CameraStatistic", name.Camera);
        Assert.Equal(MainScript.LanguageMain.ParamLang(MainScript.LanguageType).PlayerNameHeader, name.Text);
        // The player-name header sits 7.5 units left of the line's centre, at the same height.
        Assert.Equal(expected.x - 7.5f, name.X, 3);
        Assert.Equal(expected.y, name.Y, 3);

        Assert.Equal(2, MainScript.TypeGame.GetComponent<MeshRenderer>().sortingOrder);
    }

    static byte[] Ascii(string s) => Encoding.ASCII.GetBytes(s);

    // One client: reads the GET, answers with the MJPEG parts (another header line after
    // Content-Length) and closes, leaving the last cut bytes unsent.
    static Task ServeMjpeg(TcpListener listener, int cut, params byte[][] jpegs) => Task.Run(() =>
    {
        // Any exception, such as the client dropping or the 5-second read timeout, just ends the
        // background task quietly.
        try
        {
            using TcpClient client = listener.AcceptTcpClient();
            NetworkStream s = client.GetStream();
            s.ReadTimeout = 5000;
            string request = "";
            // Reads one byte at a time until the blank line that ends the request headers.
            while (!request.EndsWith("\r\n\r\n"))
            {
                int b = s.ReadByte();
                // ReadByte returns -1 when the client closes before the headers end.
                if (b < 0) return;
                request += (char)b;
            }
            MemoryStream reply = new MemoryStream();
            reply.Write(Ascii("HTTP/1.1 200 OK\r\nContent-Type: multipart/x-mixed-replace;boundary=b\r\n\r\n"));
            foreach (byte[] jpeg in jpegs)
            {
                // The extra X-Frame header after Content-Length means a reader cannot assume
                // Content-Length is the last header of a part.
                reply.Write(Ascii("--b\r\nContent-Type: image/jpeg\r\nContent-Length: " + jpeg.Length + "\r\nX-Frame: 1\r\n\r\n"));
                reply.Write(jpeg);
                reply.Write(Ascii("\r\n"));
            }
            // The cut comes off the end of the whole reply. With a 10-byte frame and a cut of 6,
            // the trailing CRLF and the frame's last 4 bytes are dropped, so 6 frame bytes arrive.
            s.Write(reply.ToArray(), 0, (int)reply.Length - cut);
        }
        catch (Exception) { }
    });

    [Fact]
    public void CameraStreamShowsTheMjpegFramesInTheWindow()
    {
        TestScene.Start();
        // These are short byte runs between the JPEG start and end markers. The test only checks
        // that the window texture's raw data begins with them.
        byte[] first = { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 }, second = { 0xFF, 0xD8, 9, 8, 7, 6, 5, 0xFF, 0xD9 };
        // Port 0 lets the system pick a free port, which is read back from the listener.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            Task server = ServeMjpeg(listener, 0, first, second);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(WebStream.StartVideo(SceneBuilder.StreamWindow, "http://127.0.0.1:" + port + "/video"));

            MeshRenderer window = SceneBuilder.StreamWindow.GetComponent<MeshRenderer>();
            bool Shows(byte[] jpeg) => window.material.mainTexture is Texture2D t && t.GetRawTextureData() is byte[] d && d.Take(jpeg.Length).SequenceEqual(jpeg);
            // Polls for up to 300 frames, stopping as soon as the second frame is showing.
            for (int i = 0; i < 300 && !Shows(second); i++)
                TestScene.Step();
            Assert.True(Shows(second));
            Assert.Contains("[" + window.material.mainTexture.name + "]", TestScene.Screen);
            // The server task must finish within 5 seconds, which confirms the whole reply was
            // sent.
            Assert.True(server.Wait(5000));
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void CameraStreamCutInsideAFrameShowsNoVideo()
    {
        TestScene.Start();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            // 6 of the frame's 10 bytes arrive, then the camera closes.
            Task server = ServeMjpeg(listener, 6, new byte[] { 0xFF, 0xD8, 1, 2, 3, 4, 5, 6, 0xFF, 0xD9 });
            Assert.True(WebStream.StartVideo(SceneBuilder.StreamWindow, "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/video"));
            Material window = SceneBuilder.StreamWindow.GetComponent<MeshRenderer>().material;
            // The null-conditional accounts for a window that may have no texture while the stream
            // is still being read.
            for (int i = 0; i < 300 && window.mainTexture?.name != "NoVideo"; i++)
                TestScene.Step();
            Assert.Equal("NoVideo", window.mainTexture?.name);
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void CameraStreamToAClosedPortShowsNoVideo()
    {
        TestScene.Start();
        // ClosedPort frees the port it found, so the connection fails and StartVideo returns
        // false. NoVideo is expected at once, without stepping.
        Assert.False(WebStream.StartVideo(SceneBuilder.StreamWindow, "http://127.0.0.1:" + TestScene.ClosedPort() + "/video"));
        Assert.Equal("NoVideo", SceneBuilder.StreamWindow.GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Contains("-4.00 -2.50 [NoVideo]", TestScene.Screen);
    }
}
