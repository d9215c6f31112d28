/*
 * Tests the display's link to a server and its game screens. Link tests use a real TCP listener on
 * loopback that the display dials. Accept steps the scene until a connection arrives and its hello
 * frame is read. Write sends frames of one id byte, one length byte and a protobuf payload. Other
 * tests put messages in through TestScene.Send and check texts by camera or by object tree. Each
 * test begins with TestScene.Start, and Start(keepPrefs: true) keeps saved preferences across a
 * restart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using tvout;
using static NamespaceProtoBuffer.ParserProtoBuffer;
using static tvout.TVOutEnumCommandType;
using static tvout.TVOutEnumStateGame;
using UnityEngine;
using Xunit;

/// <summary>
/// Link, switching server, timer, settings, game state, game info and teams.
/// </summary>
public class LinkAndGameTests
{
    /// <summary>
    /// Port 0 lets the OS choose a free port, which Port reads back from the bound endpoint.
    /// </summary>
    static TcpListener Listen(int port = 0)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        return listener;
    }

    static int Port(TcpListener listener) => ((IPEndPoint)listener.LocalEndpoint).Port;

    // Steps the loop until the display dials in and its hello is read. SocketUnit drops an attempt
    // that takes over 100 ms (a loaded machine), so a link reset before its hello is skipped.
    static TcpClient Accept(TcpListener listener, out TVOutHello hello)
    {
        // The wait is capped at 600 scene steps; with no complete hello by then, both the client
        // and hello are null.
        for (int i = 0; i < 600; i++)
        {
            TestScene.Step();
            // Pending is checked so AcceptTcpClient never blocks; the loop keeps stepping the
            // scene, which is what makes the display dial.
            if (!listener.Pending())
                continue;
            TcpClient client = listener.AcceptTcpClient();
            // A stalled read throws IOException after 2 s instead of hanging; the catch below
            // discards that client and the loop keeps waiting.
            client.ReceiveTimeout = 2000;
            try
            {
                // head[0] is the frame's command id and head[1] the payload length in bytes.
                byte[] head = Read(client.GetStream(), 2);
                Assert.Equal(26, head[0]);
                hello = ProtoBuf.Serializer.Deserialize<TVOutHello>(new MemoryStream(Read(client.GetStream(), head[1])));
                return client;
            }
            catch (IOException) { client.Dispose(); }
        }
        hello = null;
        return null;
    }

    static byte[] Read(Stream stream, int count)
    {
        byte[] data = new byte[count];
        // One Read may return fewer bytes than asked, so it loops until count bytes arrive; a
        // return of 0 means the peer closed, reported as IOException.
        for (int got = 0, n; got < count; got += n)
            if ((n = stream.Read(data, got, count - got)) == 0)
                throw new IOException("closed");
        return data;
    }

    static void Write(Stream stream, int cmdId, object message)
    {
        MemoryStream payload = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(payload, message);
        // The length goes out as a single byte, so a message must serialize to at most 255 bytes
        // to frame correctly.
        stream.Write(new[] { (byte)cmdId, (byte)payload.Length }.Concat(payload.ToArray()).ToArray());
    }

    static void Add(int id, TVOutEnumCommandType team) =>
        TestScene.Send(CMD_ADD_PLAYER, new TVOutAddPlayer { player_id = id, player_name = "P" + id, command_type = team });

    /// <summary>
    /// The firmware 3.1.4 sent here is the version later expected on the UI; the paging interval
    /// defaults to 5.
    /// </summary>
    static void Settings(bool showTimer, TVOutEnumLanguageType language = TVOutEnumLanguageType.lgRUSSIAN, int paging = 5) =>
        TestScene.Send(CMD_SETTINGS, new TVOutSettings { current_language = language, major_ver = 3, minor_ver = 1, release_ver = 4, show_timer = showTimer, time_auto_change_players = paging });

    static void State(TVOutEnumStateGame state)
    {
        TestScene.Send(CMD_STATE_GAME, new TVOutStateGame { current_state_game = state });
        // Three frames let the state change reach the screen before the caller asserts.
        TestScene.Step(3);
    }

    static string[] Texts(string camera) => TestScene.Items.Where(i => i.Camera == camera).Select(i => i.Text).ToArray();

    // What the screen shows of one object tree, by object name.
    static Dictionary<string, ScreenItem> Shown(GameObject root) =>
        TestScene.Items.Where(i => Under(i.Object.transform, root.transform)).ToDictionary(i => i.Object.name);

    /// <summary>
    /// Walks up the parent chain; reaching the top (null) without meeting root gives false.
    /// </summary>
    static bool Under(Transform t, Transform root) => t != null && (t == root || Under(t.parent, root));

    /// <summary>
    /// Single requires exactly one statistics block per team.
    /// </summary>
    static CommandBlockStatistic Block(TVOutEnumCommandType team) => ManagerCommands.ListCommandBlockStatistics.Single(b => b.CommandType == team);

    static GameObject Card(TVOutEnumCommandType team) => ManagerCommands.ListCommandGameBlockCommands.Single(b => b.CommandType == team).ObgectPrefab;

    [Fact]
    public void LinkRetriesSendsHelloAndPingsShowsFramesAndDropsOnSilence()
    {
        int port = TestScene.ClosedPort();   // refuses until the server comes up
        TestScene.Start(port: port);
        // 150 frames pass with nothing listening, so the display must keep retrying until the
        // listener appears on that port.
        TestScene.Step(150);
        TcpListener listener = Listen(port);
        using TcpClient client = Accept(listener, out TVOutHello hello);
        listener.Stop();
        // Time of connection, the reference for the ping and silence timings below.
        float connectedAt = Time.time;
        // The hello carries the device id as an int, the app version split into three numbers and
        // the device model.
        Assert.Equal(Menu.ConvertDeviceUniqueIdentifierToInt(SystemInfo.deviceUniqueIdentifier), hello.serial_number);
        Assert.Equal(Application.version, hello.major_ver + "." + hello.minor_ver + "." + hello.release_ver);
        Assert.Equal(SystemInfo.deviceModel, hello.device_model);

        NetworkStream stream = client.GetStream();
        Write(stream, CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Bunker", command_red_name = "Reds" });
        Write(stream, CMD_ADD_PLAYER, new TVOutAddPlayer { player_id = 1, player_name = "Anna", command_type = ctRed });
        Write(stream, CMD_CHAT_INFO, new TVOutEventForChat { chat_event = TVOutEnumChatEvent.cheCaptureCP, tvout_player_1_info_for_chat = new TVOutPlayerInfoForChat { player_name = "Anna" } });
        // 120 frames let the three messages reach the screen; the chat line shows the player's
        // name followed by a sprite tag.
        TestScene.Step(120);
        string[] shown = Texts("CameraGame");
        Assert.Contains("Bunker", shown);
        Assert.Contains("Reds", shown);
        Assert.Contains("Anna", shown);
        Assert.Contains(shown, t => t.Contains("Anna <sprite"));
        Assert.Contains("00:00", shown);

        // Steps to 3.1 s after connecting at 60 frames a second; if 2 s have passed, that is (1.1
        // * 60) = 66 steps. The display is expected to have sent a ping frame by then: id 1 with
        // an empty payload.
        TestScene.Step((int)((connectedAt + 3.1f - Time.time) * 60));
        Assert.Equal(new byte[] { 1, 0 }, Read(stream, 2));

        // Pings keep going out, but only incoming data keeps the link.
        TestScene.Step((int)((connectedAt + 9.5f - Time.time) * 60));
        // At 9.5 s the link still counts as connected.
        Assert.Equal(TSocketStateConnect.Connected, SocketUnit.SocketState);
        // Another 360 frames (6 s) with nothing sent to the display end the link, and everything
        // the server had put on screen is cleared.
        TestScene.Step(60 + 300);
        Assert.Equal(TSocketStateConnect.Disconnected, SocketUnit.SocketState);
        shown = Texts("CameraGame");
        Assert.DoesNotContain("Reds", shown);
        Assert.DoesNotContain("Anna", shown);
        Assert.DoesNotContain(shown, t => t.Contains("sprite"));
        Assert.DoesNotContain("00:00", shown);
        Assert.DoesNotContain("Bunker", shown);
    }

    [Fact]
    public void NewServerIsDialledOnlyWhileTheLinkIsDown()
    {
        // Two listeners on free ports, used as the first and the second server.
        TcpListener first = Listen(), second = Listen();
        // The saved address refuses: the link never comes up, and a new server is taken.
        TestScene.Start();
        TestScene.Step(90);
        // None means the link has never come up.
        Assert.Equal(TSocketStateConnect.None, SocketUnit.SocketState);
        // With the link down, a new address is dialled at once.
        SocketUnit.SetServerParams("127.0.0.1", Port(first));
        using TcpClient a = Accept(first, out _);
        first.Stop();
        Assert.NotNull(a);
        // The link is now up, so this address is not dialled; over 720 frames (12 s) the first
        // link drops for silence and the second listener never sees an attempt.
        SocketUnit.SetServerParams("127.0.0.1", Port(second));
        TestScene.Step(12 * 60);
        Assert.Equal(TSocketStateConnect.Disconnected, SocketUnit.SocketState);
        Assert.False(second.Pending());

        // Setting the address again while the link is down makes the display dial it.
        SocketUnit.SetServerParams("127.0.0.1", Port(second));
        using TcpClient b = Accept(second, out TVOutHello hello);
        second.Stop();
        Assert.NotNull(hello);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsUnlessSettingsHideIt()
    {
        TestScene.Start();
        // Reports a Connected status straight to PullListManager, with no socket involved.
        PullListManager.StatusSocketTCP("Connected", TSocketStateConnect.Connected);
        // 125 s is shown as 02:05: two minutes and five seconds.
        TestScene.Send(CMD_TIMER, new TVOutTimer { current_second = 125 });
        TestScene.Step(150);
        Assert.Contains("02:05", Texts("CameraGame"));

        Settings(false);
        TestScene.Step(2);
        Assert.DoesNotContain("02:05", Texts("CameraGame"));
        Settings(true);
        TestScene.Step(2);
        Assert.Contains("02:05", Texts("CameraGame"));
    }

    [Fact]
    public void SettingsTranslateShowFirmwareStopPagingAndLanguageIsRestored()
    {
        TestScene.Start();
        // Switches the statistic camera on so its texts can be checked.
        SceneBuilder.StatisticCamera.enabled = true;
        // The scene starts in Russian, so the statistics header reads "Игрок".
        Assert.Contains("Игрок", Texts("CameraStatistic"));

        Settings(true, TVOutEnumLanguageType.lgENGLISH, 0);
        TestScene.Step(2);
        Assert.Contains("Player", Texts("CameraStatistic"));
        Assert.Contains(MainScript.LanguageMain.ParamLang(TVOutEnumLanguageType.lgENGLISH).PlayerEfficiencyHeader, Texts("CameraStatistic"));
        Assert.Contains("Version Arena:", Texts("UI"));
        Assert.Contains("3.1.4", Texts("UI"));
        // An interval of 0 switches paging off but leaves TimeChangeLayers at 3 instead of storing
        // 0.
        Assert.False(MainScript.OnChangeLayersTable);
        Assert.Equal(3, MainScript.TimeChangeLayers);
        // An interval of 3 after paging was off turns it back on.
        Settings(true, TVOutEnumLanguageType.lgENGLISH, 3);
        TestScene.Step(2);
        Assert.True(MainScript.OnChangeLayersTable);

        // A restart that keeps saved preferences comes up in English again. Without settings from
        // the server, the UI shows the "Version TV-out:" label instead of the arena firmware.
        TestScene.Start(keepPrefs: true);
        SceneBuilder.StatisticCamera.enabled = true;
        Assert.Contains("Player", Texts("CameraStatistic"));
        Assert.Contains("Version TV-out:", Texts("UI"));
    }

    [Fact]
    public void GameStateShowsPauseClearsChatAndFillsLastGameByPlace()
    {
        TestScene.Start();
        TestScene.Send(CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Final", command_red_name = "Reds", command_blue_name = "Blues" });
        TestScene.Send(CMD_COMMAND_STATISTIC, new TVOutCommandStatistic { command_type = ctRed, score = 30 });
        TestScene.Send(CMD_COMMAND_STATISTIC, new TVOutCommandStatistic { command_type = ctBlue, score = 50 });
        TestScene.Send(CMD_COMMAND_PLACE, new TVOutCommandPlace { command_type = ctBlue, place = 1 });
        TestScene.Send(CMD_COMMAND_PLACE, new TVOutCommandPlace { command_type = ctRed, place = 2 });
        TestScene.Send(CMD_CHAT_INFO, new TVOutEventForChat { chat_event = TVOutEnumChatEvent.cheCaptureCP, tvout_player_1_info_for_chat = new TVOutPlayerInfoForChat { player_name = "Anna" } });
        TestScene.Step(8);
        State(sgPause);
        Assert.Contains("[OrigPause]", Texts("CameraGame"));
        State(sgStart);
        Assert.DoesNotContain("[OrigPause]", Texts("CameraGame"));
        Assert.Contains(Texts("CameraGame"), t => t.Contains("Anna"));

        // Asking for the last statistics before the stop is what makes sgStop show the last-game
        // frame.
        TestScene.Send(CMD_SHOW_LAST_STATISTIC, new TVOutShowLastStatistic { showing = true });
        State(sgStop);
        // Items are grouped by object name because some names, such as PositionCommand, appear
        // once per team.
        var frame = TestScene.Items.Where(i => i.Camera == "CameraGame").GroupBy(i => i.Object.name).ToDictionary(g => g.Key, g => g.ToList());
        Assert.Equal("Final", frame["LastScenariyName"].Single().Text);
        Assert.Equal("Blues", frame["CommandBlueName"].Single().Text);
        // Scores carry the Russian label, since this test keeps the default language.
        Assert.Equal("Очки: 30", frame["CommandRedScore"].Single().Text);
        Assert.Equal("Очки: 50", frame["CommandBlueScore"].Single().Text);
        // Blue took place 1, so its name sits to the left of red's.
        Assert.True(frame["CommandBlueName"].Single().X < frame["CommandRedName"].Single().X);
        Assert.Equal("[Position1]", frame["PositionCommand"].OrderBy(i => i.X).First().Text);

        State(sgPause);
        // Starting from pause with sgStartWithChatClear removes the pause mark and also the chat
        // line about Anna.
        State(sgStartWithChatClear);
        Assert.DoesNotContain("[OrigPause]", Texts("CameraGame"));
        Assert.DoesNotContain(Texts("CameraGame"), t => t.Contains("Anna"));
    }

    [Fact]
    public void GameInfoSizesScenarioFitsTeamNamesAndMarksTeamsInScenario()
    {
        const string longName = "Extraordinary Reds Team";
        TestScene.Start();
        SceneBuilder.StatisticCamera.enabled = true;
        TestScene.Send(CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Capture the flag 2", command_red_name = longName, command_blue_name = "Blues" });
        Add(1, ctRed);
        Add(2, ctBlue);
        TestScene.Step(5);
        // The scenario "Capture the flag 2" gets characterSize 0.11; the shorter "Duel" below gets
        // 0.15.
        Assert.Equal(0.11f, MainScript.TypeGame.characterSize);
        string onCard = Shown(Card(ctRed))["CommandName"].Text;
        string onBlock = Shown(Block(ctRed).ObgectPrefab)["BlockCommandName"].Text;
        // Both views cut the long name to a prefix: the team card's is shorter than the statistics
        // block's, and both are shorter than the full name.
        Assert.StartsWith(onCard, onBlock);
        Assert.StartsWith(onBlock, longName);
        Assert.True(onCard.Length < onBlock.Length && onBlock.Length < longName.Length);
        Assert.Equal("Blues", Shown(Card(ctBlue))["CommandName"].Text);
        // Only the teams named in the game info count as in the scenario.
        Assert.Equal(new[] { true, true, false, false }, new[] { ctRed, ctBlue, ctYellow, ctGreen }.Select(t => Block(t).CommandInScenary));

        // "none" (the default) takes a team out of the scenario; it never shows as a name.
        TestScene.Send(CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Duel", command_blue_name = "Blues" });
        TestScene.Step(2);
        Assert.Equal(0.15f, MainScript.TypeGame.characterSize);
        Assert.False(Block(ctRed).CommandInScenary);
        Assert.True(Block(ctBlue).CommandInScenary);
        Assert.DoesNotContain("none", Texts("CameraGame").Concat(Texts("CameraStatistic")));
    }

    [Fact]
    public void TeamScoresAndPlacesKeepUnsentValuesAndOrderBlocksInPlay()
    {
        TestScene.Start();
        SceneBuilder.StatisticCamera.enabled = true;
        TestScene.Send(CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Cup", command_red_name = "Reds", command_blue_name = "Blues", command_yellow_name = "Yellows" });
        Add(1, ctRed);
        Add(2, ctBlue);
        TestScene.Send(CMD_COMMAND_STATISTIC, new TVOutCommandStatistic { command_type = ctRed, score = 30, count_win_team = 2, count_destroy_base = 1 });
        // Only count_destroy_base is set here; score 30 and wins 2 from the previous message are
        // expected to stay, and the base count becomes 4.
        TestScene.Send(CMD_COMMAND_STATISTIC, new TVOutCommandStatistic { command_type = ctRed, count_destroy_base = 4 });
        TestScene.Send(CMD_COMMAND_PLACE, new TVOutCommandPlace { command_type = ctBlue, place = 1 });
        TestScene.Send(CMD_COMMAND_PLACE, new TVOutCommandPlace { command_type = ctRed, place = 2 });
        TestScene.Send(CMD_COMMAND_PLACE, new TVOutCommandPlace { command_type = ctYellow, place = 3 });
        // No place is given here, so red keeps place 2.
        TestScene.Send(CMD_COMMAND_PLACE, new TVOutCommandPlace { command_type = ctRed });
        TestScene.Step(300);

        var red = Shown(Block(ctRed).ObgectPrefab);
        var blue = Shown(Block(ctBlue).ObgectPrefab);
        Assert.Equal(new[] { "30", "2", "4" }, new[] { "BlockCommandScore", "CountWinCup", "CountDestroyBase" }.Select(n => red[n].Text));
        Assert.Equal("30", Shown(Card(ctRed))["CommandScores"].Text);
        Assert.Equal("[OrigBlockCommandStatisticPlace1]", blue["BlockCommandPlace"].Text);
        Assert.Equal("[OrigBlockCommandStatisticPlace2]", red["BlockCommandPlace"].Text);
        // Name positions follow place: blue (1st) and red (2nd) sit at different X.
        Assert.Equal(-29.87f, blue["BlockCommandName"].X, 0.01f);
        Assert.Equal(-25.52f, red["BlockCommandName"].X, 0.01f);
        // Yellow is named and ranked 3rd but has no players, so nothing of its block is shown.
        Assert.Empty(Shown(Block(ctYellow).ObgectPrefab));
    }
}
