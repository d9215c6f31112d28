/*
 * Feeds raw byte chunks to SocketUnit.ParserProtoBuffer.AddToBuffer, as socket reads would deliver
 * them. It then checks what the parser queued on PullListManager's event and chat lists. Frames
 * are one id byte, one length byte and a protobuf payload. The constructor empties the parser's
 * buffer and both lists first, because they are static and outlive each test.
 */
using System.Collections.Generic;
using System.IO;
using NamespaceProtoBuffer;
using tvout;
using Xunit;

/// <summary>
/// SocketUnit.ParserProtoBuffer splitting the stream into [id][size][payload] frames for PullListManager's queue.
/// </summary>
public class ParserTests
{
    static byte[] Frame(int id, object message)
    {
        MemoryStream payload = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(payload, message);
        // Id and payload length take one byte each, ahead of the payload.
        List<byte> frame = new List<byte> { (byte)id, (byte)payload.Length };
        frame.AddRange(payload.ToArray());
        return frame.ToArray();
    }

    static void Feed(params byte[][] reads)
    {
        foreach (byte[] read in reads)
            SocketUnit.ParserProtoBuffer.AddToBuffer(read, read.Length);
    }

    static byte[] Join(params byte[][] parts)
    {
        List<byte> all = new List<byte>();
        foreach (byte[] part in parts)
            all.AddRange(part);
        return all.ToArray();
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public ParserTests()
    {
        SocketUnit.ParserProtoBuffer.ClearBuffer();
        PullListManager.PullEventList.Clear();
        PullListManager.PullChatList.Clear();
    }

    [Fact]
    public void SeveralFramesInOneReadAreQueuedInOrder()
    {
        byte[] add = Frame(ParserProtoBuffer.CMD_ADD_PLAYER, new TVOutAddPlayer { player_id = 7, player_name = "Anna", command_type = TVOutEnumCommandType.ctBlue });
        byte[] delete = Frame(ParserProtoBuffer.CMD_DELETE_PLAYER, new TVOutDeletePlayer { player_id = 7 });
        byte[] chat = Frame(ParserProtoBuffer.CMD_CHAT_INFO, new TVOutEventForChat { chat_event = TVOutEnumChatEvent.cheKill, tvout_player_1_info_for_chat = new TVOutPlayerInfoForChat { player_name = "Bo" } });

        Feed(Join(add, delete, chat));

        // Only two events are queued: the chat frame goes to PullChatList instead.
        Assert.Equal(2, PullListManager.PullEventList.Count);
        Assert.Equal(PullMessag.AddPlayer, PullListManager.PullEventList[0].pullMessag);
        Assert.Equal("Anna", PullListManager.PullEventList[0].TVout_AddPlayer.player_name);
        Assert.Equal(TVOutEnumCommandType.ctBlue, PullListManager.PullEventList[0].TVout_AddPlayer.command_type);
        Assert.Equal(7, PullListManager.PullEventList[1].TVout_DeletePlayer.player_id);
        Assert.Equal("Bo", Assert.Single(PullListManager.PullChatList).tvout_ChatInfo.tvout_player_1_info_for_chat.player_name);
    }

    [Fact]
    public void FrameSplitAcrossReadsIsQueuedOnceComplete()
    {
        byte[] add = Frame(ParserProtoBuffer.CMD_ADD_PLAYER, new TVOutAddPlayer { player_id = 3, player_name = "Split", command_type = TVOutEnumCommandType.ctRed });
        byte[] place = Frame(ParserProtoBuffer.CMD_PLAYER_PLACE, new TVOutPlayerPlace { player_id = 3, place = 2 });

        // Only the id, then the length and the start of the payload arrive; nothing is queued
        // until the whole payload is in.
        Feed(add[..1], add[1..5]);
        Assert.Empty(PullListManager.PullEventList);

        // The rest of the first frame completes it, while three bytes of the second are held for
        // the next read.
        Feed(Join(add[5..], place[..3]));
        Assert.Equal("Split", Assert.Single(PullListManager.PullEventList).TVout_AddPlayer.player_name);

        Feed(place[3..]);
        Assert.Equal(2, PullListManager.PullEventList[1].TVout_PlayerPlace.place);
    }

    [Fact]
    public void UnknownIdAndPingAreSkipped()
    {
        // Id 99 with length 3 and three payload bytes; the length lets the parser skip past it to
        // the next frame.
        byte[] unknown = { 99, 3, 1, 2, 3 };
        byte[] ping = Frame(ParserProtoBuffer.CMD_PING, new TVOutPing());
        byte[] delete = Frame(ParserProtoBuffer.CMD_DELETE_PLAYER, new TVOutDeletePlayer { player_id = 4 });

        Feed(Join(unknown, ping, delete));

        // Neither the unknown frame nor the ping queues anything; only the delete lands.
        Assert.Equal(4, Assert.Single(PullListManager.PullEventList).TVout_DeletePlayer.player_id);
    }
}
