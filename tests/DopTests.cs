/*
 * Drives the display through TestScene with messages about DOP devices (KTSmart, MS, Sirius), then
 * checks what the DOP_Camera shows. Each test starts a fresh scene and sends a device's add
 * message before its statistics, captures, winner or crash state. It steps frames so the screen
 * catches up, then reads the items as text. The helpers build the id-and-type header that ties
 * every later message to the device it was added as. They also filter and look up items on the DOP
 * camera.
 */
using System.Collections.Generic;
using System.Linq;
using NamespaceProtoBuffer;
using tvout;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena's extra devices on the DOP camera.
/// </summary>
public class DopTests
{
    /// <summary>
    /// Every DOP message carries this id/type pair; the same id in a later statistic, capture or
    /// state message addresses the device added with it.
    /// </summary>
    static TVOutDopInfo Info(int id, TVOutEnumDopType type) => new TVOutDopInfo { dop_id = id, dop_type = type };

    static void AddKTSmart(int id, TVOutEnumKTSmartType type) =>
        TestScene.Send(ParserProtoBuffer.CMD_ADD_KTSMART, new TVOutAddKTSmartDop { dop_info = Info(id, TVOutEnumDopType.dtDopKTSmart), ktsmart_type = type });

    static void Capture(int id, TVOutEnumDopType type, int color) =>
        TestScene.Send(ParserProtoBuffer.CMD_DOP_CAPTURE_COLOR_TEAM, new TVOutDopCaptureColorTeam { dop_info = Info(id, type), color_team = color });

    /// <summary>
    /// Rebuilt on each access from TestScene.Items, so it reflects the most recent Step and not a
    /// snapshot.
    /// </summary>
    static List<ScreenItem> Dop => TestScene.Items.Where(i => i.Camera == "DOP_Camera").ToList();

    /// <summary>
    /// Single fails the test when the text is missing from the DOP camera or appears on more than
    /// one item.
    /// </summary>
    static ScreenItem Shown(string text) => Dop.Single(i => i.Text == text);

    /// <summary>
    /// Labels come from the table of the language the scene runs in, so the expected texts follow
    /// whatever language is current.
    /// </summary>
    static CustomLanguage Lang => MainScript.LanguageMain.ParamLang(MainScript.LanguageType);

