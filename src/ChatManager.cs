/*
 * Turns game events into rich-text chat lines and shows them in a rolling list built from a fixed
 * pool of pre-made line objects. Start fills the pool with 20 instances of the prefab, parked
 * under PlaceChat. ReceiveChatMessage formats a line from the cached state of two players, takes a
 * pooled object or recycles the oldest shown one, and then UpdateAlignChatLines restacks the
 * visible lines. All lists and player state are static, so every caller and instance shares one
 * chat, and messages that arrive before Start find an empty pool.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;

/// <summary>
/// Cached display name and hex colour of one player; SetParam overwrites both from the event data.
/// </summary>
public class PlayerParametrsForChat
{
    public string PlayerName;
    public string PlayerColor;

    public void SetParam(tvout.TVOutPlayerInfoForChat playerInfoForChat)
    {
        PlayerName = CutLongWord(playerInfoForChat.player_name);
        PlayerColor = ConvertColorPlayerForChat(playerInfoForChat.player_command);
    }

    /// <summary>
    /// Returns a hex colour for the TextMeshPro color tag; any command type outside the four teams
    /// gets the light neutral fallback.
    /// </summary>
    private string ConvertColorPlayerForChat(tvout.TVOutEnumCommandType CommandType)
    {
        switch (CommandType)
        {
            case tvout.TVOutEnumCommandType.ctRed:
                return "#F5564B";//RGB 245, 86, 75
            case tvout.TVOutEnumCommandType.ctBlue:
                return "#50ABDF";//RGB 80, 171, 223
            case tvout.TVOutEnumCommandType.ctYellow:
                return "#FBC025";//RGB 251, 192, 37
            case tvout.TVOutEnumCommandType.ctGreen:
                return "#98E85A";//RGB 152, 232, 90
        }
        return "#F5F8F5";//RGB - 245, 248, 245
    }

    /// <summary>
    /// Names over 13 characters keep their first 12 and gain "..": a 15-character name becomes 14
    /// characters, while a 13-character one is left whole.
    /// </summary>
    private string CutLongWord(string Name)
    {
        if (Name.Length > 13)
        {
            return Name.Remove(12) + "..";
        }
        return Name;
    }
}


public class ChatPrafab
{
    public GameObject ChatObject;
    public GameObject ChatText;
}


public class ChatManager : MonoBehaviour
{
    private static List<ChatPrafab> PullObjectsForChat = new List<ChatPrafab>();
    public static List<ChatPrafab> ChatLineObject = new List<ChatPrafab>();

    public GameObject ChatLinePrefab;
    public GameObject PlaceChat;

    private static PlayerParametrsForChat Player1 = new PlayerParametrsForChat();
    private static PlayerParametrsForChat Player2 = new PlayerParametrsForChat();

    private static string ChatLineXMLText;

    void Start ()
    {
        CreatePullChatObjects();
    }
	
	void Update ()
    {
    }

    public static void ReceiveChatMessage(tvout.TVOutEventForChat chatMessage)
    {
        // Each player's cache is refreshed only when the event carries data for that slot, so a
        // missing second player keeps the name and colour from an earlier message.
        if (chatMessage.tvout_player_1_info_for_chat.player_name != string.Empty)
        {
            Player1.SetParam(chatMessage.tvout_player_1_info_for_chat);
        }

        if (chatMessage.tvout_player_2_info_for_chat != null)
        {
            Player2.SetParam(chatMessage.tvout_player_2_info_for_chat);
        }

        // Each case builds TextMeshPro rich text: color tags for the names and sprite tags that
        // pick icons by index from the SpriteAtlasForChat sprite asset. Unknown events show a
        // fixed error line.
        switch (chatMessage.chat_event)
        {
            case tvout.TVOutEnumChatEvent.cheShot:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=7> " +
                                  "<color=" + Player2.PlayerColor + ">" + Player2.PlayerName;
                break;
            case tvout.TVOutEnumChatEvent.cheKill:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=6> " +
                                  "<color=" + Player2.PlayerColor + ">" + Player2.PlayerName;
                break;
            case tvout.TVOutEnumChatEvent.cheCaptureCP:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=5>";
                break;
            case tvout.TVOutEnumChatEvent.cheTakeRadiation:
                ChatLineXMLText = "<sprite=\"SpriteAtlasForChat\" index=4> " +
                                  "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName;
                break;
            case tvout.TVOutEnumChatEvent.cheKillRadiation:
                ChatLineXMLText = "<sprite=\"SpriteAtlasForChat\" index=4> " +
                                  "<sprite=\"SpriteAtlasForChat\" index=6> " +
                                  "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName;
                break;
            case tvout.TVOutEnumChatEvent.cheShotInBase_Red:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=7> " +
                                  "<sprite=\"SpriteAtlasForChat\" index=0>";
                break;
            case tvout.TVOutEnumChatEvent.cheShotInBase_Blue:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=7> " +
                                  "<sprite=\"SpriteAtlasForChat\" index=1>";
                break;
            case tvout.TVOutEnumChatEvent.cheShotInBase_Yellow:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=7> " +
                                  "<sprite=\"SpriteAtlasForChat\" index=2>";
                break;
            case tvout.TVOutEnumChatEvent.cheShotInBase_Green:
                ChatLineXMLText = "<color=" + Player1.PlayerColor + ">" + Player1.PlayerName + " " +
                                  "<sprite=\"SpriteAtlasForChat\" index=7> " +
                                  "<sprite=\"SpriteAtlasForChat\" index=3>";
                break;
            default:
                ChatLineXMLText = "Error ChatEvent";
                break;
        }

        // Below the limit a free pooled object is used. The loop breaks right after removing from
        // the list it walks, because advancing the enumerator after the change would throw. With
        // an empty pool the message is dropped.
        if (ChatLineObject.Count < MainScript.ChatLineCount)
        {
            foreach (ChatPrafab Chat in PullObjectsForChat)
            {
                Chat.ChatText.GetComponent<TextMeshPro>().text = ChatLineXMLText;
                ChatLineObject.Add(Chat);
                PullObjectsForChat.Remove(Chat);
                break;
            }
        }
        else
        {
            // At the limit the oldest line is moved off to x = 30 and returned to the end of the
            // pool, and the pool's front entry is reused. That entry is the same object only when
            // the pool was otherwise empty.
            ChatPrafab ChatAway = ChatLineObject.First();
            ChatAway.ChatObject.transform.position = new Vector3(30.0f, 0.0f, 0.0f);

            PullObjectsForChat.Add(ChatAway);
            ChatLineObject.RemoveAt(0);

            ChatAway = PullObjectsForChat.First();
            ChatAway.ChatText.GetComponent<TextMeshPro>().text = ChatLineXMLText;
            ChatLineObject.Add(PullObjectsForChat.First());
            PullObjectsForChat.RemoveAt(0);
        }

        UpdateAlignChatLines();
    }

    public static void ClearAllChatsLine()
    {
        // Displayed lines go back to the pool, parked at local y = -10, the same hidden spot
        // CreatePullChatObjects uses.
        PullListManager.PullChatList.Clear();

        foreach (ChatPrafab Chat in ChatLineObject)
        {
            Chat.ChatObject.transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
            PullObjectsForChat.Add(Chat);
        }

        ChatLineObject.Clear();
    }

    private void CreatePullChatObjects()
    {
        // Builds 20 pooled lines; this count, not MainScript.ChatLineCount, bounds how many lines
        // can ever be shown at once.
        for (int i = 0; i < 20; i++)
        {
            string GameObjectName = "ChatLine_" + UnityEngine.Random.Range(10, 10000);
            GameObject newGameObject = Instantiate(ChatLinePrefab);
            newGameObject.name = GameObjectName;
            newGameObject.transform.parent = PlaceChat.transform;
            newGameObject.transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
            ChatPrafab ChatLine = new ChatPrafab();
            ChatLine.ChatObject = newGameObject;
            // Looked up under this line itself: two lines can draw the same random name, and a
            // search by name path would then hand both the first one's text.
            ChatLine.ChatText = newGameObject.transform.Find("ChatLine").gameObject;
            PullObjectsForChat.Add(ChatLine);
        }
    }

    /// <summary>
    /// Stacks shown lines top-down in list order, oldest first, 0.38 apart from y = -1.45: the
    /// third line lands at -1.45 - 0.76 = -2.21.
    /// </summary>
    public static void UpdateAlignChatLines()
    {
        float StartX       = 0.0f;
        float StartY       = -1.45f;
        float LineShiftStep = 0.0f;

        if (ChatManager.ChatLineObject != null)
        {
            foreach (ChatPrafab Chat in ChatLineObject)
            {
                Chat.ChatObject.transform.localPosition = new Vector3(StartX, StartY - LineShiftStep, 0.0f);
                LineShiftStep += 0.38f;
            }
        }
    }
}
