/*
 * Holds what PullListManager queues. PullChat pairs a message tag with one chat payload. EventPull
 * pairs a tag with one field for each event kind the protocol delivers, and whoever reads an entry
 * takes the field that matches its tag. Both are plain field holders with no logic.
 */
using tvout;

/// <summary>
/// One queued chat message for PullListManager's chat coroutine.
/// </summary>
public class PullChat
{
    /// <summary>
    /// This is the tag for the chat entry. tvout_ChatInfo holds the message itself.
    /// </summary>
    public PullMessag pullMessag;
    public TVOutEventForChat tvout_ChatInfo;
}

/// <summary>
/// One queued event for PullListManager's event coroutine; pullMessag says which payload is set.
/// </summary>
public class EventPull
{
    /// <summary>
    /// Fields that don't match this tag keep their default, null for reference types.
    /// </summary>
    public PullMessag pullMessag;
    public TSocketStateConnect SocketStateConnect;
    public TVOutAddPlayer TVout_AddPlayer;
    public TVOutDeletePlayer TVout_DeletePlayer;
    public TVOutChangePlayerCommand TVout_ChangePlayerCommand;
    public TVOutPlayerStatistic TVout_PlayerStatistic;
    public TVOutChangePlayerState TVout_ChangePlayerState;
    public TVOutResetPlayerStatistic TVout_ResetPlayerStatistic;
    public TVOutCommandStatistic TVout_CommandStatistic;
    public TVOutStateGame TVout_StateGame;
    public TVOutSettings TVout_Settings;
    public TVOutStatisticView TVout_StatisticView;
    public TVOutShowLastStatistic TVout_ShowLastStatistic;
    public TVOutGameInfo TVout_GameInfo;
    public TVOutAddKTSmartDop TVout_AddKTSmartDop;
    public TVOutAddSiriusDop TVout_AddSiriusDop;
    public TVOutAddMSDop TVout_AddMSDop;
    public TVOutDopStatistic TVout_DopStatistic;
    public TVOutDopState TVout_DopState;
    public TVOutDopCaptureColorTeam TVout_DopCaptureColorTeam;
    public TVOutDopTeamWiner TVout_DopTeamWinner;
    public TVOutCommandPlace TVout_CommandPlace;
    public TVOutPlayerPlace TVout_PlayerPlace;
    public TVOutChangePlayerName TVout_ChangePlayerName;
}
