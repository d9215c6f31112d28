/// <summary>
/// Gives each message kind a fixed code from 0 to 23. Because the values are explicit, members can
/// be reordered in the source, but each existing number must stay as it is.
/// </summary>
public enum PullMessag {Chat = 0, StateSocket = 1, AddPlayer = 2, DeletePlayer = 3, ChangePlayerCommand = 4, PlayerStatistic = 5,
                            ChangePlayerState = 6, ResetPlayerStatistic = 7, CommandStatistic = 8, StateGame = 9, Setting = 10, StatisticView = 11,
                            ShowLastStatistic = 12, GameInfo = 13, AddKTSmart = 14, AddSirius = 15, AddMS = 16, StatisticForDop = 17, 
                            DOPCrashState = 18, DOPCapture = 19, DopTeamWinner = 20, CommandPlace = 21, PlayerPlace = 22, 
                            ChangePlayerName = 23};
