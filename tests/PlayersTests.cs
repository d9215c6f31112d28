/*
 * Checks that players added and updated through protobuf frames show as cards on the game camera
 * and as results-table lines on the statistic camera. Add, Shown and Names are the only helpers:
 * each test first calls TestScene.Start, which resets the scripts' statics, and then queues frames
 * with Send and runs frames with Step before reading the screen. Shown builds a lookup of
 * "Parent/Child" keys from screen items whose parent name starts with "Player". Names reduces that
 * lookup to the sorted name texts of one camera.
 */
using System.Collections.Generic;
using System.Linq;
using NamespaceProtoBuffer;
using tvout;
using UnityEngine;
using Xunit;

/// <summary>
/// Player cards on the game camera and results-table lines on the statistic camera.
/// </summary>
public class PlayersTests
{
    /// <summary>
    /// Only queues the command frame; the tests step the scene before reading the result.
    /// </summary>
    static void Add(int id, string name, TVOutEnumCommandType team) =>
        TestScene.Send(ParserProtoBuffer.CMD_ADD_PLAYER, new TVOutAddPlayer { player_id = id, player_name = name, command_type = team });

    // What one camera shows of the cards or lines, keyed "PlayerCard_1/Score".
    static Dictionary<string, ScreenItem> Shown(string camera) =>
        TestScene.Items.Where(i => i.Camera == camera && i.Object.transform.parent != null && i.Object.transform.parent.gameObject.name.StartsWith("Player"))
            .ToDictionary(i => i.Object.transform.parent.gameObject.name + "/" + i.Object.name);

    /// <summary>
    /// Sorting makes page checks independent of on-screen order; the "00" padding in the second
    /// test keeps the alphabetical and numeric orders the same.
    /// </summary>
    static List<string> Names(string camera) =>
        Shown(camera).Where(p => p.Key.EndsWith("/Name")).Select(p => p.Value.Text).OrderBy(n => n).ToList();

    [Fact]
    public void PlayersShowOnCardsAndLinesByTeamScoreAndPlace()
    {
        TestScene.Start();
        SceneBuilder.StatisticCamera.enabled = true;
        Add(1, "Anna-Maria Longname", TVOutEnumCommandType.ctRed);
        Add(2, "Boris", TVOutEnumCommandType.ctBlue);
        TestScene.Send(ParserProtoBuffer.CMD_PLAYER_STATISTIC, new TVOutPlayerStatistic { player_id = 1, score = 30, fragov = 4, shots = 12 });
        // This message carries deaths only, yet the score of 30 and frags of 4 sent before it are
        // still expected afterwards.
        TestScene.Send(ParserProtoBuffer.CMD_PLAYER_STATISTIC, new TVOutPlayerStatistic { player_id = 1, deaths = 2 });
        TestScene.Send(ParserProtoBuffer.CMD_PLAYER_PLACE, new TVOutPlayerPlace { player_id = 2, place = 1 });
        TestScene.Send(ParserProtoBuffer.CMD_PLAYER_PLACE, new TVOutPlayerPlace { player_id = 1, place = 2 });
        // Boris moves to red, so both cards share one column and his avatar becomes the red one.
        TestScene.Send(ParserProtoBuffer.CMD_CHANGE_PLAYER_COMMAND, new TVOutChangePlayerCommand { player_id = 2, command_type = TVOutEnumCommandType.ctRed });
        // 120 frames at the default 1/60 s is two seconds of scene time.
        TestScene.Step(120);

        var cards = Shown("CameraGame");
        // The 19-character name is cut to its first 16 characters.
        Assert.Equal("Anna-Maria Longn", cards["PlayerCard_1/Name"].Text);
        Assert.Equal(new[] { "30", "0", "2", "4" }, new[] { "Score", "Lifes", "Deaths", "Frags" }.Select(f => cards["PlayerCard_1/" + f].Text));
        Assert.Equal("[RedAvatar_2]", cards["PlayerCard_2/Avatar"].Text);
        // Both in the red column, the higher score on top.
        float top = cards["PlayerCard_1/Name"].Y;
        Assert.Equal(cards["PlayerCard_1/Name"].X, cards["PlayerCard_2/Name"].X);
        Assert.True(cards["PlayerCard_2/Name"].Y < top);

        var lines = Shown("CameraStatistic");
        // Hits was never sent, so it reads 0; Place comes from the place message, not from the
        // score.
        Assert.Equal(new[] { "2", "30", "12", "0", "4" }, new[] { "Place", "Score", "Shots", "Hits", "Frags" }.Select(f => lines["PlayerLine_1/" + f].Text));
        float firstRow = lines["PlayerLine_2/Name"].Y;
        // Boris, at place 1, is on the top row although his score is lower, so the table is
        // ordered by place.
        Assert.True(lines["PlayerLine_1/Name"].Y < firstRow);

        TestScene.Send(ParserProtoBuffer.CMD_DELETE_PLAYER, new TVOutDeletePlayer { player_id = 2 });
        TestScene.Step(120);
        cards = Shown("CameraGame");
        lines = Shown("CameraStatistic");
        Assert.DoesNotContain("PlayerCard_2/Name", cards.Keys);
        Assert.DoesNotContain("PlayerLine_2/Name", lines.Keys);
        // Deleting the other player leaves the remaining card and line where they were.
        Assert.Equal(top, cards["PlayerCard_1/Name"].Y);
        Assert.Equal(firstRow, lines["PlayerLine_1/Name"].Y);
    }

    [Fact]
    public void LongColumnAndTableArePagedThroughLayers()
    {
        TestScene.Start();
        for (int id = 1; id <= 30; id++)
            Add(id, "P" + id.ToString("00"), TVOutEnumCommandType.ctRed);
        TestScene.Step(32);
        // A step just longer than the layer-change time turns exactly one page per call.
        float turn = MainScript.TimeChangeLayers + 0.01f;

        // 12 cards of 0.6 fit under the team card on the game camera (height 9): pages of 12, 12, 6.
        List<string> page1 = Names("CameraGame");
        Assert.Equal(Enumerable.Range(1, 12).Select(i => "P" + i.ToString("00")), page1);
        TestScene.Step(1, turn);
        Assert.Equal(Enumerable.Range(13, 12).Select(i => "P" + i.ToString("00")), Names("CameraGame"));
        TestScene.Step(1, turn);
        Assert.Equal(6, Names("CameraGame").Count);
        TestScene.Step(1, turn);
        // After the short third page, the paging wraps back to the first.
        Assert.Equal(page1, Names("CameraGame"));

        // The table pages only while OnChangeLayersTable is set.
        SceneBuilder.StatisticCamera.enabled = true;
        MainScript.OnChangeLayersTable = false;
        List<string> table1 = Names("CameraStatistic");
        // The table holds 13 rows per page.
        Assert.Equal(13, table1.Count);
        TestScene.Step(1, turn);
        Assert.Equal(table1, Names("CameraStatistic"));
        MainScript.OnChangeLayersTable = true;
        TestScene.Step(1, turn);
        // Once the table turns, none of the first page's names remain.
        Assert.Empty(Names("CameraStatistic").Intersect(table1));
    }
}
