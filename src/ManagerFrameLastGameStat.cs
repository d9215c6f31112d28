/*
 * Lays out the last game's result frames for the red, blue, yellow and green teams.
 * ShowCommandFrameLastGameStatistic reads ManagerCommands.ListCommandBlockStatistics. It moves the
 * frames of teams present in the scenario to y = -0.23 and the rest down to y = -12, then sorts
 * the present ones by place. One of four alignment methods, chosen by how many teams are present,
 * spreads them around a centre taken from the game camera's bounds and gives each a place badge.
 * The badges come from static copies of inspector sprites that Awake fills, so an instance must
 * have woken before the static methods run.
 */
using System;
using System.Collections.Generic;
using tvout;
using UnityEngine;

/// <summary>
/// Pairs a team's result frame with the place read from the statistics; a list of these is what
/// gets sorted and laid out.
/// </summary>
public class LastCommandInfo
{
    public GameObject CommandFrame;
    public int CommandPlace;
}

public class ManagerFrameLastGameStat : MonoBehaviour
{
    /// <summary>
    /// Badge sprites set in the inspector, first place to fourth; Awake copies them into the static
    /// fields below.
    /// </summary>
    public Sprite Position1;
    public Sprite Position2;
    public Sprite Position3;
    public Sprite Position4;

    /// <summary>
    /// Static copies that the static methods read; they stay null until some instance's Awake runs,
    /// and the last Awake to run decides their values.
    /// </summary>
    static Sprite Posit1;
    static Sprite Posit2;
    static Sprite Posit3;
    static Sprite Posit4;

    /// <summary>
    /// Rebuilt on every call to ShowCommandFrameLastGameStatistic; after sorting, index 0 holds the
    /// lowest place number and gets the first badge.
    /// </summary>
    static List<LastCommandInfo> UsedCommands = new List<LastCommandInfo>();

    /// <summary>
    /// Centres one frame on x = (bounds.x + bounds.width) / 2, with y fixed at -0.23 and z kept,
    /// and gives it the first-place badge.
    /// </summary>
    static void AlignmentWhenOneCommand(GameObject CommandFrame1)
    {
        // The frame needs a child named PositionCommand with a SpriteRenderer; transform.Find
        // returns null otherwise and this line throws.
        CommandFrame1.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit1;

        var CameraBounds = Utils.GetCameraBounds(MainScript.CameraGame);
        float tempX = (CameraBounds.x + CameraBounds.width) / 2;
        CommandFrame1.transform.position = new Vector3(tempX, -0.23f, CommandFrame1.transform.position.z);
    }
    /// <summary>
    /// Places two frames 3 units left and right of the same centre, so their centres are 6 apart;
    /// the first argument gets the first badge and the left slot.
    /// </summary>
    static void AlignmentWhenTwoCommands(GameObject CommandFrame1, GameObject CommandFrame2)
    {
        CommandFrame1.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit1;
        CommandFrame2.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit2;

        var CameraBounds = Utils.GetCameraBounds(MainScript.CameraGame);
        float tempX1 = (CameraBounds.x + CameraBounds.width) / 2-3;
        float tempX2 = (CameraBounds.x + CameraBounds.width) / 2+3;
        CommandFrame1.transform.position = new Vector3(tempX1, -0.23f, CommandFrame1.transform.position.z);
        CommandFrame2.transform.position = new Vector3(tempX2, -0.23f, CommandFrame2.transform.position.z);

    }
    /// <summary>
    /// Three frames at centre - 6, centre and centre + 6, with badges one to three in argument
    /// order.
    /// </summary>
    static void AlignmentWhenThreeCommands(GameObject CommandFrame1,GameObject CommandFrame2,GameObject CommandFrame3)
    {
        CommandFrame1.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit1;
        CommandFrame2.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit2;
        CommandFrame3.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit3;


        var CameraBounds = Utils.GetCameraBounds(MainScript.CameraGame);
        float tempX1 = (CameraBounds.x + CameraBounds.width) / 2-6;
        float tempX2 = (CameraBounds.x + CameraBounds.width) / 2;
        float tempX3 = (CameraBounds.x + CameraBounds.width) / 2+6;
        CommandFrame1.transform.position = new Vector3(tempX1, -0.23f, CommandFrame1.transform.position.z);
        CommandFrame2.transform.position = new Vector3(tempX2, -0.23f, CommandFrame2.transform.position.z);
        CommandFrame3.transform.position = new Vector3(tempX3, -0.23f, CommandFrame3.transform.position.z);
    }
    /// <summary>
    /// Four frames at offsets -6.5, -2.15, +2.15 and +6.5 from the centre, leaving gaps of 4.35,
    /// 4.3 and 4.35 between neighbours; badges one to four in argument order.
    /// </summary>
    static void AlignmentWhenFourCommands(GameObject CommandFrame1, GameObject CommandFrame2, GameObject CommandFrame3,GameObject CommandFrame4)
    {
        CommandFrame1.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit1;
        CommandFrame2.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit2;
        CommandFrame3.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit3;
        CommandFrame4.transform.Find("PositionCommand").GetComponent<SpriteRenderer>().sprite = Posit4;

        var CameraBounds = Utils.GetCameraBounds(MainScript.CameraGame);
        float tempX1 = (CameraBounds.x + CameraBounds.width) / 2-6.5f;
        float tempX2 = (CameraBounds.x + CameraBounds.width) / 2-2.15f;
        float tempX3 = (CameraBounds.x + CameraBounds.width) / 2+2.15f;
        float tempX4 = (CameraBounds.x + CameraBounds.width) / 2+6.5f;
        CommandFrame1.transform.position = new Vector3(tempX1, -0.23f, CommandFrame1.transform.position.z);
        CommandFrame2.transform.position = new Vector3(tempX2, -0.23f, CommandFrame2.transform.position.z);
        CommandFrame3.transform.position = new Vector3(tempX3, -0.23f, CommandFrame3.transform.position.z);
        CommandFrame4.transform.position = new Vector3(tempX4, -0.23f, CommandFrame4.transform.position.z);
    }