    [Fact]
    public void DevicesShowValuesCaptureWinnerAndCrash()
    {
        TestScene.Start();
        TestScene.Send(ParserProtoBuffer.CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Domination", command_red_name = "Reds", command_blue_name = "Blues" });
        AddKTSmart(1, TVOutEnumKTSmartType.ktstTimeCapture);
        TestScene.Send(ParserProtoBuffer.CMD_ADD_MS, new TVOutAddMSDop { dop_info = Info(2, TVOutEnumDopType.dtDopMS), ms_type = TVOutEnumMSType.mstControlPoint });
        // First reading for device 1: red 30, blue 10.
        TestScene.Send(ParserProtoBuffer.CMD_STATISTIC_DOP, new TVOutDopStatistic { dop_info = Info(1, TVOutEnumDopType.dtDopKTSmart), red_value = 30, blue_value = 10 });
        // blue_value is left at 11111: blue keeps its 10.
        TestScene.Send(ParserProtoBuffer.CMD_STATISTIC_DOP, new TVOutDopStatistic { dop_info = Info(1, TVOutEnumDopType.dtDopKTSmart), red_value = 40 });
        // MS 2 is captured with team colour 1, which the checks below expect to show as
        // [BluePoint] and not [RedPoint].
        Capture(2, TVOutEnumDopType.dtDopMS, 1);
        // Winner colour 0 is expected to colour the Winner text with ManagerCommands.RedColor.
        TestScene.Send(ParserProtoBuffer.CMD_DOP_TEAM_WINNER, new TVOutDopTeamWiner { dop_info = Info(1, TVOutEnumDopType.dtDopKTSmart), color_team = 0 });
        TestScene.Send(ParserProtoBuffer.CMD_DOP_STATE, new TVOutDopState { dop_info = Info(2, TVOutEnumDopType.dtDopMS), crash_state = true });
        TestScene.Step(10);

        List<string> texts = Dop.Select(i => i.Text).ToList();
        Assert.Contains(Lang.KTSmart + " 1", texts);
        Assert.Contains(Lang.CaptureTime, texts);
        Assert.Contains(Lang.MS + " 2", texts);
        Assert.Contains(Lang.ControlPoint, texts);
        // Two teams in the scenario: two value rows with sliders as long as their share.
        Assert.True(Shown("40").Y > Shown("10").Y);
        // Slider length is the team's share of the total: red 40 / (40 + 10) = 0.8, blue 10 / 50 =
        // 0.2.
        Assert.Equal(0.8f, Shown("[OrigSliderRed]").Object.transform.localScale.x, 3);
        Assert.Equal(0.2f, Shown("[OrigSliderBlue]").Object.transform.localScale.x, 3);
        // The game info names only a red and a blue team, so no yellow slider is built.
        Assert.DoesNotContain("[OrigSliderYellow]", texts);
        Assert.Contains("[BluePoint]", texts);
        Assert.DoesNotContain("[RedPoint]", texts);
        Assert.Equal((Color)ManagerCommands.RedColor, Shown("Winner").Object.GetComponent<TextMesh>().color);
        // The crash marker sits under the same parent as the capture point, which is MS 2's row.
        Assert.Equal(Shown("[BluePoint]").Object.transform.parent, Shown("[DopCrash]").Object.transform.parent);
    }

    [Fact]
    public void ChatMakesRoomByDeviceCountAndANewGameClearsTheDevices()
    {
        TestScene.Start();
        for (int id = 1; id <= 3; id++)
            AddKTSmart(id, TVOutEnumKTSmartType.ktstCaptureFlag);
        TestScene.Step(4);
        // Three devices leave 10 chat lines, and the chat background is the variant for that many
        // device rows.
        Assert.Equal(10, MainScript.ChatLineCount);
        Assert.Contains("[OrigChat_2_LineDopSprite]", TestScene.Screen);

        // A new game info clears every device; with none left the chat grows to 19 lines with the
        // no-device sprite.
        TestScene.Send(ParserProtoBuffer.CMD_GAME_INFO, new TVOutGameInfo { scenariy_name = "Next" });
        TestScene.Step(2);
        Assert.Empty(Dop);
        Assert.Equal(19, MainScript.ChatLineCount);
        Assert.Contains("[OrigChatNoDopSprite]", TestScene.Screen);
    }

    [Fact]
    public void DevicesBeyondOneScreenArePagedUnlessPagingIsOff()
    {
        TestScene.Start();
        for (int id = 1; id <= 9; id++)
            AddKTSmart(id, TVOutEnumKTSmartType.ktstCaptureFlag);
        TestScene.Step(10);
        // Nine devices and eight rows per page: page one holds devices 1 to 8, and page two holds
        // only device 9.
        string first = Lang.KTSmart + " 1", last = Lang.KTSmart + " 9";
        List<string> names() => Dop.Select(i => i.Text).Where(t => t.StartsWith(Lang.KTSmart)).ToList();
        Assert.Equal(8, names().Count);
        Assert.DoesNotContain(last, names());

        // A step that spans one paging interval turns the page: to device 9 alone, then back to
        // the first page.
        TestScene.Step(1, MainScript.TimeChangeLayers);
        Assert.Equal(new[] { last }, names());
        TestScene.Step(1, MainScript.TimeChangeLayers);
        Assert.Contains(first, names());

        // An interval of 0 turns paging off: the first page stays.
        TestScene.Send(ParserProtoBuffer.CMD_SETTINGS, new TVOutSettings { current_language = MainScript.LanguageType, time_auto_change_players = 0 });
        // The settings get two frames to apply before a full paging interval is stepped.
        TestScene.Step(2);
        TestScene.Step(1, MainScript.TimeChangeLayers);
        Assert.Contains(first, names());
    }

    [Fact]
    public void TugOfWarFillsSlotsInCaptureOrderAndABaseBurnsWhenOutOfOrder()
    {
        TestScene.Start();
        AddKTSmart(1, TVOutEnumKTSmartType.ktstTugOfWar);
        TestScene.Send(ParserProtoBuffer.CMD_ADD_SIRIUS, new TVOutAddSiriusDop { dop_info = Info(2, TVOutEnumDopType.dtDopSirius), sirius_type = TVOutEnumSiriusType.sirtBase, base_command = TVOutEnumCommandType.ctGreen });
        // Blue (colour 1) captures first, then red (colour 0); this order decides which team takes
        // the first slot.
        Capture(1, TVOutEnumDopType.dtDopKTSmart, 1);
        Capture(1, TVOutEnumDopType.dtDopKTSmart, 0);
        // Tug-of-war shares: blue 10 / (30 + 10) = 25%, red 30 / 40 = 75%.
        TestScene.Send(ParserProtoBuffer.CMD_STATISTIC_DOP, new TVOutDopStatistic { dop_info = Info(1, TVOutEnumDopType.dtDopKTSmart), red_value = 30, blue_value = 10 });
        // The Sirius base was added with base_command ctGreen, so its value 80 is expected in
        // GreenColor.
        TestScene.Send(ParserProtoBuffer.CMD_STATISTIC_DOP, new TVOutDopStatistic { dop_info = Info(2, TVOutEnumDopType.dtDopSirius), green_value = 80 });
        // Crashing the base is expected to add both the [Fire] and [BangFire] items.
        TestScene.Send(ParserProtoBuffer.CMD_DOP_STATE, new TVOutDopState { dop_info = Info(2, TVOutEnumDopType.dtDopSirius), crash_state = true });
        TestScene.Step(9);

        // Blue captured first, so it holds the first slot.
        Assert.True(Shown("25%").Y > Shown("75%").Y);
        Assert.Equal((Color)ManagerCommands.GreenColor, Shown("80").Object.GetComponent<TextMesh>().color);
        Assert.Contains("[Fire]", Dop.Select(i => i.Text));
        Assert.Contains("[BangFire]", Dop.Select(i => i.Text));

        // A capture with colour 4 is expected to remove the percentage rows.
        Capture(1, TVOutEnumDopType.dtDopKTSmart, 4);
        TestScene.Step(2);
        Assert.DoesNotContain(Dop, i => i.Text.EndsWith("%"));
    }
}
