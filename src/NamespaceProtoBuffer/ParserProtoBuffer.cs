/*
 * Rebuilds framed messages from incoming byte chunks and hands each complete message to
 * PullListManager. Every frame is a one-byte command id, a one-byte payload length and that many
 * payload bytes. The payload is decoded with protobuf-net into the TVOut type that matches the id.
 * AddToBuffer appends a chunk to a fixed 16 KiB buffer, dispatches every complete frame it now
 * holds, and moves any partial tail to the start of the buffer for the next call. Header state
 * persists across calls, so a frame split over several chunks is finished later. ClearBuffer
 * resets that state; DeinitBuffer releases the reusable payload stream.
 */
using tvout;
using System.IO;

namespace NamespaceProtoBuffer
{
    public class ParserProtoBuffer
    {
        /// <summary>
        /// Command ids, compared in DoReceivedCommandEvent with the first header byte of each
        /// frame.
        /// </summary>
        public const int CMD_PING = 1;
        public const int CMD_STATE_GAME = 2;
        public const int CMD_TIMER = 3;
        public const int CMD_CHAT_INFO = 4;
        public const int CMD_ADD_PLAYER = 5;
        public const int CMD_DELETE_PLAYER = 6;
        public const int CMD_CHANGE_PLAYER_COMMAND = 7;
        public const int CMD_CHANGE_PLAYER_STATE = 8;
        public const int CMD_PLAYER_STATISTIC = 9;
        public const int CMD_GAME_INFO = 10;
        public const int CMD_COMMAND_STATISTIC = 11;
        public const int CMD_SETTINGS = 12;
        public const int CMD_STATISTIC_VIEW = 13;
        public const int CMD_SHOW_LAST_STATISTIC = 14;
        public const int CMD_RESET_PLAYER_STATISTIC = 15;
        public const int CMD_ADD_KTSMART = 16;
        public const int CMD_ADD_SIRIUS = 17;
        public const int CMD_ADD_MS = 18;
        public const int CMD_STATISTIC_DOP = 19;
        public const int CMD_DOP_STATE = 20;
        public const int CMD_DOP_CAPTURE_COLOR_TEAM = 21;
        public const int CMD_DOP_TEAM_WINNER = 22;
        public const int CMD_COMMAND_PLACE = 23;
        public const int CMD_PLAYER_PLACE = 24;
        public const int CMD_CHANGE_PLAYER_NAME = 25;
        /// <summary>
        /// No case in DoReceivedCommandEvent handles this id, so such frames reach the default
        /// branch and their payload is skipped.
        /// </summary>
        public const int CMD_HELLO = 26;

        /// <summary>
        /// Holds bytes not yet consumed; ReceiveBufferSize counts the valid ones from index 0, and
        /// a chunk that would push past 16384 bytes is refused.
        /// </summary>
        byte[] ReceiveBuffer = new byte[16 * 1024];
        int ReceiveBufferSize;
        /// <summary>
        /// Index of the next unread byte; once a header is read it points at the payload.
        /// </summary>
        int StartBufferPosition = 0;
        /// <summary>
        /// Index one past the current payload's last byte; it counts from the buffer start, so it
        /// is shifted when the buffer is compacted.
        /// </summary>
        int EndBufferPosition;
        int CmdID;
        int CmdSize;
        /// <summary>
        /// True between reading a header and dispatching its payload, including across AddToBuffer
        /// calls while the payload is still arriving.
        /// </summary>
        bool IsParsedHeader = false;
        /// <summary>
        /// Reused for every payload and refilled before each dispatch.
        /// </summary>
        MemoryStream BufferStream = new MemoryStream();

        //Инициализируем буффер
        public void InitBuffer()
        {
            ClearBuffer();
        }

        //Деинициализируем буффер
        public void DeinitBuffer()
        {
            // Leaves BufferStream null; InitBuffer and ClearBuffer do not create a new one, so a
            // later dispatch would have no stream.
            BufferStream.Dispose();
            BufferStream = null;
        }

