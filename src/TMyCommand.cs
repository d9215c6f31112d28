/*
 * Holds one team's data from the server (caption, score, key-task time, accuracy and player count)
 * together with the UI objects that display it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TMyCommand
{
    /// <summary>
    /// Assigned by TMyCommandList.AddCommand from a running counter.
    /// </summary>
    public float UID;

    /// <summary>
    /// TMyCommandList clears this once a server caption or server statistics arrive for this team.
    /// </summary>
    public bool NewCommand = true; // новая команда или нет

    public float iPlayerPosX;
    public float iPlayerPosY;
    public float iPlayerWidth;
    public float iPlayerHeight;

    public string CaptionFromServer = string.Empty;
    /// <summary>
    /// Used as the lookup key and the sort key in TMyCommandList.
    /// </summary>
    public int Number; // номер в логическом списке



    public int ScoreFromServer;

    public int TimeKTFromServer;

    public int AccuracyFromServer;

    public int PlayerCountInCommand; // количество игроков, вошедших в команду

    public GameObject CommandLabel;
    public GameObject CommandCaption;
    public GameObject CommandScoreCaption;
    public GameObject CommandScore;

    public GameObject CommandBlock;
    public GameObject CommandNameBlock;
    public GameObject CommandScoresBlock;
    public GameObject CommandScoresTextBlock;
    public GameObject CommandAccuracyBlock;
    public GameObject CommandAccuracyTextBlock;
    public GameObject CommandTimeKTBlock;
    public GameObject CommandTimeKT_TextBlock;
    
    public string Caption
    {
        get{
            // With no server caption and Number 3, this returns "Command 3". Name always returns
            // that text, whatever the caption.
            if (CaptionFromServer != string.Empty)
                return CaptionFromServer;
            else
                return "Command " + Number.ToString();
        }
    }

    public string Name
    {
        get
        {
            return "Command " + Number.ToString();
        }
    }
};
