// Stand-in for the arena's game server: listens on 127.0.0.1:<port>, accepts the display, prints
// the frames it receives (hello fields, pings), answers each ping, and sends one frame for each
// line of standard input:
//   MessageName field=value ...   (tvout class without "TVOut"; nested.field=value; enums by name;
//                                  "quoted strings" may hold spaces)
//   wait SECONDS                  pause
//   raw HEX...                    send these bytes as they are
// After the input ends it keeps the link, answering pings, until it is stopped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using NamespaceProtoBuffer;
using ProtoBuf;
using tvout;

static class ArenaServer
{
    // Message name -> frame id, as ParserProtoBuffer.DoReceivedCommandEvent pairs them.
    static readonly Dictionary<string, int> Ids = new Dictionary<string, int>
    {
        ["Ping"] = ParserProtoBuffer.CMD_PING,
        ["StateGame"] = ParserProtoBuffer.CMD_STATE_GAME,
        ["Timer"] = ParserProtoBuffer.CMD_TIMER,
        ["EventForChat"] = ParserProtoBuffer.CMD_CHAT_INFO,
        ["AddPlayer"] = ParserProtoBuffer.CMD_ADD_PLAYER,
        ["DeletePlayer"] = ParserProtoBuffer.CMD_DELETE_PLAYER,
        ["ChangePlayerCommand"] = ParserProtoBuffer.CMD_CHANGE_PLAYER_COMMAND,
        ["ChangePlayerState"] = ParserProtoBuffer.CMD_CHANGE_PLAYER_STATE,
        ["PlayerStatistic"] = ParserProtoBuffer.CMD_PLAYER_STATISTIC,
        ["GameInfo"] = ParserProtoBuffer.CMD_GAME_INFO,
        ["CommandStatistic"] = ParserProtoBuffer.CMD_COMMAND_STATISTIC,
        ["Settings"] = ParserProtoBuffer.CMD_SETTINGS,
        ["StatisticView"] = ParserProtoBuffer.CMD_STATISTIC_VIEW,
        ["ShowLastStatistic"] = ParserProtoBuffer.CMD_SHOW_LAST_STATISTIC,
        ["ResetPlayerStatistic"] = ParserProtoBuffer.CMD_RESET_PLAYER_STATISTIC,
        ["AddKTSmartDop"] = ParserProtoBuffer.CMD_ADD_KTSMART,
        ["AddSiriusDop"] = ParserProtoBuffer.CMD_ADD_SIRIUS,
        ["AddMSDop"] = ParserProtoBuffer.CMD_ADD_MS,
        ["DopStatistic"] = ParserProtoBuffer.CMD_STATISTIC_DOP,
        ["DopState"] = ParserProtoBuffer.CMD_DOP_STATE,
        ["DopCaptureColorTeam"] = ParserProtoBuffer.CMD_DOP_CAPTURE_COLOR_TEAM,
        ["DopTeamWiner"] = ParserProtoBuffer.CMD_DOP_TEAM_WINNER,
        ["CommandPlace"] = ParserProtoBuffer.CMD_COMMAND_PLACE,
        ["PlayerPlace"] = ParserProtoBuffer.CMD_PLAYER_PLACE,
        ["ChangePlayerName"] = ParserProtoBuffer.CMD_CHANGE_PLAYER_NAME,
        ["Hello"] = ParserProtoBuffer.CMD_HELLO,
    };

    static NetworkStream Link;

    static void Main(string[] args)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("arena: listening on 127.0.0.1:" + args[0]);
        TcpClient display = listener.AcceptTcpClient();
        Link = display.GetStream();
        Console.WriteLine("arena: display connected");
        new Thread(Receive) { IsBackground = true }.Start();

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("arena: bad line '" + line + "': " + e.Message); }
        }
        Console.WriteLine("arena: input ended, keeping the link");
        Thread.Sleep(Timeout.Infinite);
    }

    static void Run(string line)
    {
        if (line == "") return;
        List<string> words = new List<string>();
        foreach (Match m in Regex.Matches(line, "(?:[^\\s\"]|\"[^\"]*\")+"))
            words.Add(m.Value);

        if (words[0] == "wait")
        {
            Thread.Sleep((int)(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 1000));
            return;
        }
        if (words[0] == "raw")
        {
            byte[] bytes = Convert.FromHexString(string.Concat(words.GetRange(1, words.Count - 1)));
            Send(bytes);
            Console.WriteLine("arena: sent raw " + bytes.Length + " bytes");
            return;
        }

        object msg = Activator.CreateInstance(typeof(TVOutPing).Assembly.GetType("tvout.TVOut" + words[0], true));
        for (int i = 1; i < words.Count; i++)
        {
            int eq = words[i].IndexOf('=');
            string[] path = words[i].Substring(0, eq).Split('.');
            string value = words[i].Substring(eq + 1).Replace("\"", "");
            object target = msg;
            for (int p = 0; p < path.Length; p++)
            {
                PropertyInfo prop = target.GetType().GetProperty(path[p]);
                if (p < path.Length - 1)
                {
                    // A nested message is made on its first use.
                    object inner = prop.GetValue(target) ?? Activator.CreateInstance(prop.PropertyType);
                    prop.SetValue(target, inner);
                    target = inner;
                }
                else if (prop.PropertyType.IsEnum)
                    prop.SetValue(target, Enum.Parse(prop.PropertyType, value));
                else
                    prop.SetValue(target, Convert.ChangeType(value, prop.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        MemoryStream payload = new MemoryStream();
        Serializer.NonGeneric.Serialize(payload, msg);
        if (payload.Length > 255) throw new Exception("payload over 255 bytes");
        byte[] frame = new byte[2 + payload.Length];
        frame[0] = (byte)Ids[words[0]];
        frame[1] = (byte)payload.Length;
        payload.ToArray().CopyTo(frame, 2);
        Send(frame);
        Console.WriteLine("arena: sent " + words[0] + " (id " + frame[0] + ", " + payload.Length + " bytes)");
    }

    static void Send(byte[] bytes)
    {
        lock (Link) Link.Write(bytes, 0, bytes.Length);
    }

    static void Receive()
    {
        try
        {
            byte[] header = new byte[2];
            while (Read(header))
            {
                byte[] body = new byte[header[1]];
                if (!Read(body)) break;
                if (header[0] == ParserProtoBuffer.CMD_PING)
                {
                    Console.WriteLine("arena: ping");
                    Send(new byte[] { ParserProtoBuffer.CMD_PING, 0 });
                }
                else if (header[0] == ParserProtoBuffer.CMD_HELLO)
                {
                    TVOutHello hello = Serializer.Deserialize<TVOutHello>(new MemoryStream(body));
                    Console.WriteLine("arena: hello serial_number=" + hello.serial_number + " major_ver=" + hello.major_ver +
                        " minor_ver=" + hello.minor_ver + " release_ver=" + hello.release_ver + " device_model=" + hello.device_model);
                }
                else
                    Console.WriteLine("arena: frame id " + header[0] + ", " + body.Length + " bytes");
            }
        }
        catch (IOException) { }
        Console.WriteLine("arena: display left");
    }

    static bool Read(byte[] buffer)
    {
        for (int got = 0, n; got < buffer.Length; got += n)
            if ((n = Link.Read(buffer, got, buffer.Length - got)) == 0) return false;
        return true;
    }
}
