using UnityEngine;

/// <summary>
/// PlayersManager and its two prefabs: a player card for the game camera and a results-table line
/// for the statistic camera. Each prefab's root sprite gives the row height the layout pages by.
/// </summary>
public static partial class SceneBuilder
{
    static partial void BuildPlayers()
    {
        GameObject playersGo = Obj("PlayersManager", null, 0f, 0f, false);
        PlayersManager players = playersGo.AddComponent<PlayersManager>();

        // Card: 2.4 x 0.6, avatar at the left, name above the four numbers.
        GameObject card = PlayerPrefab("PlayerCard", 2.4f);
        Obj("Avatar", card, -0.45f, 0f, true).AddComponent<SpriteRenderer>();
        PlayerText("Name", card, 0.2f, 0.13f);
        string[] cardTexts = { "Score", "Lifes", "Deaths", "Frags" };
        for (int i = 0; i < cardTexts.Length; i++)
            PlayerText(cardTexts[i], card, 0.25f * i, -0.13f);
        players.OrigPlayerCardPrefab = card;

        // Line: as wide as the statistic camera; from Name on, the columns sit under the header's.
        GameObject line = PlayerPrefab("PlayerLine", 2f * StatisticCamera.orthographicSize * StatisticCamera.aspect);
        PlayerText("Place", line, -9.3f, 0f);
        PlayerText("ID", line, -8.6f, 0f);
        string[] lineTexts = { "Name", "Score", "Frags", "Shots", "Hits", "Accuracy", "Captures", "Hits_taken", "Deaths", "Efficiency" };
        for (int i = 0; i < lineTexts.Length; i++)
            PlayerText(lineTexts[i], line, -7.5f + 1.5f * i, 0f);
        players.OrigPlayerLinePrefab = line;

        // Its Awake only copies its own fields, so it may wake before the scripts Build activates.
        playersGo.SetActive(true);
    }

    static GameObject PlayerPrefab(string name, float width)
    {
        GameObject prefab = EngineHost.NewPrefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, 0.6f);
        prefab.AddComponent<MuvingCommandCard>();
        prefab.AddComponent<DeliteCard>();
        return prefab;
    }

    // Names are fitted by MeshWidch, so the glyph size is fixed: 0.075 a character.
    static void PlayerText(string name, GameObject parent, float x, float y)
    {
        TextMesh text = Text(name, parent, x, y);
        text.characterSize = 0.1f;
        text.fontSize = 15;
    }
}
