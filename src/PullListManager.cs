/*
 * Collects messages from the network side into two static FIFO queues, one for chat and one for
 * every other event kind, and hands them to the game's managers from coroutines on this component.
 * Each static producer wraps its payload in a PullChat or EventPull, tags it with a PullMessag
 * kind and appends it. The matching coroutine removes the oldest item once per frame and
 * dispatches it by kind. The queues are shared static state, so they outlive any instance and keep
 * filling while no instance runs its coroutines. Timer updates skip the queue and write MainScript
 * fields at once.
 */
using System.Collections.Generic;
using tvout;
using UnityEngine;

public class PullListManager : MonoBehaviour
{
    /// <summary>
    /// Chat queue: producers append at the end and GetPullChat takes from index 0, so messages
    /// reach ChatManager in arrival order. It is public and static, so any code may add to it or
    /// read it directly.
    /// </summary>
    public static List<PullChat> PullChatList = new List<PullChat>();
    /// <summary>
    /// Queue for every non-chat event kind, with the same FIFO rule as the chat queue. It is
    /// drained by its own coroutine, so a chat message and an event posted in the same frame are
    /// each handled by a separate coroutine.
    /// </summary>
    public static List<EventPull> PullEventList = new List<EventPull>();

    /// <summary>
    /// Wraps a chat payload with kind Chat and appends it. It is handled no earlier than the next
    /// pass of ChatPullCarutine.
    /// </summary>
    public static void PullChatEvent(TVOutEventForChat tvout_Chat)
    {
        PullChat pullChat = new PullChat();
        pullChat.pullMessag = PullMessag.Chat;
        pullChat.tvout_ChatInfo = tvout_Chat;
        PullChatList.Add(pullChat);
    }

    /// <summary>
    /// Dequeues the oldest chat item. On an empty queue it returns false with pullChat set to null
    /// and leaves the list untouched. RemoveAt(0) shifts the remaining items, so the cost grows
    /// with the queue length.
    /// </summary>
    public bool GetPullChat(out PullChat pullChat)
    {
        if (PullChatList.Count != 0)
        {
            pullChat = PullChatList[0];
            PullChatList.RemoveAt(0);
            return true;
        }

        pullChat = null;
        return false;
    }

    /// <summary>
    /// Runs until Unity stops the component's coroutines and handles at most one chat item per
    /// frame. A burst of 5 messages therefore takes 5 frames to reach ChatManager.
    /// </summary>
    System.Collections.IEnumerator ChatPullCarutine()
    {
        while (true)
        {
            yield return null; //сохранение в кортине
            PullChat chatPull;
            if (GetPullChat(out chatPull))
            {
                // A null entry can appear only if code adds one to the public list directly. It is
                // removed and skipped.
                if (chatPull != null)
                {
                    // Only the Chat kind is dispatched; an item with any other kind is dequeued
                    // and dropped.
                    switch (chatPull.pullMessag)
                    {
                        case PullMessag.Chat:
                        {
                            ChatManager.ReceiveChatMessage(chatPull.tvout_ChatInfo);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Posts a connection state change. SocketUnit.SocketState is updated at once, before the
    /// queued event reaches MainScript, so SetServerParams sees the new state in the same frame
    /// while MainScript learns of it one or more frames later. With the default argument the state
    /// becomes None.
    /// </summary>
    public static void StatusSocketTCP(string AStateText, TSocketStateConnect ASocketStateConnect = TSocketStateConnect.None)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.StateSocket;
        pullEvent.SocketStateConnect = ASocketStateConnect;
        SocketUnit.SocketState = ASocketStateConnect;
        PullEventList.Add(pullEvent);
    }

    /// <summary>
    /// Each producer from here on wraps one payload in an EventPull, sets pullMessag to the kind
    /// that EventPullCarutine switches on, and appends it. The payload field it fills must match
    /// that kind, because the dispatcher reads only the field for the item's kind.
    /// </summary>
    public static void AddPlayerEvent(TVOutAddPlayer tvout_AddPlayer)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.AddPlayer;
        pullEvent.TVout_AddPlayer = tvout_AddPlayer;
        PullEventList.Add(pullEvent);
    }

    public static void DeletePlayerEvent(TVOutDeletePlayer tvout_DeletePlayer)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.DeletePlayer;
        pullEvent.TVout_DeletePlayer = tvout_DeletePlayer;
        PullEventList.Add(pullEvent);
    }

    public static void ChangePlayerCommandEvent(TVOutChangePlayerCommand tvout_ChangePlayerCommand)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.ChangePlayerCommand;
        pullEvent.TVout_ChangePlayerCommand = tvout_ChangePlayerCommand;
        PullEventList.Add(pullEvent);
    }

    public static void PlayerStatisticEvent(TVOutPlayerStatistic tvout_PlayerStatistic)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.PlayerStatistic;
        pullEvent.TVout_PlayerStatistic = tvout_PlayerStatistic;
        PullEventList.Add(pullEvent);
    }

    public static void ChangePlayerStateEvent(TVOutChangePlayerState tvout_ChangePlayerState)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.ChangePlayerState;
        pullEvent.TVout_ChangePlayerState = tvout_ChangePlayerState;
        PullEventList.Add(pullEvent);
    }

