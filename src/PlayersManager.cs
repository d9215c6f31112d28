/*
 * Keeps, for each player the server reports, a card on the game camera and a line on the statistic
 * camera, and updates both from the incoming TVOut messages. The handlers edit texts and stored
 * values, then FullAlignPlayersCard or FullAlignPlayerLines sort the lists, place each object and
 * put it on a page layer, recording how many pages exist. The ChangeLayers coroutine, started from
 * Start, reads those page counts and cycles each camera's culling mask through the page layers.
 * All the state is static, so Awake must run first to hand over the prefabs and the MonoBehaviour
 * that hosts the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tvout;

public class PlayersManager : MonoBehaviour
{
    /// <summary>
    /// The component that runs ChangeLayers; static methods cannot start coroutines themselves, so
    /// they borrow it.
    /// </summary>
    static MonoBehaviour instance;

    public GameObject OrigPlayerCardPrefab;                 //Player card prefab (game camera)
    public GameObject OrigPlayerLinePrefab;                 //Results-table line prefab (statistic camera)

    /// <summary>
    /// Static copies of the inspector prefabs, filled in Awake so that AddPlayer, a static method,
    /// can instantiate them.
    /// </summary>
    static GameObject PlayerCardPrefab;
    static GameObject PlayerLinePrefab;

    /// <summary>
    /// A player has one card and one line, matched only by Player_ID; the two lists are sorted
    /// independently (cards by score, lines by place), so an index in one says nothing about the
    /// other.
    /// </summary>
    public static List<PlayerCard> ListPlayerCards = new List<PlayerCard>();
    public static List<PlayerLine> ListPlayerLines = new List<PlayerLine>();

    // Page k (from 0) of a column or of the table is drawn on layer FIRST_PAGE_LAYER + k.
    const int FIRST_PAGE_LAYER = 21;
    /// <summary>
    /// Page counts set by the align methods and used by ChangeLayers as a modulus; they start at 1
    /// and are reset to 1, never 0, so the % there cannot divide by zero.
    /// </summary>
    static int CardPages = 1;
    static int LinePages = 1;
    /// <summary>
    /// Handle of the running paging coroutine, kept so a restart can stop it and only one cycle
    /// runs.
    /// </summary>
    static Coroutine ChangeLayersCorutine;

    /// <summary>
    /// Widths passed to MeshWidch.getName for the name text on a card and on a line.
    /// </summary>
    const float CARD_NAME_WIDTH = 1.2f;
    const float LINE_NAME_WIDTH = 1.4f;
    // The column starts this far below its team card; the table this far below the camera top,
    // under the header line that HeaderPosition puts 2.67 below it.
    const float CARD_SHIFT_Y = 0.9f;
    const float LINE_SHIFT_Y = 3.3f;

    /// <summary>
    /// Must run before any handler: AddPlayer uses the static prefabs and
    /// RestartCoroutineChangeLayersForPlayers uses instance.
    /// </summary>
    void Awake()
    {
        instance = this;
        PlayerCardPrefab = OrigPlayerCardPrefab;
        PlayerLinePrefab = OrigPlayerLinePrefab;
    }

    /// <summary>
    /// Starts paging once instance is set; both page counters begin at 0.
    /// </summary>
    void Start()
    {
        RestartCoroutineChangeLayersForPlayers();
    }

    /// <summary>
    /// Creates the card and the line for one player. Each prefab must have children with the names
    /// found below; transform.Find gives null for a missing one, and .gameObject on it then throws
    /// before anything is listed. The new objects are not positioned here.
    /// </summary>
    public static void AddPlayer(TVOutAddPlayer tvout_AddPlayer)
    {
        GameObject obg = Instantiate(PlayerCardPrefab);
        obg.name = "PlayerCard_" + tvout_AddPlayer.player_id;
        PlayerCard Card = new PlayerCard
        {
            Player_ID = tvout_AddPlayer.player_id,
            PlayerObject = obg,
            PlayerState = TVOutEnumPlayerState.pcEnabled,
            Avatar = obg.transform.Find("Avatar").gameObject,
            Name = obg.transform.Find("Name").gameObject,
            Score = obg.transform.Find("Score").gameObject,
            Lifes = obg.transform.Find("Lifes").gameObject,
            Deaths = obg.transform.Find("Deaths").gameObject,
            Frags = obg.transform.Find("Frags").gameObject
        };
        ListPlayerCards.Add(Card);

        obg = Instantiate(PlayerLinePrefab);
        obg.name = "PlayerLine_" + tvout_AddPlayer.player_id;
        PlayerLine Line = new PlayerLine
        {
            Player_ID = tvout_AddPlayer.player_id,
            PlayerObject = obg,
            PlayerState = TVOutEnumPlayerState.pcEnabled,
            // Provisional place until the server sends one, so a new line goes to the end.
            PlaceInGame = ListPlayerLines.Count + 1,
            Place = obg.transform.Find("Place").gameObject,
            ID = obg.transform.Find("ID").gameObject,
            Name = obg.transform.Find("Name").gameObject,
            Score = obg.transform.Find("Score").gameObject,
            Shots = obg.transform.Find("Shots").gameObject,
            Hits = obg.transform.Find("Hits").gameObject,
            Frags = obg.transform.Find("Frags").gameObject,
            Accuracy = obg.transform.Find("Accuracy").gameObject,
            Captures = obg.transform.Find("Captures").gameObject,
            Hits_taken = obg.transform.Find("Hits_taken").gameObject,
            Deaths = obg.transform.Find("Deaths").gameObject,
            Efficiency = obg.transform.Find("Efficiency").gameObject
        };
        // Example: with three lines already listed, PlaceInGame is 4 and the Place text shows "4".
        Line.Place.GetComponent<TextMesh>().text = Line.PlaceInGame.ToString();
        Line.ID.GetComponent<TextMesh>().text = Line.Player_ID.ToString();
        ListPlayerLines.Add(Line);

        // Order: the fields are zeroed, the name text is set, then SetCommand colours the names
        // and picks the avatar for the team; only after that is ManagerCommands told of the new
        // team member.
        SetStatisticZero(Card, Line);
        SetName(Card, Line, tvout_AddPlayer.player_name);
        SetCommand(Card, Line, tvout_AddPlayer.command_type);
        ManagerCommands.AddPlayerInCommand(tvout_AddPlayer.command_type);
    }

    /// <summary>
    /// FindAll returns a new list, so removing from ListPlayerLines or ListPlayerCards inside the
    /// loop does not disturb the enumeration. A duplicated id removes every match; an unknown id
    /// does nothing.
    /// </summary>
    public static void DeletePlayer(TVOutDeletePlayer tvout_DeletePlayer)
    {
        // Taken off the lists first: DeletePlayerFromCommand realigns what is left.
        foreach (var line in ListPlayerLines.FindAll(x => x.Player_ID == tvout_DeletePlayer.player_id))
        {
            ListPlayerLines.Remove(line);
            line.PlayerObject.GetComponent<DeliteCard>().DeliteObg();
        }
        foreach (var card in ListPlayerCards.FindAll(x => x.Player_ID == tvout_DeletePlayer.player_id))
        {
            ListPlayerCards.Remove(card);
            card.PlayerObject.GetComponent<DeliteCard>().DeliteObg();
            // The card's team is read after the removal, so the team it was in loses one member.
            ManagerCommands.DeletePlayerFromCommand(card.CommandType);
        }
    }

    public static void PlayerChangeCommand(TVOutChangePlayerCommand tvout_ChangePlayerCommand)
    {
        foreach (var card in ListPlayerCards.FindAll(x => x.Player_ID == tvout_ChangePlayerCommand.player_id))
        {
            // Read before SetCommand overwrites card.CommandType, since
            // ChangePlayerBetweenCommands needs both the old and the new team.
            TVOutEnumCommandType CommandFrom = card.CommandType;
            // The team is set before the call, so the realign it makes puts the card in its new column.
            SetCommand(card, ListPlayerLines.Find(x => x.Player_ID == card.Player_ID), tvout_ChangePlayerCommand.command_type);
            ManagerCommands.ChangePlayerBetweenCommands(CommandFrom, tvout_ChangePlayerCommand.command_type);
        }
    }

    public static void ChangePlayerState(TVOutChangePlayerState tvout_ChangePlayerState)
    {
        // Any state other than pcDisable restores full opacity; 90 gives an alpha of 90 / 255,
        // about 0.35.
        int Alpha = tvout_ChangePlayerState.player_state == TVOutEnumPlayerState.pcDisable ? 90 : 255;
        foreach (var card in ListPlayerCards.FindAll(x => x.Player_ID == tvout_ChangePlayerState.player_id))
        {
            card.PlayerState = tvout_ChangePlayerState.player_state;
            SetAlpha(card.PlayerObject, Alpha);
        }
        foreach (var line in ListPlayerLines.FindAll(x => x.Player_ID == tvout_ChangePlayerState.player_id))
        {
            line.PlayerState = tvout_ChangePlayerState.player_state;
            SetAlpha(line.PlayerObject, Alpha);
        }
    }

    public static void ChangePlayerName(TVOutChangePlayerName tvout_ChangePlayerName)
    {
        foreach (var card in ListPlayerCards.FindAll(x => x.Player_ID == tvout_ChangePlayerName.player_id))
            SetName(card, ListPlayerLines.Find(x => x.Player_ID == card.Player_ID), tvout_ChangePlayerName.player_name);
    }

    /// <summary>
    /// Applies a partial update: a field still equal to NONE was not set by the server and leaves
    /// the shown value untouched. Example: a message with only score = 12 changes both score texts
    /// and Scores, then re-sorts the columns.
    /// </summary>
    public static void AddPlayerStatistic(TVOutPlayerStatistic tvout_PlayerStatistic)
    {
        // Marker for a field that was not sent; a real statistic equal to this value is skipped as
        // well.
        const int NONE = MainScript.DEFAULT_VALUE_PROTO_PARAM_INT;
        foreach (var card in ListPlayerCards.FindAll(x => x.Player_ID == tvout_PlayerStatistic.player_id))
        {
            if (tvout_PlayerStatistic.score != NONE)
            {
                card.Score.GetComponent<TextMesh>().text = tvout_PlayerStatistic.score.ToString();
                // Scores is the numeric copy the column sort compares; the text alone could not be
                // sorted by value.
                card.Scores = tvout_PlayerStatistic.score;
            }
            if (tvout_PlayerStatistic.life != NONE) card.Lifes.GetComponent<TextMesh>().text = tvout_PlayerStatistic.life.ToString();
            if (tvout_PlayerStatistic.deaths != NONE) card.Deaths.GetComponent<TextMesh>().text = tvout_PlayerStatistic.deaths.ToString();
            if (tvout_PlayerStatistic.fragov != NONE) card.Frags.GetComponent<TextMesh>().text = tvout_PlayerStatistic.fragov.ToString();
        }
        foreach (var line in ListPlayerLines.FindAll(x => x.Player_ID == tvout_PlayerStatistic.player_id))
        {
            if (tvout_PlayerStatistic.score != NONE) line.Score.GetComponent<TextMesh>().text = tvout_PlayerStatistic.score.ToString();
            if (tvout_PlayerStatistic.shots != NONE) line.Shots.GetComponent<TextMesh>().text = tvout_PlayerStatistic.shots.ToString();
            if (tvout_PlayerStatistic.give_damage != NONE) line.Hits.GetComponent<TextMesh>().text = tvout_PlayerStatistic.give_damage.ToString();
            if (tvout_PlayerStatistic.accuracy != NONE) line.Accuracy.GetComponent<TextMesh>().text = tvout_PlayerStatistic.accuracy.ToString();
            if (tvout_PlayerStatistic.captures_cp != NONE)
            {
                line.Captures.GetComponent<TextMesh>().text = tvout_PlayerStatistic.captures_cp.ToString();
                // CapturesCP and Hit_in_Base are kept as numbers; Hit_in_Base has no text on the
                // line.
                line.CapturesCP = tvout_PlayerStatistic.captures_cp;
            }
            if (tvout_PlayerStatistic.receive_damage != NONE) line.Hits_taken.GetComponent<TextMesh>().text = tvout_PlayerStatistic.receive_damage.ToString();
            if (tvout_PlayerStatistic.deaths != NONE) line.Deaths.GetComponent<TextMesh>().text = tvout_PlayerStatistic.deaths.ToString();
            if (tvout_PlayerStatistic.efficiency != NONE) line.Efficiency.GetComponent<TextMesh>().text = tvout_PlayerStatistic.efficiency.ToString();
            if (tvout_PlayerStatistic.fragov != NONE) line.Frags.GetComponent<TextMesh>().text = tvout_PlayerStatistic.fragov.ToString();
            if (tvout_PlayerStatistic.hit_in_base != NONE) line.Hit_in_Base = tvout_PlayerStatistic.hit_in_base;
        }
        // Only a score can change the card order, so other fields skip the realign; lines are not
        // moved here, since their order comes from AddPlayerPlace.
        if (tvout_PlayerStatistic.score != NONE) FullAlignPlayersCard(true);
    }

    public static void AddPlayerPlace(TVOutPlayerPlace tvout_PlayerPlace)
    {
        foreach (var line in ListPlayerLines.FindAll(x => x.Player_ID == tvout_PlayerPlace.player_id))
        {
            line.PlaceInGame = tvout_PlayerPlace.place;
            line.Place.GetComponent<TextMesh>().text = tvout_PlayerPlace.place.ToString();
        }
        // Realigns even when no line matched the id.
        FullAlignPlayerLines(true);
    }

    /// <summary>
    /// Scores all become 0, so the realign leaves the cards ordered by Player_ID alone; PlaceInGame
    /// is not reset, so the table keeps its order and is not realigned.
    /// </summary>
    public static void PlayerStatisticReset()
    {
        foreach (var card in ListPlayerCards)
            SetStatisticZero(card, ListPlayerLines.Find(x => x.Player_ID == card.Player_ID));
        FullAlignPlayersCard(true);
    }

    /// <summary>
    /// Objects are handed to DeliteObg before the lists are cleared, while they are still
    /// reachable.
    /// </summary>
    public static void DeleteAllPlayers()
    {
        foreach (var card in ListPlayerCards) card.PlayerObject.GetComponent<DeliteCard>().DeliteObg();
        foreach (var line in ListPlayerLines) line.PlayerObject.GetComponent<DeliteCard>().DeliteObg();
        ListPlayerCards.Clear();
        ListPlayerLines.Clear();
        // Back to one page, so ChangeLayers shows page 0 and its modulus stays above zero.
        CardPages = 1;
        LinePages = 1;
    }

    // Columns of cards under the team cards, highest score first.
    public static void FullAlignPlayersCard(bool Smooth)
    {
        // An empty list leaves CardPages as it was and avoids reading ListPlayerCards[0] below.
        if (ListPlayerCards.Count == 0) return;
        // Ties on score fall back to Player_ID ascending, so equal scores keep a fixed order
        // between realigns. Example: score 5 (id 3), 7 (id 9), 5 (id 1) gives ids 9, 1, 3.
        ListPlayerCards.Sort((x, y) => x.Scores != y.Scores ? y.Scores.CompareTo(x.Scores) : x.Player_ID.CompareTo(y.Player_ID));
        Rect Bounds = Utils.GetCameraBounds(MainScript.CameraGame);
        // One row height, taken from the first card, is used for every card, as they come from one
        // prefab.
        float Height = Utils.getGameObjectHeight(ListPlayerCards[0].PlayerObject);
        // Recomputed as the largest page count over the teams in game; a team not in game adds
        // nothing, and its cards keep their last place and layer.
        CardPages = 1;
        foreach (var block in ManagerCommands.ListCommandGameBlockCommands)
        {
            if (block.InGame == false) continue;
            float TopY = block.ObgectPrefab.transform.position.y - CARD_SHIFT_Y;
            // Each team has its own page size, since each column starts at its own team card's
            // height.
            int PageSize = GetPageSize(TopY, Height, Bounds.height);
            int i = 0;
            foreach (var card in ListPlayerCards)
            {
                if (card.CommandType != block.CommandType) continue;
                // i counts only this team's cards, so rows and pages restart per column. Example:
                // PageSize 4, fifth card: i = 4, row 0, page 1, layer 22.
                PlaceOnPage(card.PlayerObject, new Vector3(block.BlockPositionX, TopY - (i % PageSize) * Height, 94.4f), i / PageSize, Smooth);
                i++;
            }
            // Ceiling division: 9 cards with PageSize 4 give (9 + 3) / 4 = 3 pages.
            CardPages = Math.Max(CardPages, (i + PageSize - 1) / PageSize);
        }
    }

    // One table on the statistic camera, ordered by place.
    public static void FullAlignPlayerLines(bool Smooth)
    {
        if (ListPlayerLines.Count == 0) return;
        // Lower place first; equal places, as with provisional places before the server sends any,
        // are ordered by Player_ID.
        ListPlayerLines.Sort((x, y) => x.PlaceInGame != y.PlaceInGame ? x.PlaceInGame.CompareTo(y.PlaceInGame) : x.Player_ID.CompareTo(y.Player_ID));
        Rect Bounds = Utils.GetCameraBounds(MainScript.CameraStatistic);
        float Height = Utils.getGameObjectHeight(ListPlayerLines[0].PlayerObject);
        // Bounds.y is the camera's top edge as GetCameraBounds builds it. Example: top 5, row
        // height 0.6: TopY = 5 + 0.3 - 3.3 = 2.0.
        float TopY = Bounds.y + Height / 2 - LINE_SHIFT_Y;
        // Continuing the example with the bottom edge at -5: (2.0 + 0.3 + 5) / 0.6 = 12.17, so 12
        // rows per page.
        int PageSize = GetPageSize(TopY, Height, Bounds.height);
        // x is the camera's horizontal centre, (left + right) / 2; rows wrap back to the top on a
        // new page every PageSize lines.
        for (int i = 0; i < ListPlayerLines.Count; i++)
            PlaceOnPage(ListPlayerLines[i].PlayerObject, new Vector3((Bounds.x + Bounds.width) / 2, TopY - (i % PageSize) * Height, 94.4f), i / PageSize, Smooth);
        // Ceiling division: 13 lines at 12 per page give 2 pages.
        LinePages = (ListPlayerLines.Count + PageSize - 1) / PageSize;
    }

    /// <summary>
    /// How many rows of the given height fit from the first row's centre TopY down to the camera's
    /// bottom edge; at least one.
    /// </summary>
    static int GetPageSize(float TopY, float Height, float Bottom)
    {
        // Adding Height / 2 measures from the first row's top edge; the int cast drops a partly
        // visible last row, and Max keeps the size at least 1 so callers' i / PageSize and i %
        // PageSize never divide by zero when the camera is too short for one row.
        return Math.Max(1, (int)((TopY + Height / 2 - Bottom) / Height));
    }

    public static void RestartCoroutineChangeLayersForPlayers()
    {
        // Stopping the old cycle keeps two coroutines from fighting over the culling masks; the
        // new one starts again at page 0.
        if (ChangeLayersCorutine != null)
            instance.StopCoroutine(ChangeLayersCorutine);
        ChangeLayersCorutine = instance.StartCoroutine(ChangeLayers());
    }

    // Paging: only the current page's layer stays in the camera's mask.
    static IEnumerator ChangeLayers()
    {
        int CardPage = 0;
        int LinePage = 0;
        while (true)
        {
            ShowPage(MainScript.CameraGame, CardPage);
            ShowPage(MainScript.CameraStatistic, LinePage);
            yield return new WaitForSeconds(MainScript.TimeChangeLayers);
            // The page count is read again each step, so a realign that changes it takes effect on
            // the next step.
            CardPage = (CardPage + 1) % CardPages;
            // With OnChangeLayersTable off, the table stays on its first page.
            LinePage = MainScript.OnChangeLayersTable ? (LinePage + 1) % LinePages : 0;
        }
    }

    static void ShowPage(Camera camera, int Page)
    {
        // Clears every page layer from 21 to 31; bits below 21 are left as they were, so other
        // layers stay visible.
        for (int layer = FIRST_PAGE_LAYER; layer < 32; layer++)
            camera.cullingMask &= ~(1 << layer);
        // Example: Page 2 turns on layer 23.
        camera.cullingMask |= 1 << (FIRST_PAGE_LAYER + Page);
    }

    // Each object has its own layer, so the children are moved to the page too.
    static void PlaceOnPage(GameObject obj, Vector3 Position, int Page, bool Smooth)
    {
        obj.layer = FIRST_PAGE_LAYER + Page;
        // Iterating a Transform gives its direct children only; deeper descendants keep their
        // layer.
        foreach (Transform child in obj.transform)
            child.gameObject.layer = FIRST_PAGE_LAYER + Page;
        // ObjectMoveTo also stops a move still running, so an instant placement is not undone.
        if (Smooth == false) obj.transform.position = Position;
        ManagerCommands.ObjectMoveTo(obj, Position, 5f);
    }

    /// <summary>
    /// The card and the line use different widths, 1.2 and 1.4, so the same name may be shown
    /// differently on each.
    /// </summary>
    static void SetName(PlayerCard Card, PlayerLine Line, string PlayerName)
    {
        TextMesh text = Card.Name.GetComponent<TextMesh>();
        text.text = MeshWidch.getName(PlayerName, CARD_NAME_WIDTH, text, MainScript.TestForPlayerName);
        text = Line.Name.GetComponent<TextMesh>();
        text.text = MeshWidch.getName(PlayerName, LINE_NAME_WIDTH, text, MainScript.TestForPlayerName);
    }

    static void SetCommand(PlayerCard Card, PlayerLine Line, TVOutEnumCommandType CommandType)
    {
        // White stays for any team type other than the four named.
        Color32 color = new Color32(255, 255, 255, 255);
        if (CommandType == TVOutEnumCommandType.ctRed) color = ManagerCommands.RedColor;
        else if (CommandType == TVOutEnumCommandType.ctBlue) color = ManagerCommands.BlueColor;
        else if (CommandType == TVOutEnumCommandType.ctYellow) color = ManagerCommands.YellowColor;
        else if (CommandType == TVOutEnumCommandType.ctGreen) color = ManagerCommands.GreenColor;
        // Stored on both objects; FullAlignPlayersCard and DeletePlayer read the card's value.
        Card.CommandType = CommandType;
        Line.CommandType = CommandType;
        // The avatar depends on both id and team, so it is picked again on every team change.
        Card.Avatar.GetComponent<SpriteRenderer>().sprite = AddAvatar.AddAvatarOnPlayerCard(Card.Player_ID, CommandType);
        Card.Name.GetComponent<TextMesh>().color = color;
        Line.Name.GetComponent<TextMesh>().color = color;
    }

    /// <summary>
    /// Clears the stored numbers as well as the texts, so the next column sort treats the player as
    /// scoring 0; Line is dereferenced, so the player must have a line.
    /// </summary>
    static void SetStatisticZero(PlayerCard Card, PlayerLine Line)
    {
        Card.Scores = 0;
        Line.Hit_in_Base = 0;
        Line.CapturesCP = 0;
        foreach (GameObject obj in new[] { Card.Score, Card.Lifes, Card.Deaths, Card.Frags, Line.Score, Line.Shots, Line.Hits, Line.Frags, Line.Accuracy, Line.Captures, Line.Hits_taken, Line.Deaths, Line.Efficiency })
            obj.GetComponent<TextMesh>().text = "0";
    }

    // A disabled player is dimmed through the alpha of every text on the card and the line.
    static void SetAlpha(GameObject obj, int Alpha)
    {
        // Only direct children with a TextMesh change; the avatar is a SpriteRenderer and keeps
        // its opacity.
        foreach (Transform child in obj.transform)
        {
            TextMesh text = child.GetComponent<TextMesh>();
            if (text == null) continue;
            Color color = text.color;
            // Only alpha changes, so the team colour set by SetCommand is kept.
            color.a = Alpha / 255f;
            text.color = color;
        }
    }
}