    /// <summary>
    /// Moves the given frame to the given position and changes nothing else.
    /// </summary>
    public static void ShowFrameLastGameStat(GameObject Frame, Vector3 NewPosition)
    {
        Frame.transform.position = NewPosition;
    }

    /// <summary>
    /// Orders UsedCommands by ascending place, so place 1 comes before place 3; List.Sort is not
    /// stable, so two entries with equal places may come out in either order.
    /// </summary>
    public static void SortOnCommandPlace()
    {
        UsedCommands.Sort((LastCommandInfo x, LastCommandInfo y) => x.CommandPlace.CompareTo(y.CommandPlace));
    }

    /// <summary>
    /// Each frame argument must be non-null even when its team is absent, because every branch
    /// below moves it.
    /// </summary>
    public static void ShowCommandFrameLastGameStatistic(GameObject CommandFrameRed,GameObject CommandFrameBlue,GameObject CommandFrameGreen,GameObject CommandFrameYellow)
    {
        // Clearing first keeps entries from an earlier call from being laid out again.
        UsedCommands.Clear();
        LastCommandInfo LCInfo;
        // Each count is 0 or 1, never more; a place stays 0 when its team has no matching entry.
        int CountRed = 0, CountBlue = 0, CountYellow = 0,CountGreen = 0;
        int PlaceRed = 0, PlaceBlue = 0, PlaceYellow = 0, PlaceGreen = 0;

        // A colour counts only when an entry of that type is marked as in the scenario; if several
        // match, the last one's Place wins.
        foreach (CommandBlockStatistic CBS in ManagerCommands.ListCommandBlockStatistics)
        {
            if ((CBS.CommandType == TVOutEnumCommandType.ctRed) && (CBS.CommandInScenary == true))
            {
                CountRed = 1;
                PlaceRed = CBS.Place;
            }
            if ((CBS.CommandType == TVOutEnumCommandType.ctBlue) && (CBS.CommandInScenary == true))
            {
                CountBlue = 1;
                PlaceBlue = CBS.Place;
            }
            if ((CBS.CommandType == TVOutEnumCommandType.ctYellow) && (CBS.CommandInScenary == true))
            {
                CountYellow = 1;
                PlaceYellow = CBS.Place;
            }
            if ((CBS.CommandType == TVOutEnumCommandType.ctGreen) && (CBS.CommandInScenary == true))
            {
                CountGreen = 1;
                PlaceGreen = CBS.Place;
            }
        }
        if (CountRed == 1)
        {
            // Present teams go to the display row at y = -0.23; x is left alone here and is set
            // later by the alignment step.
            CommandFrameRed.transform.position = new Vector3(CommandFrameRed.transform.position.x, -0.23f, CommandFrameRed.transform.position.z);
            LCInfo = new LastCommandInfo() { CommandFrame = CommandFrameRed, CommandPlace = PlaceRed };
            UsedCommands.Add(LCInfo);
        }
        else 
        {
            // Absent teams are parked at y = -12 with x and z kept, and are left out of
            // UsedCommands.
            CommandFrameRed.transform.position = new Vector3(CommandFrameRed.transform.position.x, -12, CommandFrameRed.transform.position.z);
        }
        if (CountBlue == 1) 
        {
            CommandFrameBlue.transform.position = new Vector3(CommandFrameBlue.transform.position.x, -0.23f, CommandFrameBlue.transform.position.z);
            LCInfo = new LastCommandInfo() { CommandFrame = CommandFrameBlue, CommandPlace = PlaceBlue };
            UsedCommands.Add(LCInfo);
        }
        else
        {
            CommandFrameBlue.transform.position = new Vector3(CommandFrameBlue.transform.position.x, -12, CommandFrameBlue.transform.position.z);
        }
        if (CountYellow == 1)
        {
            CommandFrameYellow.transform.position = new Vector3(CommandFrameYellow.transform.position.x, -0.23f, CommandFrameYellow.transform.position.z);
            LCInfo = new LastCommandInfo() { CommandFrame = CommandFrameYellow, CommandPlace = PlaceYellow };
            UsedCommands.Add(LCInfo);
        }
        else
        {
            CommandFrameYellow.transform.position = new Vector3(CommandFrameYellow.transform.position.x, -12, CommandFrameYellow.transform.position.z);
        }
        if (CountGreen == 1)
        {
            CommandFrameGreen.transform.position = new Vector3(CommandFrameGreen.transform.position.x, -0.23f, CommandFrameGreen.transform.position.z);
            LCInfo = new LastCommandInfo() { CommandFrame = CommandFrameGreen, CommandPlace = PlaceGreen };
            UsedCommands.Add(LCInfo);
        }
        else
        {
            CommandFrameGreen.transform.position = new Vector3(CommandFrameGreen.transform.position.x, -12, CommandFrameGreen.transform.position.z);
        }
        // Sorting before alignment ties badge order to place: with red at place 2 and green at
        // place 1, green comes first, gets the first badge and takes the leftmost slot.
        SortOnCommandPlace();
        // Zero present teams matches no case, so no frame is aligned and every frame stays where
        // the branches above put it.
        switch (UsedCommands.Count)
        {
            case 1:
                AlignmentWhenOneCommand(UsedCommands[0].CommandFrame);
                break;
            case 2:
                AlignmentWhenTwoCommands(UsedCommands[0].CommandFrame, UsedCommands[1].CommandFrame);
                break;
            case 3:
                AlignmentWhenThreeCommands(UsedCommands[0].CommandFrame, UsedCommands[1].CommandFrame,UsedCommands[2].CommandFrame);
                break;
            case 4:
                AlignmentWhenFourCommands(UsedCommands[0].CommandFrame, UsedCommands[1].CommandFrame, UsedCommands[2].CommandFrame, UsedCommands[3].CommandFrame);
                break;
        }

    }

    /// <summary>
    /// Copies the inspector sprites into the statics that the static layout methods read.
    /// </summary>
    void Awake()
    {
        Posit1 = Position1;
        Posit2 = Position2;
        Posit3 = Position3;
        Posit4 = Position4;
    }
}