    public static void ResetPlayerStatistic(TVOutResetPlayerStatistic tvout_ResetPlayerStatistic)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.ResetPlayerStatistic;
        pullEvent.TVout_ResetPlayerStatistic = tvout_ResetPlayerStatistic;
        PullEventList.Add(pullEvent);
    }

    /// <summary>
    /// Not queued: the timer fields are written at once, so they change without waiting for the
    /// event coroutine. For integer seconds, a current_second of 125 gives iTimerMin 2 and
    /// iTimerSec 5.
    /// </summary>
    public static void TimerEvent(TVOutTimer tvout_Timer)
    {
        MainScript.iTimerMin = tvout_Timer.current_second / 60;
        MainScript.iTimerSec = tvout_Timer.current_second % 60;

    }

    public static void CommandStatisticEvent(TVOutCommandStatistic tvout_CommandStatistic)
    {
        // Logs the command type and score when the event is posted. The event itself reaches
        // ManagerCommands.AddCommandStatistic on a later frame.
        Debug.Log("Command Score_" + tvout_CommandStatistic.command_type + "_" + tvout_CommandStatistic.score);
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.CommandStatistic;
        pullEvent.TVout_CommandStatistic = tvout_CommandStatistic;
        PullEventList.Add(pullEvent);
    }

    public static void StateGameEvent(TVOutStateGame tvout_StateGame)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.StateGame;
        pullEvent.TVout_StateGame = tvout_StateGame;
        PullEventList.Add(pullEvent);
    }

    public static void SettingEvent(TVOutSettings tvout_Settings)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.Setting;
        pullEvent.TVout_Settings = tvout_Settings;
        PullEventList.Add(pullEvent);
    }

    public static void StatisticViewEvent(TVOutStatisticView tvout_StatisticView)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.StatisticView;
        pullEvent.TVout_StatisticView = tvout_StatisticView;
        PullEventList.Add(pullEvent);
    }

    public static void ShowLastStatistic(TVOutShowLastStatistic tvout_ShowLastStatistic)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.ShowLastStatistic;
        pullEvent.TVout_ShowLastStatistic = tvout_ShowLastStatistic;
        PullEventList.Add(pullEvent);
    }

    public static void GameInfo(TVOutGameInfo tvout_GameInfo)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.GameInfo;
        pullEvent.TVout_GameInfo = tvout_GameInfo;
        PullEventList.Add(pullEvent);
    }

    //дополнения
    public static void AddKTSmartDop(TVOutAddKTSmartDop tvout_AddKTSmartDop)
    {
        // This producer and the two below add kinds that EventPullCarutine routes to the create
        // methods of ManagerDop rather than to MainScript.
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.AddKTSmart;
        pullEvent.TVout_AddKTSmartDop = tvout_AddKTSmartDop;
        PullEventList.Add(pullEvent);
    }

    public static void AddSiriusDop(TVOutAddSiriusDop tvout_AddSiriusDop)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.AddSirius;
        pullEvent.TVout_AddSiriusDop = tvout_AddSiriusDop;
        PullEventList.Add(pullEvent);
    }
    public static void AddMSDop(TVOutAddMSDop tvout_AddMSDop)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.AddMS;
        pullEvent.TVout_AddMSDop = tvout_AddMSDop;
        PullEventList.Add(pullEvent);
    }


    /// <summary>
    /// The statistic, crash state, capture and winner events for the same group are also routed to
    /// ManagerDop.
    /// </summary>
    public static void AddStatisticForDop(TVOutDopStatistic tvout_DopStatistic)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.StatisticForDop;
        pullEvent.TVout_DopStatistic = tvout_DopStatistic;
        PullEventList.Add(pullEvent);
    }

    public static void DOPCrashState(TVOutDopState tvout_DopState)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.DOPCrashState;
        pullEvent.TVout_DopState = tvout_DopState;
        PullEventList.Add(pullEvent);
    }
    public static void DOPCaptureColorTeam(TVOutDopCaptureColorTeam tvout_DopCaptureColorTeam)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.DOPCapture;
        pullEvent.TVout_DopCaptureColorTeam = tvout_DopCaptureColorTeam;
        PullEventList.Add(pullEvent);
    }

    public static void DOPTeamWinner(TVOutDopTeamWiner tvout_DopTeamWinner)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.DopTeamWinner;
        pullEvent.TVout_DopTeamWinner = tvout_DopTeamWinner;
        PullEventList.Add(pullEvent);
    }

    public static void CommandPlaceEvent(TVOutCommandPlace tvout_CommandPlace)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.CommandPlace;
        pullEvent.TVout_CommandPlace = tvout_CommandPlace;
        PullEventList.Add(pullEvent);
    }
	
	public static void PlayerPlaceEvent(TVOutPlayerPlace tvout_PlayerPlace)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.PlayerPlace;
        pullEvent.TVout_PlayerPlace = tvout_PlayerPlace;
        PullEventList.Add(pullEvent);
    }

    public static void ChangePlayerNameEvent(TVOutChangePlayerName tvout_ChangePlayerName)
    {
        EventPull pullEvent = new EventPull();
        pullEvent.pullMessag = PullMessag.ChangePlayerName;
        pullEvent.TVout_ChangePlayerName = tvout_ChangePlayerName;
        PullEventList.Add(pullEvent);
    }

    /// <summary>
    /// Dequeues the oldest event exactly as GetPullChat does for chat. On an empty queue it returns
    /// false and null; otherwise it returns the item at index 0 and removes it.
    /// </summary>
    public bool GetPullEvent(out EventPull pullEvent)
    {
        if (PullEventList.Count != 0)
        {
            pullEvent = PullEventList[0];
            PullEventList.RemoveAt(0);
            return true;
        }

        pullEvent = null;
        return false;
    }

    /// <summary>
    /// Handles at most one event per frame, so events are applied in the order the producers posted
    /// them. A burst of 10 player updates finishes 10 frames later. Each kind goes to one static
    /// handler in MainScript, ManagerDop, PlayersManager or ManagerCommands.
    /// </summary>
    System.Collections.IEnumerator EventPullCarutine()
    {
        while (true)
        {
            yield return null; //сохранение в кортине
            EventPull pullEvent;
            // The item leaves the queue before it is dispatched. An exception thrown by a handler
            // ends this coroutine, and no further events are dispatched until the coroutine is
            // started again.
            if (GetPullEvent(out pullEvent))
            {
                if (pullEvent != null)
                {
                    // Every kind posted by the producers above has a case here. A new producer
                    // needs a matching case, or its events are dequeued and dropped without
                    // notice.
                    switch (pullEvent.pullMessag)
                    {
                        // Relays the state that StatusSocketTCP already wrote to
                        // SocketUnit.SocketState when the event was posted.
                        case PullMessag.StateSocket:
                        {
                            MainScript.DoSocketStateEvent(pullEvent.SocketStateConnect);
                            break;
                        }
                        case PullMessag.StateGame:
                        {
                            MainScript.DoUpdateStateGameEvent(pullEvent.TVout_StateGame);
                            break;
                        }
                        case PullMessag.Setting:
                        {
                            MainScript.DoUpdateSettingEvent(pullEvent.TVout_Settings);
                            break;
                        }
                        case PullMessag.StatisticView:
                        {
                            MainScript.DoUpdateStatisticViewEvent(pullEvent.TVout_StatisticView);
                            break;
                        }
                        case PullMessag.ShowLastStatistic:
                        {
                            MainScript.DoUpdateShowLastStatisticEvent(pullEvent.TVout_ShowLastStatistic);
                            break;
                        }
                        case PullMessag.AddKTSmart:
                        {
                            ManagerDop.CreateKTSmart(pullEvent.TVout_AddKTSmartDop);
                            break;
                        }
                        case PullMessag.AddSirius:
                        {
                            ManagerDop.CreateSirius(pullEvent.TVout_AddSiriusDop);
                            break;
                        }
                        case PullMessag.AddMS:
                        {
                            ManagerDop.CreateMS(pullEvent.TVout_AddMSDop);
                            break;
                        }
                        case PullMessag.StatisticForDop:
                        {
                            ManagerDop.ReceiveDataForStatisticDop(pullEvent.TVout_DopStatistic);
                            break;
                        }
                        case PullMessag.DOPCrashState:
                        {
                            ManagerDop.ReceiveStateDop(pullEvent.TVout_DopState);
                            break;
                        }
                        case PullMessag.DOPCapture:
                        {
                            ManagerDop.ReceiveDopCaptureColorTeam(pullEvent.TVout_DopCaptureColorTeam);
                            break;
                        }
                        case PullMessag.AddPlayer:
                        {
                            PlayersManager.AddPlayer(pullEvent.TVout_AddPlayer);
                            break;
                        }
                        case PullMessag.DeletePlayer:
                        {
                            PlayersManager.DeletePlayer(pullEvent.TVout_DeletePlayer);
                            break;
                        }
                        case PullMessag.ChangePlayerState:
                        {
                            PlayersManager.ChangePlayerState(pullEvent.TVout_ChangePlayerState);
                            break;
                        }
                        case PullMessag.PlayerStatistic:
                        {
                            PlayersManager.AddPlayerStatistic(pullEvent.TVout_PlayerStatistic);
                            break;
                        }
                        case PullMessag.CommandStatistic:
                        {
                            ManagerCommands.AddCommandStatistic(pullEvent.TVout_CommandStatistic);
                            break;
                        }
                        case PullMessag.ChangePlayerCommand:
                        {
                            PlayersManager.PlayerChangeCommand(pullEvent.TVout_ChangePlayerCommand);
                            break;
                        }
                        // A player statistics reset goes to MainScript, not to PlayersManager.
                        case PullMessag.ResetPlayerStatistic:
                        {
                            MainScript.ResetPlayersStatistic(pullEvent.TVout_ResetPlayerStatistic);
                            break;
                        }
                        case PullMessag.GameInfo:
                        {
                            MainScript.DoUpdateGameInfoEvent(pullEvent.TVout_GameInfo);
                            break;
                        }
                        case PullMessag.DopTeamWinner:
                            {
                                ManagerDop.ReceiveDopWinnerTeam(pullEvent.TVout_DopTeamWinner);
                                break;
                            }
						case PullMessag.CommandPlace:
                        {
                            ManagerCommands.SetCommandPlace(pullEvent.TVout_CommandPlace);
                            break;
                        }
                        case PullMessag.PlayerPlace:
                        {
                            PlayersManager.AddPlayerPlace(pullEvent.TVout_PlayerPlace);
                            break;
                        }
                        case PullMessag.ChangePlayerName:
                        {
                            PlayersManager.ChangePlayerName(pullEvent.TVout_ChangePlayerName);
                            break;
                        }

                    }
                }
            }
        }
    }



    /// <summary>
    /// Starts both queue drains. Because the lists are static, a second active PullListManager
    /// would drain the same queues, taking up to two items from each per frame. Coroutines started
    /// here stop when the GameObject is deactivated, and they do not restart on reactivation
    /// because Start runs only once.
    /// </summary>
    void Start()
    {
        StartCoroutine(ChatPullCarutine());
        StartCoroutine(EventPullCarutine());
    }
}
