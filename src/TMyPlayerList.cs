/*
 * Keeps the players reported by incoming packets, counts them per command through CommandList, and
 * lays their objects out in a card view and a table view. ChangePlayer is the entry point: it
 * matches a packet by player ID, adds or updates the player, re-sorts by the first statistic, then
 * runs a full layout or a fast one. Full layouts stack cards in columns and table lines in rows,
 * moving overflow onto extra Unity layers, one per page. Init registers two timers: one reruns the
 * card layout after a fast update, the other shows one page layer at a time by editing camera
 * culling masks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TMyPlayerList
{
    /// <summary>
    /// Kept in ranking order: every add, change and delete re-sorts it, and each Table_PlayerPlace
    /// is the player's 1-based index here.
    /// </summary>
    private List<TMyPlayer> PlayerList = new List<TMyPlayer>();
    /// <summary>
    /// Guards PlayerList in the public mutators and the Players lookups; C# locks are reentrant, so
    /// Players can be called from layouts already running under this lock.
    /// </summary>
    private object CriticalSection = new object();
    // The UID given to the last player added; FindPlayer tells players apart by it.
    private float LastUID;
    /// <summary>
    /// Counts players per command number, so every add to a command must be matched by one delete
    /// when the player leaves or changes command.
    /// </summary>
    private TMyCommandList CommandList = new TMyCommandList();
    public TMyCommandList Commands
    {
        get { return CommandList; }
    }

    /// <summary>
    /// Set by the fast layout and cleared by DoFullAlignTimerState, which turns a card update into
    /// one deferred full card layout.
    /// </summary>
    private bool fNeedFullAlignPlayers_ViewCard;

    /// <summary>
    /// Cards of a command that fits on one page go to this layer, which the paging timer never
    /// toggles.
    /// </summary>
    private int GENERAL_LAYER_INDEX = 20;
    /// <summary>
    /// First page layer; pages go to START_LAYER_INDEX, then +1, +2 and so on, and the paging timer
    /// cycles through them. Unity layers run from 0 to 31, which bounds how many pages can exist.
    /// </summary>
    private int START_LAYER_INDEX = 21;



    /// <summary>
    /// Page layer shown now in each view; 0 means paging has not started, and the first timer tick
    /// only sets it to START_LAYER_INDEX.
    /// </summary>
    private int iCurrLayerInCard;
    private int iCurrLayerInTable;

    /// <summary>
    /// Page counts found by the last full layouts; the paging timer wraps at START_LAYER_INDEX plus
    /// these and stops while both are 0.
    /// </summary>
    private int iMaxLayersCard;
    private int iMaxLayersTable;


    /// <summary>
    /// Must run before updates arrive, since both the deferred card layout and the page cycling
    /// depend on the timers it registers.
    /// </summary>
    public void Init()
    {
        Init_DoFullAlignTimerTick();
        Init_TimeChangeLayers();
    }

    public void Init_DoFullAlignTimerTick()
    {
        MyTimers.DeleteTimer("DoFullAlignTimerTick");
        // Fires every 3 seconds; DoFullAlignTimerState decides whether each tick runs the card
        // layout.
        MyTimers.AddTimer("DoFullAlignTimerTick", 3.0f, new TOnTimerTick(DoFullAlignTimerTick), new TOnTimerState(DoFullAlignTimerState));
    }
    public void Init_TimeChangeLayers()
    {
        MyTimers.DeleteTimer("TimeChanegLayers");
        // The same name string is used to delete and to add, so both calls must keep the spelling
        // as it stands.
        MyTimers.AddTimer("TimeChanegLayers", MainScript.TimeChangeLayers, new TOnTimerTick(DoChangeLayerTimerTick), new TOnTimerState(DoChangeLayerTimerState));
    }


    public event TAddPlayer OnAddPlayer;
    public event TChangePlayer OnChangePlayer;
    public event TDelPlayer OnDelPlayer;
    public event TChangePosTimer OnChangePosTimer;

    /// <summary>
    /// Called by the card layout with the horizontal span left free between the command columns.
    /// </summary>
    public void DoChangePosTimer(float ARectLeft, float ARectRight)
    {
        if (OnChangePosTimer != null) OnChangePosTimer(ARectLeft, ARectRight);
    }

    private void DoAddPlayer(TMyPlayer AMyPlayer)
    {
        if (OnAddPlayer != null) OnAddPlayer(AMyPlayer);
    }
    private void DoDelPlayer(TMyPlayer AMyPlayer)
    {
        if (OnDelPlayer != null) OnDelPlayer(AMyPlayer);
    }

    private void DoChangePlayer(TMyPlayer AMyPlayer)
    {
        if (OnChangePlayer != null) OnChangePlayer(AMyPlayer);
    }




    public int PlayerCount
    {
        get
        {
            return PlayerList.Count;
        }
    }

    /// <summary>
    /// Callers must have checked that the ID is not listed yet. UIDs count up from 1. No event is
    /// raised here; ChangePlayer raises add and change after it returns.
    /// </summary>
    private TMyPlayer AddPlayer(TPlayerPacketData APlayerPacketData)
    {
        lock (CriticalSection) {
            TMyPlayer NewPlayer = new TMyPlayer();
            NewPlayer.UID = ++LastUID;
            NewPlayer.Init();
            PlayerList.Add(NewPlayer);
            // Provisional place only; the sort below renumbers every player.
            NewPlayer.Table_PlayerPlace = PlayerList.Count;
            NewPlayer.PlayerPacketData = APlayerPacketData;

            // Counts the new player in its command before sorting, so command totals stay in step
            // with the list.
            CommandList.AddPlayerToCommand(NewPlayer.PlayerPacketData.fCommandaN);

            SortOnLogicalPlayersOnScore();

            return NewPlayer;
        }
    }

    /// <summary>
    /// Place sprites exist for the first four positions of the statistic order; from the fifth on
    /// the block gets null, clearing its sprite.
    /// </summary>
    private Sprite GetCommandPlaceSprite(int iCommandIndex)
    {
        if (iCommandIndex == 0) {
            return MainScript.BlockCommandStatisticPlace1;
        } else if (iCommandIndex == 1) {
            return MainScript.BlockCommandStatisticPlace2;
        } else if (iCommandIndex == 2) {
            return MainScript.BlockCommandStatisticPlace3;
        } else if (iCommandIndex == 3) {
            return MainScript.BlockCommandStatisticPlace4;
        }
        return null;
    }

    /// <summary>
    /// Unknown IDs are ignored. OnDelPlayer is raised before removal, while handlers can still find
    /// the player in the list.
    /// </summary>
    public void DeletePlayer(TPlayerPacketData APlayerPacketData)
    {
        lock (CriticalSection) {
            int Index;
            if (FindPlayer(APlayerPacketData, out Index)) {
                TMyPlayer MyPlayer = PlayerList[Index];
                DoDelPlayer(MyPlayer);

                // Uses the stored command number, which is the one the player was counted under.
                CommandList.DeletePlayerFromCommand(MyPlayer.PlayerPacketData.fCommandaN);
                MyPlayer = null;
                PlayerList.RemoveAt(Index);

                SortOnLogicalPlayersOnScore();
                // Re-lays both views now so the gap closes and the page counts shrink.
                DoFullAlignPlayers();
            }
        }
    }

    /// <summary>
    /// Ranks on statistic 0, then full name, then player ID. The statistic compare takes Player2
    /// first, so its order runs opposite to the name and ID keys, which both take Player1 first.
    /// Names use String.Compare, which is culture-sensitive.
    /// </summary>
    private int _SortOnLogicalPlayersOnScore(TMyPlayer Player1, TMyPlayer Player2)
    {
        int res = 0;
        res = Utils.MyCompareFloat(Player2.PlayerPacketData.GetStatisticParams(0), Player1.PlayerPacketData.GetStatisticParams(0));
        if (res == 0) {
            res = String.Compare(Player1.PlayerPacketData.fFullName, Player2.PlayerPacketData.fFullName);
            if (res == 0) {
                res = Utils.MyCompareInt(Player1.PlayerPacketData.fBuffPlayerID, Player2.PlayerPacketData.fBuffPlayerID);
            }
        }
        return res;
    }

    private void SortOnLogicalPlayersOnScore()
    {
        // List.Sort is not stable; the ID key fixes the order of players whose score and name tie.
        PlayerList.Sort((TMyPlayer Player1, TMyPlayer Player2) => { return _SortOnLogicalPlayersOnScore(Player1, Player2); });
        // Rewrites places 1 to Count, so place 1 is the first entry after sorting.
        for (int Index = 0; Index < PlayerList.Count; Index++) {
            TMyPlayer MyPlayer = PlayerList[Index];
            MyPlayer.Table_PlayerPlace = Index + 1;
        }
    }


    /// <summary>
    /// Index into the ranking order, so 0 is the top player.
    /// </summary>
    private TMyPlayer Players(int AIndex)
    {
        lock (CriticalSection) {
            TMyPlayer MyPlayer = PlayerList[AIndex];
            return MyPlayer;
        }
    }
    /// <summary>
    /// Returns null when no listed player has this packet's player ID.
    /// </summary>
    private TMyPlayer Players(TPlayerPacketData APlayerPacketData)
    {
        lock (CriticalSection) {
            TMyPlayer FindedPlayer;
            if (FindPlayer(APlayerPacketData, out FindedPlayer)) {
                return FindedPlayer;
            } else {
                return null;
            }
        }
    }
    /// <summary>
    /// Returns null when no player has this UID.
    /// </summary>
    private TMyPlayer Players(float AUID)
    {
        lock (CriticalSection) {
            TMyPlayer FindedPlayer;
            if (FindPlayer(AUID, out FindedPlayer)) {
                return FindedPlayer;
            } else {
                return null;
            }
        }
    }

    /// <summary>
    /// Compares UIDs exactly; AddPlayer gives them out as whole numbers counting up.
    /// </summary>
    private bool FindPlayer(float AUID, out TMyPlayer AFindedPlayer)
    {
        TMyPlayer MyPlayer = null;
        AFindedPlayer = null;
        for (int Index = 0; Index < PlayerList.Count; Index++) {
            MyPlayer = PlayerList[Index];
            if ((AUID - MyPlayer.UID) == 0.0f) {
                AFindedPlayer = MyPlayer;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on fBuffPlayerID only, a byte, so name, command and statistics play no part; the
    /// first match wins, and a miss returns false with index -1.
    /// </summary>
    private bool FindPlayer(TPlayerPacketData ASearchPlayerPacketData, out int AFindedPlayerIndex)
    {
        TMyPlayer MyPlayer = null;
        AFindedPlayerIndex = -1;
        for (int Index = 0; Index < PlayerList.Count; Index++) {
            MyPlayer = PlayerList[Index];
            int Res = ASearchPlayerPacketData.fBuffPlayerID - MyPlayer.PlayerPacketData.fBuffPlayerID;
            if (Res == 0) {
                AFindedPlayerIndex = Index;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search by ID, giving the player instead of the index.
    /// </summary>
    private bool FindPlayer(TPlayerPacketData ASearchPlayerPacketData, out TMyPlayer AFindedPlayer)
    {
        int iFindedIndex = 0;
        if (FindPlayer(ASearchPlayerPacketData, out iFindedIndex)) {
            AFindedPlayer = PlayerList[iFindedIndex];
            return true;
        }
        AFindedPlayer = null;
        return false;
    }

    /// <summary>
    /// A known ID with the same command: data is replaced, the list re-sorted, change raised, and
    /// the fast layout runs. A known ID with a new command: counts move from the old command to the
    /// new one and a full layout runs. An unknown ID: the player is added, add then change are
    /// raised, and a full layout runs.
    /// </summary>
    public void ChangePlayer(TPlayerPacketData APlayerPacketData)
    {
        lock (CriticalSection) {
            TMyPlayer FindedPlayer;
            bool fNeedFullAlign = false;
            if (FindPlayer(APlayerPacketData, out FindedPlayer)) {
                // Compared before the stored data is overwritten below, since the old number is
                // needed for the delete.
                if (FindedPlayer.PlayerPacketData.fCommandaN != APlayerPacketData.fCommandaN) {
                    CommandList.DeletePlayerFromCommand(FindedPlayer.PlayerPacketData.fCommandaN);
                    CommandList.AddPlayerToCommand(APlayerPacketData.fCommandaN);
                    fNeedFullAlign = true;
                }

                // From the second packet on, the card layout moves the card without first snapping
                // it to its column's x.
                FindedPlayer.NewPlayer = false;
                FindedPlayer.PlayerPacketData = APlayerPacketData;
                SortOnLogicalPlayersOnScore();
                DoChangePlayer(FindedPlayer);
            } else {
                FindedPlayer = AddPlayer(APlayerPacketData);
                DoAddPlayer(FindedPlayer);
                DoChangePlayer(FindedPlayer);
                fNeedFullAlign = true;
            }

            if (fNeedFullAlign) {
                DoFullAlignPlayers();
            } else {
                DoFastAlignPlayers();
            }
        }
    }




    /// <summary>
    /// Stops movements in progress before the card and table layouts set new targets.
    /// </summary>
    public void DoFullAlignPlayers()
    {
        Utils.gameObjectAllMovingCancel();
        DoFullAlignPlayers_ViewCard();
        DoFullAlignPlayers_ViewTable();
    }

    /// <summary>
    /// Sorts, then places command labels and player cards. With up to two commands, labels sit at
    /// the left and right edges and a page holds 14 cards, laid two per row when a command has more
    /// than 7 players. With more commands, labels run left to right one card width plus padding
    /// apart and each column page holds 7 cards. Full pages move to the next layer, and
    /// iMaxLayersCard ends as the largest page count.
    /// </summary>
    private void DoFullAlignPlayers_ViewCard()
    {
        SortOnLogicalPlayersOnScore();
        int iCommandIndex = 0, iPlayerIndex = 0;
        TMyCommand MyCommand;
        TMyPlayer MyPlayer;

        float fPlayerCardWidth;
        float fPlayerCardHeight;
        float xPlayerPos = 0.0f, yPlayerPos = 0.0f;

        float fPlayerCardPaddingWidth = (0.25f);         //рассояние между карточками
        float fPlayerCardPaddingHeight = 0.0f;  //рассояние между смежными карточками

        float fLabelHeight;

        float fRectLeft;
        float fRectRight;
        // A command with more than this many players is laid out two cards wide.
        int iPlayerInRow = 7;
        int iPlayerInColumn = 0;
        float ComandLabelXPos = 0.0f;

        int CardLayer = 0;
        // Cards and labels share this depth.
        float CardLayerZ = 94.4f;
        // Counted again for this layout, so pages left by a larger team are no longer cycled.
        iMaxLayersCard = 0;

        // With no players nothing moves, OnChangePosTimer is not raised, and iMaxLayersCard stays
        // 0. Card size is read from the first player's card and used for all.
        if (PlayerList.Count != 0) {
            fPlayerCardWidth = Utils.getGameObjectWidth(PlayerList[0].PlayerCard);
            fPlayerCardHeight = Utils.getGameObjectHeight(PlayerList[0].PlayerCard);

            Rect CameraCardBounds = Utils.GetCameraBounds(MainScript.CameraGame);

            fRectLeft = CameraCardBounds.x;
            // Width is used as the right-edge x coordinate here and below.
            fRectRight = CameraCardBounds.width;

            // Labels sit 0.15 below the top of the bounds; cards start 1.37 below the labels.
            fLabelHeight = CameraCardBounds.y - 0.15f;


            // Up to two commands: the first is anchored at the left edge and the second at the
            // right edge.
            if (CommandList.CommandCount <= 2) {
                xPlayerPos = CameraCardBounds.x + (fPlayerCardWidth / 2) + fPlayerCardPaddingWidth;
                if (CommandList.CommandCount >= 1) {
                    MyCommand = CommandList.Commands(0);
                    MyCommand.iPlayerPosX = xPlayerPos;
                    MyCommand.iPlayerPosY = fLabelHeight - 1.37f;
                    MyCommand.iPlayerWidth = fPlayerCardWidth;
                    MyCommand.iPlayerHeight = fPlayerCardHeight;
                    // A new command's label jumps to its column x keeping its y, so it then moves
                    // only vertically.
                    if (MyCommand.NewCommand) {
                        MyCommand.CommandLabel.transform.position = new Vector3(xPlayerPos, MyCommand.CommandLabel.transform.position.y, 94.4f);
                    }
                    Utils.gameObjectMoveTo(MyCommand.CommandLabel, new Vector3(xPlayerPos, fLabelHeight, 94.4f), 5.0f);

                    // Both branches start from the same edge; a two-wide command pushes the free
                    // span one more card width right. Example: edge x 0, card width 2 gives 1.5,
                    // or 3.5 for more than 7 players.
                    if (MyCommand.PlayerCountInCommand <= iPlayerInRow) {
                        fRectLeft = CameraCardBounds.x + (fPlayerCardWidth / 2) + 0.5f;
                    } else {
                        fRectLeft = CameraCardBounds.x + (fPlayerCardWidth / 2) + 0.5f;
                        fRectLeft = fRectLeft + fPlayerCardWidth;
                    }
                }
                if (CommandList.CommandCount > 1) {
                    MyCommand = CommandList.Commands(1);
                    if (MyCommand.PlayerCountInCommand <= iPlayerInRow) {
                        // A two-wide command's column starts further left to fit two cards.
                        // Example with right edge 20 and card width 2: 18.75 for up to 7 players,
                        // 16.55 otherwise.
                        ComandLabelXPos = CameraCardBounds.width - (fPlayerCardWidth / 2) - fPlayerCardPaddingWidth;
                    } else {
                        ComandLabelXPos = CameraCardBounds.width - (fPlayerCardWidth * 2) + fPlayerCardPaddingWidth * 2.2f;
                    }
                    // Only a second command narrows the free span from the right; with one command
                    // it ends at the camera's right edge.
                    fRectRight = ComandLabelXPos;
                    MyCommand.iPlayerPosX = ComandLabelXPos;
                    MyCommand.iPlayerPosY = fLabelHeight - 1.37f;
                    MyCommand.iPlayerWidth = fPlayerCardWidth;
                    MyCommand.iPlayerHeight = fPlayerCardHeight;
                    if (MyCommand.NewCommand) {
                        MyCommand.CommandLabel.transform.position = new Vector3(CameraCardBounds.width - (fPlayerCardWidth / 2) - fPlayerCardPaddingWidth, MyCommand.CommandLabel.transform.position.y, 94.4f);
                    }
                    // The label keeps the single-column position even when the cards are shifted
                    // left for two-wide rows.
                    Utils.gameObjectMoveTo(MyCommand.CommandLabel, new Vector3(CameraCardBounds.width - (fPlayerCardWidth / 2) - fPlayerCardPaddingWidth, fLabelHeight, 94.4f), 5.0f);
                }

            } else {
                // Each command gets the next column to the right.
                xPlayerPos = CameraCardBounds.x + (fPlayerCardWidth / 2) + fPlayerCardPaddingWidth;
                for (iCommandIndex = 0; iCommandIndex < CommandList.CommandCount; iCommandIndex++) {
                    MyCommand = CommandList.Commands(iCommandIndex);
                    MyCommand.iPlayerPosX = xPlayerPos;
                    MyCommand.iPlayerPosY = fLabelHeight - 1.37f;
                    MyCommand.iPlayerWidth = fPlayerCardWidth;
                    MyCommand.iPlayerHeight = fPlayerCardHeight;
                    if (MyCommand.NewCommand) {
                        MyCommand.CommandLabel.transform.position = new Vector3(xPlayerPos, MyCommand.CommandLabel.transform.position.y, 94.4f);
                    }
                    Utils.gameObjectMoveTo(MyCommand.CommandLabel, new Vector3(xPlayerPos, fLabelHeight, 94.4f), 5.0f);
                    // After the loop the free span starts at the right edge of the last column.
                    fRectLeft = xPlayerPos + (fPlayerCardWidth / 2);
                    xPlayerPos = xPlayerPos + fPlayerCardWidth + fPlayerCardPaddingWidth;
                }
            }

            DoChangePosTimer(fRectLeft, fRectRight);


            if (CommandList.CommandCount <= 2) {
                // One page holds 14 cards: a column of 14, or 7 rows of 2.
                iPlayerInColumn = 14;

                for (iCommandIndex = 0; iCommandIndex < CommandList.CommandCount; iCommandIndex++) {
                    MyCommand = CommandList.Commands(iCommandIndex);
                    xPlayerPos = MyCommand.iPlayerPosX;
                    yPlayerPos = MyCommand.iPlayerPosY;
                    iPlayerIndex = 0;

                    // Starts the page count from the layer the previous command ended on, measured
                    // from START_LAYER_INDEX, when that is above 1. Example: a previous command of
                    // 30 cards ends on layer 23, so this one starts at 2.
                    int iLayerMax = 1;
                    if (CardLayer != 0 && iLayerMax < (CardLayer - START_LAYER_INDEX))
                        iLayerMax = CardLayer - START_LAYER_INDEX;

                    // Commands that fit one page use the layer that is not paged; larger ones
                    // start on the first page layer.
                    if (MyCommand.PlayerCountInCommand <= 14) {
                        CardLayer = GENERAL_LAYER_INDEX;
                    } else {
                        CardLayer = START_LAYER_INDEX;
                    }

                    int ii = 0;
                    bool flag = (MyCommand.PlayerCountInCommand > iPlayerInRow);

                    // Walks the whole ranking and skips other commands, so each command's cards
                    // appear in score order.
                    for (int iPlayerIndex1 = 0; iPlayerIndex1 < PlayerCount; iPlayerIndex1++) {
                        
                        MyPlayer = Players(iPlayerIndex1);
                        if (MyPlayer.PlayerPacketData.fCommandaN != MyCommand.Number) continue;

                        if (MyPlayer.NewPlayer) {
                            // A new player's card jumps to the column x keeping its y, so it then
                            // slides only vertically.
                            MyPlayer.PlayerCard.transform.position = new Vector3(xPlayerPos, MyPlayer.PlayerCard.transform.position.y, CardLayerZ);
                        }

                        // Sets the layer on the card and its direct children; enumerating a
                        // Transform yields only direct children.
                        MyPlayer.PlayerCard.layer = CardLayer;
                        foreach (Transform child in MyPlayer.PlayerCard.transform) {
                            child.gameObject.layer = CardLayer;
                        }

                        Utils.gameObjectMoveTo(MyPlayer.PlayerCard, new Vector3(xPlayerPos, yPlayerPos, CardLayerZ), 5.0f);
                        ii += 1;

                        // Two-wide: steps right one card plus padding, and after every second card
                        // returns to the column x one row down.
                        if (flag) {
                            xPlayerPos = xPlayerPos + MyCommand.iPlayerWidth + fPlayerCardPaddingWidth;
                            if (ii >= 2) {
                                xPlayerPos = MyCommand.iPlayerPosX;
                                yPlayerPos = yPlayerPos - MyCommand.iPlayerHeight - fPlayerCardPaddingHeight;
                                ii = 0;
                            }
 
                        } else {
                            yPlayerPos = yPlayerPos - MyCommand.iPlayerHeight - fPlayerCardPaddingHeight;
                        }

                        iPlayerIndex = iPlayerIndex + 1;
                        // After a full page, y returns to the top and later cards go to the next
                        // layer. Example: 30 cards in two-wide rows fill pages on layers 21 and 22
                        // and put the last 2 on 23.
                        if (iPlayerIndex >= iPlayerInColumn) {
                            iPlayerIndex = 0;
                            yPlayerPos = MyCommand.iPlayerPosY;
                            CardLayer = CardLayer + 1;
                            iLayerMax = iLayerMax + 1;
                        }
                    }

                    // iMaxLayersCard keeps the largest count among commands.
                    if (iLayerMax > iMaxLayersCard) iMaxLayersCard = iLayerMax;
                }
            } else {
                // With more than two commands each column page holds 7 cards, one per row.
                iPlayerInColumn = 7;

                for (iCommandIndex = 0; iCommandIndex < CommandList.CommandCount; iCommandIndex++) {
                    MyCommand = CommandList.Commands(iCommandIndex);
                    yPlayerPos = MyCommand.iPlayerPosY;
                    iPlayerIndex = 0;

                    int iLayerMax = 1;
                    if (CardLayer != 0 && iLayerMax < (CardLayer - START_LAYER_INDEX))
                        iLayerMax = CardLayer - START_LAYER_INDEX;

                    // Commands of up to 7 players fit one page and use the layer that is not
                    // paged.
                    if (MyCommand.PlayerCountInCommand <= 7) {
                        CardLayer = GENERAL_LAYER_INDEX;
                    } else {
                        CardLayer = START_LAYER_INDEX;
                    }






                    for (int iPlayerIndex1 = 0; iPlayerIndex1 < PlayerCount; iPlayerIndex1++) {
                        MyPlayer = Players(iPlayerIndex1);
                        if (MyPlayer.PlayerPacketData.fCommandaN != MyCommand.Number) continue;

                        if (MyPlayer.NewPlayer) {
                            MyPlayer.PlayerCard.transform.position = new Vector3(MyCommand.iPlayerPosX, MyPlayer.PlayerCard.transform.position.y, CardLayerZ);
                        }

                        MyPlayer.PlayerCard.layer = CardLayer;
                        foreach (Transform child in MyPlayer.PlayerCard.transform) {
                            child.gameObject.layer = CardLayer;
                        }

                        // Every card of a command shares its column x; only y changes.
                        Utils.gameObjectMoveTo(MyPlayer.PlayerCard, new Vector3(MyCommand.iPlayerPosX, yPlayerPos, CardLayerZ), 5.0f);

                        yPlayerPos = yPlayerPos - MyCommand.iPlayerHeight - fPlayerCardPaddingHeight;

                        iPlayerIndex = iPlayerIndex + 1;
                        if (iPlayerIndex >= iPlayerInColumn) {
                            iPlayerIndex = 0;
                            yPlayerPos = MyCommand.iPlayerPosY;
                            CardLayer = CardLayer + 1;
                            iLayerMax = iLayerMax + 1;
                        }
                    }

                    if (iLayerMax > iMaxLayersCard) iMaxLayersCard = iLayerMax;
                }
            }
        }
    }

    private void DoFullAlignPlayers_ViewTable()
    {
        float xPlayerPos;
        float yPlayerPos;
        float fPlayerLineWidth;
        float fPlayerLineHeight;
        float fPlayerLineHeightPadding = 3.3f;
        // Only alpha differs, so the KT texts are hidden by transparency rather than disabled.
        Color32 color32 = new Color32(255, 255, 255, 255);
        Color32 color32_ = new Color32(255, 255, 255, 0);

        // Blocks start at this fixed point and step 4.35 to the right.
        float xCommandPos = -29.87f;
        float yCommandPos = 3.87f;

        // Statistic order is used for placing blocks only; SortOnLogical restores the logical
        // order afterwards, which the index-based loops of the card layout read.
        CommandList.SortOnStatistic();
        if (CommandList.CommandCount > 0) {
            TMyCommand MyCommand;
            for (int iCommandIndex = 0; iCommandIndex < CommandList.CommandCount; iCommandIndex++) {
                MyCommand = CommandList.Commands(iCommandIndex);
                MyCommand.CommandBlock.transform.position = new Vector3(xCommandPos, yCommandPos, 94.4f);
                // The block must have children with these names; the sprite follows the block's
                // rank.
                MyCommand.CommandBlock.transform.Find("BlockCommandPlace").GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(iCommandIndex);


                if (MainScript.KT_in_Game == 1) //включен КЧТ
                {
                    MyCommand.CommandBlock.transform.Find("BlockCommandTimeKT").GetComponent<TextMesh>().color = color32;
                    MyCommand.CommandBlock.transform.Find("BlockCommandKTTimeText").GetComponent<TextMesh>().color = color32;
                }
                else
                {
                    MyCommand.CommandBlock.transform.Find("BlockCommandTimeKT").GetComponent<TextMesh>().color = color32_;
                    MyCommand.CommandBlock.transform.Find("BlockCommandKTTimeText").GetComponent<TextMesh>().color = color32_;
                }



                xCommandPos = xCommandPos + 4.35f;
            }
        }

        CommandList.SortOnLogical();
        SortOnLogicalPlayersOnScore();

        if (PlayerList.Count > 0) {
            TMyPlayer MyPlayer;
            Rect CameraStatisticBounds = Utils.GetCameraBounds(MainScript.CameraStatistic);

            fPlayerLineWidth = Utils.getGameObjectWidth(PlayerList[0].Table_PlayerLine);
            fPlayerLineHeight = Utils.getGameObjectHeight(PlayerList[0].Table_PlayerLine);

            // Centered between bounds.x and width, the latter taken as the right edge.
            xPlayerPos = (CameraStatisticBounds.x + CameraStatisticBounds.width) / 2;
            yPlayerPos = CameraStatisticBounds.y + fPlayerLineHeight / 2 - fPlayerLineHeightPadding;

            int iPlayerPlace = 0;

            int trueLayer = START_LAYER_INDEX;
            int trueLayerCount = 0;
            // Counts from 1, so a page is counted even when not full; lines always start on
            // START_LAYER_INDEX, even when there is a single page.
            iMaxLayersTable = 1;

            for (int Index = 0; Index < PlayerList.Count; Index++) {
                MyPlayer = Players(Index);
                // Rows are 0.6 apart and the row index resets on each page, so every page starts
                // at the top.
                MyPlayer.Table_PlayerLine.transform.position = new Vector3(xPlayerPos, yPlayerPos - (iPlayerPlace * 0.6f), 94.4f);
                MyPlayer.Table_PlayerLine.layer = trueLayer;
                foreach (Transform child in MyPlayer.Table_PlayerLine.transform) {
                    child.gameObject.layer = trueLayer;
                }
                iPlayerPlace = iPlayerPlace + 1;
                // After 13 rows (0 to 12) a new page starts. Example: 30 players use layers 21, 22
                // and 23 with 13, 13 and 4 lines, and iMaxLayersTable becomes 3.
                if (iPlayerPlace > 12) {
                    iPlayerPlace = 0;
                    iMaxLayersTable = iMaxLayersTable + 1;
                    trueLayerCount = trueLayerCount + 1;
                    trueLayer = START_LAYER_INDEX + trueLayerCount;
                }
            }
        }
    }

    /// <summary>
    /// The card view is deferred to the timer; the table is moved now.
    /// </summary>
    private void DoFastAlignPlayers()
    {
        DoFastAlignPlayers_ViewCard();
        DoFastAlignPlayers_ViewTable();
    }

    /// <summary>
    /// Runs only when DoFullAlignTimerState reported tsStart.
    /// </summary>
    private void DoFullAlignTimerTick()
    {
        DoFullAlignPlayers_ViewCard();
    }

    /// <summary>
    /// Pages the game camera when it is enabled, otherwise the statistic camera when
    /// MainScript.OnChangeLayersTable allows. A tick clears the current layer's mask bit, moves to
    /// the next layer, wraps to START_LAYER_INDEX at START_LAYER_INDEX plus the page count, and
    /// sets the new bit. Example with 3 card pages: 21, 22, 23, 21. The first tick on each view
    /// only picks layer 21 and leaves the mask alone.
    /// </summary>
    private void DoChangeLayerTimerTick()
    {
        if (MainScript.CameraGame.enabled) {
            if (iCurrLayerInCard == 0) {
                iCurrLayerInCard = START_LAYER_INDEX;
            } else {
                MainScript.CameraGame.cullingMask &= ~(1 << iCurrLayerInCard);
                iCurrLayerInCard = iCurrLayerInCard + 1;
                // With a count of 0 or 1 this wraps on every tick, so layer 21 stays shown.
                if (iCurrLayerInCard >= iMaxLayersCard + START_LAYER_INDEX) {
                    iCurrLayerInCard = START_LAYER_INDEX;
                }
                MainScript.CameraGame.cullingMask |= 1 << iCurrLayerInCard;
            }
        } else if (MainScript.CameraStatistic.enabled) {
            if (iCurrLayerInTable == 0) {
                iCurrLayerInTable = START_LAYER_INDEX;
            } else if (MainScript.OnChangeLayersTable) {
                MainScript.CameraStatistic.cullingMask &= ~(1 << iCurrLayerInTable);
                iCurrLayerInTable = iCurrLayerInTable + 1;
                if (iCurrLayerInTable >= iMaxLayersTable + START_LAYER_INDEX) {
                    iCurrLayerInTable = START_LAYER_INDEX;
                }
                MainScript.CameraStatistic.cullingMask |= 1 << iCurrLayerInTable;
            }
        }

    }
    /// <summary>
    /// Lets the paging timer run once either full layout has counted pages; both counts are 0 until
    /// then.
    /// </summary>
    private void DoChangeLayerTimerState(out TimerState ATimerState)
    {
        if (iMaxLayersCard != 0 || iMaxLayersTable != 0) {
            ATimerState = TimerState.tsStart;
        } else {
            ATimerState = TimerState.tsStop;
        }
    }
    /// <summary>
    /// Clears the flag when reporting tsStart, so several fast updates before this check lead to
    /// one card layout.
    /// </summary>
    private void DoFullAlignTimerState(out TimerState ATimerState)
    {
        if (fNeedFullAlignPlayers_ViewCard) {
            ATimerState = TimerState.tsStart;
            fNeedFullAlignPlayers_ViewCard = false;
        } else {
            ATimerState = TimerState.tsStop;
        }
    }

    /// <summary>
    /// Moves nothing now; only sets the flag that the full-layout timer checks.
    /// </summary>
    private void DoFastAlignPlayers_ViewCard()
    {
        fNeedFullAlignPlayers_ViewCard = true;
    }

    /// <summary>
    /// Repeats the table part of the full layout with 2.0 movements instead of direct placement,
    /// lines before blocks, and without recounting iMaxLayersTable. Reads PlayerList[0], so the
    /// list must not be empty; ChangePlayer calls it only after finding a listed player.
    /// </summary>
    private void DoFastAlignPlayers_ViewTable()
    {
        float xPlayerPos;
        float yPlayerPos;
        float fPlayerLineWidth;
        float fPlayerLineHeight;
        float fPlayerLineHeightPadding = 3.3f;
        SortOnLogicalPlayersOnScore();

        TMyPlayer MyPlayer;
        Rect CameraStatisticBounds = Utils.GetCameraBounds(MainScript.CameraStatistic);

        fPlayerLineWidth = Utils.getGameObjectWidth(PlayerList[0].Table_PlayerLine);
        fPlayerLineHeight = Utils.getGameObjectHeight(PlayerList[0].Table_PlayerLine);

        xPlayerPos = (CameraStatisticBounds.x + CameraStatisticBounds.width) / 2;
        yPlayerPos = CameraStatisticBounds.y + fPlayerLineHeight / 2 - fPlayerLineHeightPadding;

        int iPlayerPlace = 0;


        int trueLayer = START_LAYER_INDEX;
        int trueLayerCount = 0;

        for (int Index = 0; Index < PlayerList.Count; Index++) {
            MyPlayer = Players(Index);
            // Lines move over 2.0 to their row, so a rank change slides rather than jumps.
            Utils.gameObjectMoveTo(MyPlayer.Table_PlayerLine, new Vector3(xPlayerPos, yPlayerPos - (iPlayerPlace * 0.6f), 94.4f), 2.0f);
            MyPlayer.Table_PlayerLine.layer = trueLayer;
            foreach (Transform child in MyPlayer.Table_PlayerLine.transform) {
                child.gameObject.layer = trueLayer;
            }
            iPlayerPlace = iPlayerPlace + 1;
            // Pages hold 13 rows, as in the full layout that counts iMaxLayersTable.
            if (iPlayerPlace > 12) {
                iPlayerPlace = 0;
                trueLayerCount = trueLayerCount + 1;
                trueLayer = START_LAYER_INDEX + trueLayerCount;
            }
        }

        float xCommandPos = -29.87f;
        float yCommandPos = 3.87f;
        Color32 color32 = new Color32(255, 255, 255, 255);
        Color32 color32_ = new Color32(255, 255, 255, 0);

        CommandList.SortOnStatistic();
        if (CommandList.CommandCount > 0) {
            TMyCommand MyCommand;
            for (int iCommandIndex = 0; iCommandIndex < CommandList.CommandCount; iCommandIndex++) {
                MyCommand = CommandList.Commands(iCommandIndex);
                Utils.gameObjectMoveTo(MyCommand.CommandBlock, new Vector3(xCommandPos, yCommandPos, 94.4f), 2.0f);
                MyCommand.CommandBlock.transform.Find("BlockCommandPlace").GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(iCommandIndex);


                if (MainScript.KT_in_Game == 1) //включен КЧТ
                {
                    MyCommand.CommandBlock.transform.Find("BlockCommandTimeKT").GetComponent<TextMesh>().color = color32;
                    MyCommand.CommandBlock.transform.Find("BlockCommandKTTimeText").GetComponent<TextMesh>().color = color32;
                }
                else
                {
                    MyCommand.CommandBlock.transform.Find("BlockCommandTimeKT").GetComponent<TextMesh>().color = color32_;
                    MyCommand.CommandBlock.transform.Find("BlockCommandKTTimeText").GetComponent<TextMesh>().color = color32_;
                }



                xCommandPos = xCommandPos + 4.35f;
            }
        }

        // Restores the logical command order after the blocks are placed.
        CommandList.SortOnLogical();
    }

    /// <summary>
    /// Removes every player: each is taken out of its command count and OnDelPlayer is raised, in
    /// ranking order, then the list is emptied. No layout runs, and the page counts and UID counter
    /// keep their values.
    /// </summary>
    public void ClearPlayer()
    {
        lock (CriticalSection) {
            TMyPlayer MyPlayer = new TMyPlayer();
            for (int Index = 0; Index < PlayerList.Count; Index++) {
                MyPlayer = PlayerList[Index];
                CommandList.DeletePlayerFromCommand(MyPlayer.PlayerPacketData.fCommandaN);
                DoDelPlayer(MyPlayer);
                MyPlayer = null;
            }
            PlayerList.Clear();
        }
    }


}
