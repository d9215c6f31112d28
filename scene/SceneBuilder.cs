/*
 * Builds the scene's objects in code. Each script component's fields are filled with the objects,
 * prefabs and placeholder sprites built here: public fields directly, private ones through
 * reflection in Set. Build creates the two cameras first, then the view objects, then each manager
 * with its prefabs, then calls the player and device builders. Last, it switches the scripted
 * roots on. The small helpers give every object a name, an optional parent, a local position with
 * z 0 and an optional TextMesh or SpriteRenderer, and they name children so scripts can find them
 * later by transform name.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds in code what the Unity scene held: the objects the scripts reference, with blank
/// placeholder sprites named after their field. Scripted objects are built inactive and switched
/// on at the end, so every Awake finds its inspector fields filled.
/// Game camera: centre (0, 1), height 9, width 16. Statistic camera: centre (-22, 0), height 10.8.
/// </summary>
public static partial class SceneBuilder
{
    /// <summary>
    /// Both are orthographic and set up by NewCamera. StatisticCamera's size also sets the width of
    /// the player line prefab.
    /// </summary>
    public static Camera GameCamera, StatisticCamera;
    // Reached by nothing static in src, so tests get them here.
    public static Button SettingsButton;
    public static GameObject HeaderLine, StreamWindow;

    /// <summary>
    /// Declared without a body here and implemented in the class's other partial declarations. A
    /// partial method left without a body would compile to nothing, and its calls in Build would
    /// vanish silently.
    /// </summary>
    static partial void BuildPlayers();
    static partial void BuildDop();

    public static void Build()
    {
        // orthographicSize is half the view height, so 4.5 gives a view 9 high, and the 16:9
        // aspect makes it 16 wide.
        GameCamera = NewCamera("CameraGame", 0f, 1f, 4.5f);
        // Size 5.4 gives a view 10.8 high and, at 16:9, 19.2 wide. That width becomes the player
        // line prefab's width.
        StatisticCamera = NewCamera("CameraStatistic", -22f, 0f, 5.4f);
        StatisticCamera.enabled = false;   // the tile view is the start view

        // Info block: parked below the game camera's view until the link comes up.
        GameObject serverTimer = Obj("ServerTimer", null, 0f, -3.77f, false);
        // MainScript gets the GameObject, not the TextMesh.
        GameObject timeGame = Text("TimeGame", serverTimer, 0f, 0f).gameObject;
        TextMesh typeGame = Text("TypeGame", serverTimer, 0f, -0.45f);
        typeGame.gameObject.AddComponent<AddLayer>();

        // Built active with its sprite, then hidden, so it starts off until something shows it.
        GameObject pause = SpriteObj("Pause", null, 0f, 1f, "OrigPause");
        pause.SetActive(false);
        // Its renderer's sprite is the same Sprite instance handed to MainScript as
        // OrigChatNoDopSprite further down.
        GameObject chatWindow = SpriteObj("ChatWindow", null, 5.5f, 1f, "OrigChatNoDopSprite");
        // Chat lines stack down from local y -1.45 in steps of 0.38: 19 lines reach y -3.09.
        GameObject placeChat = Obj("PlaceChat", null, 4f, 5.2f, true);
        GameObject debugText = Obj("DebugText", null, 0f, 0f, true);

        // Used only to measure names, so kept out of every view.
        TextMesh testForCommandName = Text("TestForCommandName", null, 0f, 50f);
        TextMesh testForPlayerName = Text("TestTextMeshForPlayerName", null, 0f, 50f);

        // Last-game frame: hidden at z -4, shown at -2.6 (behind or in front of the camera at z -3).
        GameObject frameLast = Obj("FrameLastGameStat", null, 0f, 1f, true);
        // Obj always sets a local z of 0, so depth is set afterwards through the world position.
        frameLast.transform.position = new Vector3(0f, 1f, -4f);
        Text("LastScenariyName", frameLast, 0f, 2.2f);
        // Frame order is Red, Blue, Green, Yellow. MainScript's fields below are filled by these
        // indexes, so Green is index 2 and Yellow is 3.
        GameObject[] frames = new GameObject[4];
        string[] colours = { "Red", "Blue", "Green", "Yellow" };
        for (int i = 0; i < 4; i++)
        {
            frames[i] = Obj("CommandFrameLastGameStat" + colours[i], frameLast, 0f, 0f, true);
            // Every frame starts at world (0, -12, -4), below the game view and at the hidden
            // depth.
            frames[i].transform.position = new Vector3(0f, -12f, -4f);
            Text("Command" + colours[i] + "Name", frames[i], 0f, 0.3f);
            Text("Command" + colours[i] + "Score", frames[i], 0f, -0.3f);
            SpriteObj("PositionCommand", frames[i], 0f, 0.9f, null);
        }

        // Results-table header on the statistic camera; HeaderPosition places it in Start.
        HeaderLine = Obj("HeaderLine", null, -22f, 2.8f, false);
        // Its text height (0.5) sets the header between the team blocks and the player lines.
        HeaderLine.AddComponent<TextMesh>().characterSize = 0.5f;
        HeaderLine.AddComponent<HeaderPosition>();
        // These names become the child names HeaderLinePlayer + name and feed MainScript's header
        // fields by index, from 0 Name to 9 Efficiency.
        string[] headers = { "Name", "Score", "Frags", "Shots", "Hits", "Accuracy", "Captures", "HitsTaken", "Deaths", "Efficiency" };
        GameObject[] header = new GameObject[headers.Length];
        // Column x is -7.5 + 1.5 i, the same formula the player line uses from Name on. Name sits
        // at -7.5 and Efficiency (i = 9) at 6.
        for (int i = 0; i < headers.Length; i++)
            header[i] = Text("HeaderLinePlayer" + headers[i], HeaderLine, -7.5f + 1.5f * i, 0f).gameObject;

        StreamWindow = Obj("StreamWindow", null, -4f, -2.5f, false);
        // The stream quad is stretched to 3 by 1.7 units.
        StreamWindow.transform.localScale = new Vector3(3f, 1.7f, 1f);
        StreamWindow.AddComponent<MeshRenderer>();
        WebStream webStream = StreamWindow.AddComponent<WebStream>();
        // WebStream is given its own object back, plus a 2 x 2 texture named NoVideo as the
        // picture for when there is no video.
        webStream.OrigStreamWindow = StreamWindow;
        webStream.OrigNoVideo = new Texture2D(2, 2) { name = "NoVideo" };

        GameObject panel = Obj("SettingsPanel", null, 0f, 0f, false);
        // The panel's Animator carries one MoveUp behaviour. MovePanelSetting gets the button
        // built just below.
        panel.AddComponent<Animator>().Behaviours.Add(new MoveUp());
        SettingsButton = Obj("UpDownPanelSettings", panel, 0f, 0f, true).AddComponent<Button>();
        panel.AddComponent<MovePanelSetting>().UpDownPanelSettings = SettingsButton;

        GameObject mainGo = Obj("MainScript", null, 0f, 0f, false);
        MainScript main = mainGo.AddComponent<MainScript>();
        // These version texts are root objects with no parent, and they are active from creation.
        // The first four go in as GameObjects, the last two as Text components.
        Set(main, "OrigVersionTvOutWordGame", UiText("VersionTvOutWordGame").gameObject);
        Set(main, "OrigVersionArenaWordGame", UiText("VersionArenaWordGame").gameObject);
        Set(main, "OrigVersionTvOutWordTabl", UiText("VersionTvOutWordTabl").gameObject);
        Set(main, "OrigVersionArenaWordTabl", UiText("VersionArenaWordTabl").gameObject);
        // MainScript's private serialized fields can only be reached through Set's reflection.
        Set(main, "OrigNumberVerArenaWordGame", UiText("NumberVerArenaWordGame"));
        Set(main, "OrigNumberVerArenaWordTabl", UiText("NumberVerArenaWordTabl"));
        // This reuses the chat window's own sprite, so both references point to one Sprite.
        main.OrigChatNoDopSprite = chatWindow.GetComponent<SpriteRenderer>().sprite;
        main.OrigChat_1_LineDopSprite = new Sprite("OrigChat_1_LineDopSprite");
        main.OrigChat_2_LineDopSprite = new Sprite("OrigChat_2_LineDopSprite");
        main.OrigChat_3_LineDopSprite = new Sprite("OrigChat_3_LineDopSprite");
        main.OrigChat_4_LineDopSprite = new Sprite("OrigChat_4_LineDopSprite");
        main.OrigChatWindow = chatWindow;
        main.OrigServerTimer = serverTimer;
        main.OrigTimeGame = timeGame;
        main.OrigFrameLastGameStat = frameLast;
        main.OrigCommandFrameLastGameStatRed = frames[0];
        main.OrigCommandFrameLastGameStatBlue = frames[1];
        main.OrigCommandFrameLastGameStatGreen = frames[2];
        main.OrigCommandFrameLastGameStatYellow = frames[3];
        main.OrigHeaderLinePlayerName = header[0];
        main.OrigHeaderLinePlayerScore = header[1];
        main.OrigHeaderLinePlayerFrags = header[2];
        main.OrigHeaderLinePlayerShots = header[3];
        main.OrigHeaderLinePlayerHits = header[4];
        main.OrigHeaderLinePlayerAccuracy = header[5];
        main.OrigHeaderLinePlayerCaptures = header[6];
        main.OrigHeaderLinePlayerHitsTaken = header[7];
        main.OrigHeaderLinePlayerDeaths = header[8];
        main.OrigHeaderLinePlayerEfficiency = header[9];
        main.OrigStreamWindow = StreamWindow;
        main.OrigPause = pause;
        main.TestTextMeshForPlayerName = testForPlayerName;
        main.OrigTestForCommandName = testForCommandName;
        main.OrigTypeGame = typeGame;
        main.OrigDebugText = debugText;
        main.OrigCameraGame = GameCamera;
        main.OrigCameraStatistic = StatisticCamera;

        GameObject commandsGo = Obj("ManagerCommands", null, 0f, 0f, false);
        ManagerCommands commands = commandsGo.AddComponent<ManagerCommands>();
        // The game card prefab has a movement script, a fixed-size name text and a score text 0.35
        // below it.
        commands.PrefabCommandGameCard = EngineHost.NewPrefab("PrefabCommandGameCard");
        commands.PrefabCommandGameCard.AddComponent<MuvingCommandCard>();
        NameText("CommandName", commands.PrefabCommandGameCard, 0f, 0f);
        Text("CommandScores", commands.PrefabCommandGameCard, 0f, -0.35f);
        // The statistic block prefab has a frame, a name, a place sign above, a score below, a
        // vertical line at the right, and cup and destroyed-base counters at the bottom.
        GameObject block = commands.PrefabCommandStatisticBlock = EngineHost.NewPrefab("PrefabCommandStatisticBlock");
        block.AddComponent<MuvingCommandCard>();
        SpriteObj("BlockCommandFrame", block, 0f, 0f, null);
        NameText("BlockCommandName", block, 0f, 0.3f);
        SpriteObj("BlockCommandPlace", block, 0f, 0.6f, null);
        Text("BlockCommandScore", block, 0f, -0.3f);
        SpriteObj("BlockLineVertical", block, 2.1f, 0f, null);
        // Each counter's text is a child of its own holder object, so the holder can be shown or
        // hidden as a whole.
        Text("CountWinCup", Obj("BlockCommandCupObject", block, -1f, -0.6f, true), 0f, 0f);
        Text("CountDestroyBase", Obj("BlockCommandDestroyBaseObject", block, 1f, -0.6f, true), 0f, 0f);
        commands.BlockCommandStatisticFrameRed = new Sprite("BlockCommandStatisticFrameRed");
        commands.BlockCommandStatisticFrameBlue = new Sprite("BlockCommandStatisticFrameBlue");
        commands.BlockCommandStatisticFrameYellow = new Sprite("BlockCommandStatisticFrameYellow");
        commands.BlockCommandStatisticFrameGreen = new Sprite("BlockCommandStatisticFrameGreen");
        // The field names spell "Place" with a Cyrillic "с"; the sprite names use the Latin letter.
        commands.OrigBlockCommandStatisticPlaсe1 = new Sprite("OrigBlockCommandStatisticPlace1");
        commands.OrigBlockCommandStatisticPlaсe2 = new Sprite("OrigBlockCommandStatisticPlace2");
        commands.OrigBlockCommandStatisticPlaсe3 = new Sprite("OrigBlockCommandStatisticPlace3");
        commands.OrigBlockCommandStatisticPlaсe4 = new Sprite("OrigBlockCommandStatisticPlace4");
        commands.OrigBlockCommandStatisticNotPlace = new Sprite("OrigBlockCommandStatisticNotPlace");
        commands.BlockCommandStatisticLineRedVer = new Sprite("BlockCommandStatisticLineRedVer");
        commands.BlockCommandStatisticLineBlueVer = new Sprite("BlockCommandStatisticLineBlueVer");
        commands.BlockCommandStatisticLineYellowVer = new Sprite("BlockCommandStatisticLineYellowVer");
        commands.BlockCommandStatisticLineGreenVer = new Sprite("BlockCommandStatisticLineGreenVer");

        GameObject avatarGo = Obj("AddAvatar", null, 0f, 0f, false);
        AddAvatar avatar = avatarGo.AddComponent<AddAvatar>();
        // Each team gets 23 avatar sprites.
        avatar.RedAvatar = Avatars("RedAvatar");
        avatar.BlueAvatar = Avatars("BlueAvatar");
        avatar.YellowAvatar = Avatars("YellowAvatar");
        avatar.GreenAvatar = Avatars("GreenAvatar");
        avatar.DefoultSprite = new Sprite("DefoultSprite");

        GameObject chatGo = Obj("ChatManager", null, 0f, 0f, false);
        ChatManager chat = chatGo.AddComponent<ChatManager>();
        chat.ChatLinePrefab = EngineHost.NewPrefab("ChatLinePrefab");
        // The chat line prefab's text is on a child named ChatLine, not on the prefab root.
        Obj("ChatLine", chat.ChatLinePrefab, 0f, 0f, true).AddComponent<TextMeshPro>();
        chat.PlaceChat = placeChat;

        GameObject frameGo = Obj("ManagerFrameLastGameStat", null, 0f, 0f, false);
        ManagerFrameLastGameStat frameStat = frameGo.AddComponent<ManagerFrameLastGameStat>();
        frameStat.Position1 = new Sprite("Position1");
        frameStat.Position2 = new Sprite("Position2");
        frameStat.Position3 = new Sprite("Position3");
        frameStat.Position4 = new Sprite("Position4");

        // These two get no fields here, so their scripts start from defaults.
        GameObject socketGo = Obj("SocketUnit", null, 0f, 0f, false);
        socketGo.AddComponent<SocketUnit>();
        GameObject pullGo = Obj("PullListManager", null, 0f, 0f, false);
        pullGo.AddComponent<PullListManager>();

        // BuildPlayers reads StatisticCamera to size the player line, so it has to follow the
        // camera setup above. Both builders switch on their own manager, which is why those
        // managers are missing from the list below.
        BuildPlayers();
        BuildDop();

        // Roots are switched on only after every field above is filled, and in this array's order.
        foreach (GameObject root in new[] { mainGo, commandsGo, avatarGo, chatGo, frameGo, StreamWindow, socketGo, pullGo, serverTimer, HeaderLine, panel })
            root.SetActive(true);
    }

    /// <summary>
    /// Every camera is placed at z -3 with a 16:9 aspect. BuildDop then changes its own camera's
    /// aspect to 1.5.
    /// </summary>
    static Camera NewCamera(string name, float x, float y, float size)
    {
        Camera camera = new GameObject(name).AddComponent<Camera>();
        // z -3 sits between the last-game frame's hidden (-4) and shown (-2.6) depth.
        camera.transform.position = new Vector3(x, y, -3f);
        camera.orthographicSize = size;
        camera.aspect = 16f / 9f;
        return camera;
    }

    /// <summary>
    /// The object is activated or deactivated before it is parented. Children built with active
    /// true stay hidden while their root is inactive.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        // The local z is always 0. Callers that need depth set transform.position afterwards.
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// The returned TextMesh sits on a new active child.
    /// </summary>
    static TextMesh Text(string name, GameObject parent, float x, float y)
    {
        return Obj(name, parent, x, y, true).AddComponent<TextMesh>();
    }

    // Team names are fitted to a width by MeshWidch, so their glyph size is fixed: 0.25 a character.
    static void NameText(string name, GameObject parent, float x, float y)
    {
        TextMesh text = Text(name, parent, x, y);
        text.characterSize = 0.1f;
        text.fontSize = 50;
    }

    /// <summary>
    /// A null sprite name leaves the SpriteRenderer empty. Otherwise the renderer gets a new blank
    /// sprite with that name.
    /// </summary>
    static GameObject SpriteObj(string name, GameObject parent, float x, float y, string sprite)
    {
        GameObject go = Obj(name, parent, x, y, true);
        go.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : new Sprite(sprite);
        return go;
    }

    /// <summary>
    /// This is a bare root object with no parent or position set.
    /// </summary>
    static Text UiText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    /// <summary>
    /// The sprites are named field_1 to field_23, for example RedAvatar_1 up to RedAvatar_23.
    /// </summary>
    static Sprite[] Avatars(string field)
    {
        Sprite[] sprites = new Sprite[23];
        for (int i = 0; i < sprites.Length; i++)
            sprites[i] = new Sprite(field + "_" + (i + 1));
        return sprites;
    }

    // Private [SerializeField] fields, filled as Unity's serializer would.
    static void Set(object target, string field, object value)
    {
        // A misspelt or public field name makes GetField return null, so SetValue then throws
        // NullReferenceException during Build.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