        //Очищаем буффер
        public void ClearBuffer()
        {
            // Drops buffered bytes and any half-read frame, so the next byte added is read as the
            // start of a header. CmdID, CmdSize and EndBufferPosition keep their values, but
            // ParsedHeader overwrites them before they are used again.
            ReceiveBufferSize = 0;
            System.Array.Clear(ReceiveBuffer, 0, ReceiveBuffer.Length);
            IsParsedHeader = false;
            StartBufferPosition = 0;
        }

        /// <summary>
        /// Routes one payload by command id: each known case decodes the stream into its TVOut
        /// message and passes it to the matching PullListManager handler.
        /// </summary>
        private void DoReceivedCommandEvent(int ACmdID, MemoryStream AMemoryStream)
        {
            switch (ACmdID)
            {
                // Ping frames are decoded into nothing; their payload is skipped by the caller all
                // the same.
                case CMD_PING:
                    {
                        break;
                    }
                case CMD_STATE_GAME:
                    {
                        // Deserialize reads from the stream's current position to its end, which
                        // is why AddToBuffer puts exactly one payload in it, positioned at 0.
                        TVOutStateGame StateGame = ProtoBuf.Serializer.Deserialize<TVOutStateGame>(AMemoryStream);
                        PullListManager.StateGameEvent(StateGame);

                        break;
                    }
                case CMD_TIMER:
                    {
                        TVOutTimer Timer = ProtoBuf.Serializer.Deserialize<TVOutTimer>(AMemoryStream);
                        PullListManager.TimerEvent(Timer);

                        break;
                    }
                case CMD_CHAT_INFO:
                    {
                        TVOutEventForChat EventForChat = ProtoBuf.Serializer.Deserialize<TVOutEventForChat>(AMemoryStream);
                        PullListManager.PullChatEvent(EventForChat);

                        break;
                    }
                case CMD_ADD_PLAYER:
                    {
                        TVOutAddPlayer AddPlayer = ProtoBuf.Serializer.Deserialize<TVOutAddPlayer>(AMemoryStream);
                        PullListManager.AddPlayerEvent(AddPlayer);
                        break;
                    }
                case CMD_DELETE_PLAYER:
                    {
                        TVOutDeletePlayer DeletePlayer = ProtoBuf.Serializer.Deserialize<TVOutDeletePlayer>(AMemoryStream);
                        PullListManager.DeletePlayerEvent(DeletePlayer);
                        break;
                    }
                case CMD_CHANGE_PLAYER_COMMAND:
                    {
                        TVOutChangePlayerCommand ChangePlayerCommand = ProtoBuf.Serializer.Deserialize<TVOutChangePlayerCommand>(AMemoryStream);
                        PullListManager.ChangePlayerCommandEvent(ChangePlayerCommand);
                        break;
                    }
                case CMD_CHANGE_PLAYER_STATE:
                    {
                        TVOutChangePlayerState ChangePlayerState = ProtoBuf.Serializer.Deserialize<TVOutChangePlayerState>(AMemoryStream);
                        PullListManager.ChangePlayerStateEvent(ChangePlayerState);
                        break;
                    }
                case CMD_PLAYER_STATISTIC:
                    {
                        TVOutPlayerStatistic PlayerStatistic = ProtoBuf.Serializer.Deserialize<TVOutPlayerStatistic>(AMemoryStream);
                        PullListManager.PlayerStatisticEvent(PlayerStatistic);
                        break;
                    }
                case CMD_GAME_INFO:
                    {
                        TVOutGameInfo GameInfo = ProtoBuf.Serializer.Deserialize<TVOutGameInfo>(AMemoryStream);
                        PullListManager.GameInfo(GameInfo);
                        break;
                    }
                case CMD_COMMAND_STATISTIC:
                    {
                        TVOutCommandStatistic CommandStatistic = ProtoBuf.Serializer.Deserialize<TVOutCommandStatistic>(AMemoryStream);
                        PullListManager.CommandStatisticEvent(CommandStatistic);

                        break;
                    }
                case CMD_SETTINGS:
                    {
                        TVOutSettings Settings = ProtoBuf.Serializer.Deserialize<TVOutSettings>(AMemoryStream);
                        PullListManager.SettingEvent(Settings);

                        break;
                    }
                case CMD_STATISTIC_VIEW:
                    {
                        TVOutStatisticView StatisticView = ProtoBuf.Serializer.Deserialize<TVOutStatisticView>(AMemoryStream);
                        PullListManager.StatisticViewEvent(StatisticView);


                        break;
                    }
                case CMD_SHOW_LAST_STATISTIC:
                    {
                        TVOutShowLastStatistic ShowLastStatistic = ProtoBuf.Serializer.Deserialize<TVOutShowLastStatistic>(AMemoryStream);
                        PullListManager.ShowLastStatistic(ShowLastStatistic);

                        break;
                    }
                case CMD_RESET_PLAYER_STATISTIC:
                    {
                        TVOutResetPlayerStatistic ResetPlayerStatistic = ProtoBuf.Serializer.Deserialize<TVOutResetPlayerStatistic>(AMemoryStream);
                        PullListManager.ResetPlayerStatistic(ResetPlayerStatistic);
                        break;
                    }
                case CMD_ADD_KTSMART:
                    {
                        TVOutAddKTSmartDop TVOutKTSmartAdd = ProtoBuf.Serializer.Deserialize<TVOutAddKTSmartDop>(AMemoryStream);
                        PullListManager.AddKTSmartDop(TVOutKTSmartAdd);

                        break;
                    }
                case CMD_ADD_SIRIUS:
                    {
                        TVOutAddSiriusDop TVOutSiriusAdd = ProtoBuf.Serializer.Deserialize<TVOutAddSiriusDop>(AMemoryStream);
                        PullListManager.AddSiriusDop(TVOutSiriusAdd);

                        break;
                    }
                case CMD_ADD_MS:
                    {
                        TVOutAddMSDop TVOutMSAdd = ProtoBuf.Serializer.Deserialize<TVOutAddMSDop>(AMemoryStream);
                        PullListManager.AddMSDop(TVOutMSAdd);

                        break;
                    }
                case CMD_STATISTIC_DOP:
                    {
                        TVOutDopStatistic StatisticForDop = ProtoBuf.Serializer.Deserialize<TVOutDopStatistic>(AMemoryStream);
                        PullListManager.AddStatisticForDop(StatisticForDop);

                        break;
                    }
                case CMD_DOP_STATE:
                    {
                        TVOutDopState DopState = ProtoBuf.Serializer.Deserialize<TVOutDopState>(AMemoryStream);
                        PullListManager.DOPCrashState(DopState);

                        break;
                    }
                case CMD_DOP_CAPTURE_COLOR_TEAM:
                    {
                        TVOutDopCaptureColorTeam DopCaptureColorTeam = ProtoBuf.Serializer.Deserialize<TVOutDopCaptureColorTeam>(AMemoryStream);
                        PullListManager.DOPCaptureColorTeam(DopCaptureColorTeam);

                        break;
                    }
                case CMD_DOP_TEAM_WINNER:
                    {
                        TVOutDopTeamWiner DopTeamWinner = ProtoBuf.Serializer.Deserialize<TVOutDopTeamWiner>(AMemoryStream);
                        PullListManager.DOPTeamWinner(DopTeamWinner);

                        break;
                    }
                case CMD_COMMAND_PLACE:
                    {
                        TVOutCommandPlace CommandPlace = ProtoBuf.Serializer.Deserialize<TVOutCommandPlace>(AMemoryStream);
                        PullListManager.CommandPlaceEvent(CommandPlace);

                        break;
                    }
                case CMD_PLAYER_PLACE:
                    {
                        TVOutPlayerPlace PlayerPlace = ProtoBuf.Serializer.Deserialize<TVOutPlayerPlace>(AMemoryStream);
                        PullListManager.PlayerPlaceEvent(PlayerPlace);

                        break;
                    }
                case CMD_CHANGE_PLAYER_NAME:
                    {
                        TVOutChangePlayerName ChangePlayerName = ProtoBuf.Serializer.Deserialize<TVOutChangePlayerName>(AMemoryStream);
                        PullListManager.ChangePlayerNameEvent(ChangePlayerName);

                        break;
                    }
                // Unknown ids are ignored, and framing stays in step because the caller advances
                // past the declared size either way.
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads the two header bytes and advances StartBufferPosition past them; the length byte
        /// limits a payload to 0–255 bytes. It always returns true.
        /// </summary>
        private bool ParsedHeader()
        {
            CmdID = ReceiveBuffer[StartBufferPosition++];
            CmdSize = ReceiveBuffer[StartBufferPosition++];
            // Example: a header at offsets 4 and 5 declaring 20 bytes gives StartBufferPosition 6
            // and EndBufferPosition 26.
            EndBufferPosition = StartBufferPosition + CmdSize;
            return true;
        }

        //Добавить данные в буффер
        public void AddToBuffer(byte[] AData, int ADataSize)
        {
            // A chunk that is empty or larger than the free space is dropped whole: nothing is
            // copied and no frame is parsed.
            if (ADataSize <= 0 || ADataSize > ReceiveBuffer.Length - ReceiveBufferSize) return;

            System.Buffer.BlockCopy(AData, 0, ReceiveBuffer, ReceiveBufferSize, ADataSize);
            ReceiveBufferSize = ReceiveBufferSize + ADataSize;

            // The loop waits for at least two bytes, the size of a header, before reading one; a
            // header already read only waits for its payload, which may be a single byte.
            while (IsParsedHeader || ReceiveBufferSize - StartBufferPosition >= sizeof(byte) * 2)
            {
                // Skipped when a call resumes a header read earlier, so header bytes are never
                // read twice.
                if (IsParsedHeader == false)
                    IsParsedHeader = ParsedHeader();

                // A header whose payload is still incomplete breaks the loop and waits for more
                // data.
                if ((IsParsedHeader == true) && (ReceiveBufferSize >= EndBufferPosition))
                {
                    // Truncating and then rewinding leaves only this payload in the stream from
                    // position 0, so bytes from a longer earlier message are not decoded with it.
                    BufferStream.SetLength(0);
                    BufferStream.Write(ReceiveBuffer, StartBufferPosition, CmdSize);
                    BufferStream.Position = 0;
                    DoReceivedCommandEvent(CmdID, BufferStream);
                    // Advances past the payload whether or not the id was handled, keeping the
                    // next header aligned.
                    StartBufferPosition = StartBufferPosition + CmdSize;
                    IsParsedHeader = false;
                }
                else
                    break;
            }
            // Keeps the pending end index valid after compaction. Example: 10 bytes buffered, and
            // a header at offsets 4 and 5 declares 20 bytes, giving start 6 and end 26. The 4
            // payload bytes move to 0–3, end becomes 20 and size becomes 4. A later 16-byte chunk
            // brings size to 20, and the frame is dispatched.
            if (IsParsedHeader == true)
                EndBufferPosition = EndBufferPosition - StartBufferPosition;
            // Moves the unconsumed tail to index 0 so the whole remaining space is free for the
            // next chunk.
            System.Buffer.BlockCopy(ReceiveBuffer, StartBufferPosition, ReceiveBuffer, 0, ReceiveBufferSize - StartBufferPosition);
            ReceiveBufferSize = ReceiveBufferSize - StartBufferPosition;
            StartBufferPosition = 0;
        }
    }
}
