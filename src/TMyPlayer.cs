/*
 * Holds one player's packet data together with the UI objects for the live player card and for a
 * row in the after-game statistics table.
 */
using UnityEngine;
using UnityEngine.UI;

public class TMyPlayer
{
    public float UID;
    public TPlayerPacketData PlayerPacketData;

    public bool NewPlayer = true;

    public GameObject PlayerCard;
    public GameObject PlayerNick;
    public GameObject PlayerScore;
    public GameObject PlayerLifes;
    public GameObject PlayerDeaths;
    public GameObject PlayerKill;

    // таблица статистики (после игры)
    public GameObject Table_PlayerLine;
    public GameObject Table_Place;
    public GameObject Table_PlayerID;
    public GameObject Table_PlayerNick;
    public GameObject Table_PlayerScore;    
    public GameObject Table_PlayerShots;
    public GameObject Table_PlayerHits;
    public GameObject Table_PlayerKill;
    public GameObject Table_PlayerAccuracy;
    public GameObject Table_PlayerCP;
    public GameObject Table_PlayerHits_taken;
    public GameObject Table_PlayerDeaths;
    public GameObject Table_PlayerEfficiency;

    /// <summary>
    /// A numeric place, kept separate from the Table_Place display object.
    /// </summary>
    public int Table_PlayerPlace;
    
    public void Init()
    {
        // Creates fresh packet data and calls its Init, so calling Init again discards the earlier
        // data.
        PlayerPacketData = new TPlayerPacketData();
        PlayerPacketData.Init();
    }
};
