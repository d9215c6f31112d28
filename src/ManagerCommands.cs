/*
 * Builds and lays out the on-screen team cards and team statistic blocks for the red, blue, yellow
 * and green teams, and holds plain data classes for map objects and their per-team sliders. Start
 * creates one game card and one statistic block per colour and adds them to two static lists. The
 * static methods keep both lists in step as players join, leave or switch teams, and as places,
 * scores and names arrive from the game messages. Layout sorts the statistic blocks by Place and
 * lines up the in-game blocks left to right, either at once or through a move coroutine run on the
 * single stored instance. Awake must run before any static call, because it sets that instance and
 * copies the place banners into static fields.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

using ProtoBuf;

using tvout;

/// <summary>
/// Plain data for one map object: its scene objects (skin, name label, range circle, settings
/// label), its numeric id and its kind.
/// </summary>
public class DOP
{
    public GameObject DopObject;                        //Объект ДОП
    public GameObject DopSkin;                          //Объект скина/Картинки уровня/капсулы/
    public GameObject DopName;                          //Объект имя ДОП-а
    public GameObject DopCircle;                        //Окружность дальности для Капсулы/Форпоста/Башни
    public GameObject DopRegimName;                     //Объект отображения типа настройки
    public int DopId;                                   //ID ДОПа
    public TVOutEnumDopType DopKind;                    //Тип ДОПа - ДОП / Капсула / Точка / Уровень / КТС / Клад
}
public class KTSmart : DOP
{
    /// <summary>
    /// The KTS kind is kept next to the base DopKind, so one object carries both its general and
    /// its specific type.
    /// </summary>
    public TVOutEnumKTSmartType Regim_KTS;                //Вид КТС

    public GameObject Winner;
}

//Прототип КТС Захват количества времени владения в матче
public class KTSmart_CaptureTime : KTSmart
{
    public GameObject FirstCommandTime;
    public GameObject SecondCommandTime;
    public GameObject ThirdCommandTime;
    public GameObject FourthCommandTime;

    /// <summary>
    /// Built by FillListSliders; each entry ties one slider object to the team it shows.
    /// </summary>
    public List<SliderAndType> ListSliders;

    /// <summary>
    /// Pairs sliders with team types by index. FirstSlider goes with CommandType[0], SecondSlider
    /// with [1], and so on. For example, [ctBlue, ctGreen] gives two entries: FirstSlider with
    /// ctBlue and SecondSlider with ctGreen. Entries past index 3 are skipped, an empty list gives
    /// an empty result, and a null list throws on Count. Each call replaces the list instead of
    /// adding to it.
    /// </summary>
    public void FillListSliders(GameObject FirstSlider, GameObject SecondSlider, GameObject ThirdSlider, GameObject FourthSlider, List<TVOutEnumCommandType> CommandType)
    {
        ListSliders = new List<SliderAndType>();
        for (int i = 0; i < CommandType.Count; i++)
        {
            if (i == 0) ListSliders.Add(new SliderAndType { Slider = FirstSlider, CommandType = CommandType[0] });
            if (i == 1) ListSliders.Add(new SliderAndType { Slider = SecondSlider, CommandType = CommandType[1] });
            if (i == 2) ListSliders.Add(new SliderAndType { Slider = ThirdSlider, CommandType = CommandType[2] });
            if (i == 3) ListSliders.Add(new SliderAndType { Slider = FourthSlider, CommandType = CommandType[3] });
        }
    }
}
//Класс-связка Слайдера с командой
public class SliderAndType
{
    /// <summary>
    /// One slider and the team it stands for, so the slider can be found by team type.
    /// </summary>
    public GameObject Slider;
    public TVOutEnumCommandType CommandType;
}
//Прототип КТС Захват количества попаданий в Цель
public class KTSmart_CaptureShots : KTSmart
{
    public GameObject FirstCommandShots;
    public GameObject SecondCommandShots;
    public GameObject ThirdCommandShots;
    public GameObject FourthCommandShots;

    public List<SliderAndType> ListSliders;

    /// <summary>
    /// Same pairing as in KTSmart_CaptureTime: by index, at most four entries, and the list is
    /// rebuilt on each call.
    /// </summary>
    public void FillListSliders(GameObject FirstSlider, GameObject SecondSlider, GameObject ThirdSlider, GameObject FourthSlider, List<TVOutEnumCommandType> CommandType)
    {
        ListSliders = new List<SliderAndType>();
        for (int i = 0; i < CommandType.Count; i++)
        {
            if (i == 0) ListSliders.Add(new SliderAndType { Slider = FirstSlider, CommandType = CommandType[0] });
            if (i == 1) ListSliders.Add(new SliderAndType { Slider = SecondSlider, CommandType = CommandType[1] });
            if (i == 2) ListSliders.Add(new SliderAndType { Slider = ThirdSlider, CommandType = CommandType[2] });
            if (i == 3) ListSliders.Add(new SliderAndType { Slider = FourthSlider, CommandType = CommandType[3] });
        }
    }
}



public class ManagerCommands : MonoBehaviour
{
    /// <summary>
    /// The single scene instance, set in Awake. The static methods use it to start and stop
    /// coroutines. If a second instance woke up, it would replace the first.
    /// </summary>
    static MonoBehaviour instance;

    /// <summary>
    /// PrefabName and obg are scratch fields for CreateCommandPrefab; they hold only the object
    /// being built at the moment.
    /// </summary>
    string PrefabName;

    GameObject obg;
    /// <summary>
    /// Holds the last name produced in CommandInScenary; it is shared by all four colour branches.
    /// </summary>
    static string CommandName;

    public GameObject PrefabCommandGameCard;                //Префаб карты Команды
    public GameObject PrefabCommandStatisticBlock;          //Префаб блока статистики Команды

    public Sprite BlockCommandStatisticFrameRed;            //Красный скин фона блока статистики
    public Sprite BlockCommandStatisticFrameBlue;           //Голубой скин фона блока статистики
    public Sprite BlockCommandStatisticFrameYellow;         //Желтый скин фона блока статистики
    public Sprite BlockCommandStatisticFrameGreen;          //Зеленый скин фона блока статистики

    // The inspector names keep their Cyrillic с in Plaсe: the scene's saved fields are named so.
    public Sprite OrigBlockCommandStatisticPlaсe1;     //Баннер места
    public Sprite OrigBlockCommandStatisticPlaсe2;     //Баннер места
    public Sprite OrigBlockCommandStatisticPlaсe3;     //Баннер места
    public Sprite OrigBlockCommandStatisticPlaсe4;     //Баннер места
    public Sprite OrigBlockCommandStatisticNotPlace;   //Баннер места

    /// <summary>
    /// These static copies are null until Awake fills them. GetCommandPlaceSprite reads only these,
    /// so static calls made before Awake get null sprites.
    /// </summary>
    public static Sprite BlockCommandStatisticPlace1;     //Баннер места
    public static Sprite BlockCommandStatisticPlace2;     //Баннер места
    public static Sprite BlockCommandStatisticPlace3;     //Баннер места
    public static Sprite BlockCommandStatisticPlace4;     //Баннер места
    public static Sprite BlockCommandStatisticNotPlace;   //Баннер места

    public Sprite BlockCommandStatisticLineRedVer;          //Сасиска между блоками 
    public Sprite BlockCommandStatisticLineBlueVer;         //Сасиска между блоками 
    public Sprite BlockCommandStatisticLineYellowVer;       //Сасиска между блоками 
    public Sprite BlockCommandStatisticLineGreenVer;        //Сасиска между блоками 


    /// <summary>
    /// RGBA components on a 0–255 scale. They tint the name and score text of each colour's game
    /// card.
    /// </summary>
    public static Color32 RedColor = new Color32(242, 86, 75, 255);
    public static Color32 BlueColor = new Color32(110, 217, 223, 255);
    public static Color32 YellowColor = new Color32(251, 192, 37, 255);
    public static Color32 GreenColor = new Color32(182, 232, 90, 255);
    //Список Команд
    public static List<CommandBlockGame> ListCommandGameBlockCommands = new List<CommandBlockGame>();
    //Список статистик команд
    public static List<CommandBlockStatistic> ListCommandBlockStatistics = new List<CommandBlockStatistic>();

    /// <summary>
    /// Sets the instance and copies the inspector sprites before any Start runs, so the static
    /// helpers have what they need once cards exist.
    /// </summary>
    private void Awake()
    {
        instance = this;

        BlockCommandStatisticPlace1 = OrigBlockCommandStatisticPlaсe1;
        BlockCommandStatisticPlace2 = OrigBlockCommandStatisticPlaсe2;
        BlockCommandStatisticPlace3 = OrigBlockCommandStatisticPlaсe3;
        BlockCommandStatisticPlace4 = OrigBlockCommandStatisticPlaсe4;
        BlockCommandStatisticNotPlace = OrigBlockCommandStatisticNotPlace;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The order here fixes the order of both lists: red, blue, yellow, green. The game cards
        // are never sorted, so they are always laid out in this order.
        CreateCommandPrefab(TVOutEnumCommandType.ctRed);
        CreateCommandPrefab(TVOutEnumCommandType.ctBlue);
        CreateCommandPrefab(TVOutEnumCommandType.ctYellow);
        CreateCommandPrefab(TVOutEnumCommandType.ctGreen);
    }

    /// <summary>
    /// Moves obj toward the target a share of the remaining distance each frame; the share is
    /// Aspeed * Time.deltaTime. At speed 4 and 60 frames per second that is about 0.067, so each
    /// frame covers about 6.7% of what remains and the motion slows as it nears the target.
    /// </summary>
    private static IEnumerator Moving(GameObject obj, Vector3 ADestinationPosition, float Aspeed)
    {
        while (true)
        {
            if (obj != null)
                obj.transform.position = Vector3.Lerp(obj.transform.position, ADestinationPosition, Aspeed * Time.deltaTime);
            yield return null;
            // The object may be destroyed while the coroutine waits a frame. This check ends the
            // loop instead of touching a destroyed transform.
            if (obj == null) yield break;
            // It snaps to the target once both x and y are within 0.1. z is not checked, because
            // every target here shares the same depth.
            if (Mathf.Abs(obj.transform.position.x - ADestinationPosition.x) < 0.1f)
            {
                if (Mathf.Abs(obj.transform.position.y - ADestinationPosition.y) < 0.1f)
                {
                    obj.transform.position = ADestinationPosition;
                    yield break;
                }
            }
        }
    }
    /// <summary>
    /// Stops every coroutine on the instance, which ends every card's move at once. Cards stay
    /// wherever they were on that frame.
    /// </summary>
    public static void AllMovingCancel()
    {
        instance.StopAllCoroutines();
    }

    //Команда на плавное перемещение объекта
    public static void ObjectMoveTo(GameObject obj, Vector3 ADestinationPosition, float Aspeed)
    {
        // obj must carry a MuvingCommandCard component, which stores the running move. The old
        // move is stopped first, so two coroutines never pull the same card toward different
        // targets.
        if (obj.GetComponent<MuvingCommandCard>().GetCorutineEnumerator() != null)
            instance.StopCoroutine(obj.GetComponent<MuvingCommandCard>().GetCorutineEnumerator());
        // The new enumerator is stored before it starts, so the next call can find and stop it.
        obj.GetComponent<MuvingCommandCard>().SetCorutineEnumerator(Moving(obj, ADestinationPosition, Aspeed));
        instance.StartCoroutine(obj.GetComponent<MuvingCommandCard>().GetCorutineEnumerator());
    }

    //Занять место команде
    public static void SetCommandPlace(TVOutCommandPlace tvout_CommandPlace)
    {
        // Only statistic blocks of the matching team change. A place equal to the default proto
        // value means no place was sent, and the block keeps its old Place and banner.
        foreach (var block in ListCommandBlockStatistics)
        {
            if (block.CommandType == tvout_CommandPlace.command_type && tvout_CommandPlace.place != MainScript.DEFAULT_VALUE_PROTO_PARAM_INT)
            {
                block.CommandPlace.GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(tvout_CommandPlace.place);
                block.Place = tvout_CommandPlace.place;
            }
        }
        // Every place update re-sorts and re-lays out all blocks, because another team's slot can
        // shift.
        SetPositionBlockCommandsByPlace();
    }

    //Статистика. Сортировка команд и перемещение в порядке сортировки
    public static void SetPositionBlockCommandsByPlace()
    {
        // The first slot's x and y. Each later in-game block sits 4.35 further right: −29.87,
        // −25.52, −21.17, −16.82.
        float stX = -29.87f;
        float stY = 3.87f;

        // Sorts by Place in ascending order. Teams with no place keep Place 5 and go to the end.
        // List.Sort is not stable, so blocks with equal Place may change order between calls.
        ListCommandBlockStatistics.Sort((x, y) => x.Place.CompareTo(y.Place));

        // The count comes from the game card list; it works here because every add, delete and
        // switch updates both lists together.
        if (CommandsInGameCount() > 0)
            foreach (var block in ListCommandBlockStatistics)
            {
                if (block.InGame == false)
                    continue;
                // Animated move at speed 4. Blocks not in the game are skipped and take no slot,
                // so the in-game ones close up without gaps.
                ObjectMoveTo(block.ObgectPrefab, new Vector3(stX, stY, 94.4f), 4f);
                block.CommandPlace.GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(block.Place);
                stX += 4.35f;
            }
    }

    //Очистить все параметры Команд
    public static void ClearAllCommandsParams_Disconnect()
    {
        // A full reset on disconnect. Blocks go back to their creation positions, and the player
        // counts drop to zero, so later adds start from scratch.
        foreach (var block in ListCommandGameBlockCommands)
        {
            block.ObgectPrefab.transform.position = new Vector3(0f, 7f, 94.4f);
            block.CommandName.GetComponent<TextMesh>().text = String.Empty;
            block.CommandScore.GetComponent<TextMesh>().text = "0";
            block.InGame = false;
            block.PlayerCountInCommand = 0;
        }

        foreach (var block in ListCommandBlockStatistics)
        {
            block.ObgectPrefab.transform.position = new Vector3(-29f, 7f, 94.4f);
            block.CommandName.GetComponent<TextMesh>().text = String.Empty;
            block.CommandScore.GetComponent<TextMesh>().text = "0";
            block.CountWinCup.GetComponent<TextMesh>().text = "0";
            block.CountDestroyBase.GetComponent<TextMesh>().text = "0";
            block.InGame = false;
            block.PlayerCountInCommand = 0;
            // Place 5 is outside 1–4, so the block shows the no-place banner and sorts after every
            // placed team.
            block.Place = 5;
            block.CommandName_str = String.Empty;
            block.CommandScore_int = 0;
        }
    }

    //Передвижение блоков команд по строке статистики при смене состава игроков
    public static void SetPositionBlockCommandByInGame()
    {
        // Same slot sequence as SetPositionBlockCommandsByPlace, but here the blocks jump straight
        // to their slots and no coroutine runs.
        float stX = -29.87f;
        float stY = 3.87f;
        Color32 White = new Color32(255, 255, 255, 255);
        Color32 WhiteClear = new Color32(255, 255, 255, 0);
        float stX2 = -7.5f;
        float stX3 = -6.1f;
        float stY2 = 4.85f;

        // Counted once before the loops, so every card in the second loop uses the same layout.
        int countInGame = CommandsInGameCount();

        // Sorted so the statistic row keeps place order after a team joins or leaves.
        ListCommandBlockStatistics.Sort((x, y) => x.Place.CompareTo(y.Place));
        foreach (var block in ListCommandBlockStatistics)
        {
            if (block.InGame == false)
            {
                // Blocks not in the game go back to the parking position used at creation.
                block.ObgectPrefab.transform.position = new Vector3(-29f, 7f, 94.4f);
            }
            else
            {
                block.ObgectPrefab.transform.position = new Vector3(stX, stY, 94.4f);
                block.CommandPlace.GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(block.Place);
                stX += 4.35f;
            }
        }

        // Game cards keep creation order and take x positions by in-game count. With 1 team the
        // card sits at −6.1. With 2 teams the cards sit at −6.1 and 6.1. With 3 or 4 teams they
        // sit at −7.5, −4.95, −2.4 and 0.15. Cards not in the game are parked at (0, 7).
        foreach (var block in ListCommandGameBlockCommands)
        {
            if (block.InGame == false)
            {
                block.ObgectPrefab.transform.position = new Vector3(0f, 7f, 94.4f);
            }
            else
            {
                // BlockPositionX records the x chosen for each card, so other code can read it.
                if (countInGame < 2) // Если команда в игре одна
                {
                    block.BlockPositionX = stX3;
                    block.ObgectPrefab.transform.position = new Vector3(stX3, stY2, 94.4f);
                }
                else if (countInGame == 2) // Если команда в игре две
                {
                    block.BlockPositionX = stX3;
                    block.ObgectPrefab.transform.position = new Vector3(stX3, stY2, 94.4f);
                    stX3 += 12.2f;

                }
                else if (countInGame >= 3) // Если команд три и четыре
                {
                    block.BlockPositionX = stX2;
                    block.ObgectPrefab.transform.position = new Vector3(stX2, stY2, 94.4f);
                    stX2 += 2.55f;
                }
            }
        }

        // Moves the timer block by team count: 0 for one or two teams, 4 for three, 5.5 for four.
        // With no team in the game no case matches, and the timer stays where it is.
        switch (countInGame)
        {
            case 1:
                MainScript.ChangePositionBlockTimer(0);
                break;
            case 2:
                MainScript.ChangePositionBlockTimer(0);
                break;
            case 3:
                MainScript.ChangePositionBlockTimer(4);
                break;
            case 4:
                MainScript.ChangePositionBlockTimer(5.5f);
                break;
        }
    }

    //Создает префабы с карточками команд
    //Список Команд - когда они визуально в игре
    //Список статистик команд
    private void CreateCommandPrefab(TVOutEnumCommandType CommandType)
    {
        // The card is made at the same parking position that is used later for teams not in the
        // game.
        obg = Instantiate(PrefabCommandGameCard, new Vector3(0f, 7f, 94.4f), Quaternion.identity);
        // The child lookups below find objects by name path. The name is built from the type plus
        // Time.deltaTime, for example "CommandGameCard_ctRed_" followed by the frame time.
        // GameObject.Find returns only active objects, so these children must be active in the
        // prefab.
        PrefabName = "CommandGameCard_" + CommandType.ToString() + "_" + Time.deltaTime;
        obg.name = PrefabName;
        // It starts out of the game with zero players. AddPlayerInCommand later sets InGame.
        CommandBlockGame CommandBlockGameStruct = new CommandBlockGame
        {
            ObgectPrefab = obg,
            UnicName = PrefabName,
            CommandType = CommandType,
            CommandName = GameObject.Find(PrefabName + "/CommandName"),
            CommandScore = GameObject.Find(PrefabName + "/CommandScores"),
            InGame = false,
            PlayerCountInCommand = 0
        };
        switch (CommandType)
        {
            case TVOutEnumCommandType.ctRed:
                CommandBlockGameStruct.CommandName.GetComponent<TextMesh>().color = RedColor;
                CommandBlockGameStruct.CommandScore.GetComponent<TextMesh>().color = RedColor;
                break;
            case TVOutEnumCommandType.ctBlue:
                CommandBlockGameStruct.CommandName.GetComponent<TextMesh>().color = BlueColor;
                CommandBlockGameStruct.CommandScore.GetComponent<TextMesh>().color = BlueColor;
                break;
            case TVOutEnumCommandType.ctYellow:
                CommandBlockGameStruct.CommandName.GetComponent<TextMesh>().color = YellowColor;
                CommandBlockGameStruct.CommandScore.GetComponent<TextMesh>().color = YellowColor;
                break;
            case TVOutEnumCommandType.ctGreen:
                CommandBlockGameStruct.CommandName.GetComponent<TextMesh>().color = GreenColor;
                CommandBlockGameStruct.CommandScore.GetComponent<TextMesh>().color = GreenColor;
                break;
        }
        // The placeholder name is the localized word for team plus the enum name, for example "…
        // ctRed". CommandInScenary later replaces it when the game info carries a real name.
        CommandBlockGameStruct.CommandName.GetComponent<TextMesh>().text = MainScript.LanguageMain.ParamLang(MainScript.LanguageType).Command + " " + CommandType.ToString();
        CommandBlockGameStruct.CommandScore.GetComponent<TextMesh>().text = "0";
        ListCommandGameBlockCommands.Add(CommandBlockGameStruct);
        // obg is cleared before it is reused for the statistic block, so the two builds do not
        // share a reference.
        obg = null;

        // The statistic block is parked at (−29, 7), the spot SetPositionBlockCommandByInGame uses
        // for teams not in the game.
        obg = Instantiate(PrefabCommandStatisticBlock, new Vector3(-29f, 7f, 94.4f), Quaternion.identity);
        PrefabName = "CommandStatisticBlock_" + CommandType.ToString() + "_" + Time.deltaTime;
        obg.name = PrefabName;
        // Place 5 means no place yet, and it sorts after 1–4. CommandName_str and CommandScore_int
        // hold the shown name and score as plain values next to the text meshes.
        CommandBlockStatistic CommandBlockGameStatisticStruct = new CommandBlockStatistic
        {
            ObgectPrefab = obg,
            UnicName = PrefabName,
            CommandType = CommandType,
            BlockSkin = GameObject.Find(PrefabName + "/BlockCommandFrame"),
            CommandName = GameObject.Find(PrefabName + "/BlockCommandName"),
            CommandPlace = GameObject.Find(PrefabName + "/BlockCommandPlace"),
            CommandScore = GameObject.Find(PrefabName + "/BlockCommandScore"),
            CountWinCup = GameObject.Find(PrefabName + "/BlockCommandCupObject/CountWinCup"),
            CountDestroyBase = GameObject.Find(PrefabName + "/BlockCommandDestroyBaseObject/CountDestroyBase"),
            InGame = false,
            PlayerCountInCommand = 0,
            CommandName_str = String.Empty,
            CommandInScenary = false,
            CommandScore_int = 0,
            Place = 5
        };
        // Each colour gets its own frame skin and its own vertical connector sprite. The connector
        // is found by the child name "BlockLineVertical" under the block.
        switch (CommandType)
        {
            case TVOutEnumCommandType.ctRed:
                CommandBlockGameStatisticStruct.BlockSkin.GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticFrameRed;
                CommandBlockGameStatisticStruct.ObgectPrefab.transform.Find("BlockLineVertical").GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticLineRedVer;
                break;
            case TVOutEnumCommandType.ctBlue:
                CommandBlockGameStatisticStruct.BlockSkin.GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticFrameBlue;
                CommandBlockGameStatisticStruct.ObgectPrefab.transform.Find("BlockLineVertical").GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticLineBlueVer;
                break;
            case TVOutEnumCommandType.ctYellow:
                CommandBlockGameStatisticStruct.BlockSkin.GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticFrameYellow;
                CommandBlockGameStatisticStruct.ObgectPrefab.transform.Find("BlockLineVertical").GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticLineYellowVer;
                break;
            case TVOutEnumCommandType.ctGreen:
                CommandBlockGameStatisticStruct.BlockSkin.GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticFrameGreen;
                CommandBlockGameStatisticStruct.ObgectPrefab.transform.Find("BlockLineVertical").GetComponent<SpriteRenderer>().sprite = BlockCommandStatisticLineGreenVer;
                break;
        }
        CommandBlockGameStatisticStruct.CountWinCup.GetComponent<TextMesh>().text = "0";
        CommandBlockGameStatisticStruct.CountDestroyBase.GetComponent<TextMesh>().text = "0";
        ListCommandBlockStatistics.Add(CommandBlockGameStatisticStruct);
    }

    //Очищает всю Эдектронную Информационную табличку
    public static void CleanAllCommandsData()
    {
        // Clears the text and the in-game flags but leaves the blocks where they are.
        // PlayerCountInCommand and Place are kept, so a later add or delete goes on from the old
        // counts.
        foreach (var block in ListCommandGameBlockCommands)
        {
            block.CommandName.GetComponent<TextMesh>().text = String.Empty;
            block.CommandScore.GetComponent<TextMesh>().text = "0";
            block.InGame = false;
        }

        foreach (var block in ListCommandBlockStatistics)
        {
            block.CommandName.GetComponent<TextMesh>().text = String.Empty;
            block.CommandScore.GetComponent<TextMesh>().text = "0";
            block.CountWinCup.GetComponent<TextMesh>().text = "0";
            block.CountDestroyBase.GetComponent<TextMesh>().text = "0";
            block.InGame = false;
            block.CommandName_str = String.Empty;
            block.CommandScore_int = 0;
            // Place 5 gives the no-place banner, although the stored Place field is not changed
            // here.
            block.CommandPlace.GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(5);
        }
    }

    //Поиск по всем композициям команд найти - активны
    public static int CommandsInGameCount()
    {
        // Only the game card list is counted. The statistic list is kept in step by the add,
        // delete and switch methods.
        int count = 0;
        foreach (var block in ListCommandGameBlockCommands)
        {
            if (block.InGame)
            {
                count++;
            }
        }
        return count;
    }

    //Добавить игрока в команду
    public static void AddPlayerInCommand(TVOutEnumCommandType ACommandType)
    {
        // Each player adds one to the count. InGame turns on with the first player, and later
        // calls only add to the count.
        foreach (var block in ListCommandGameBlockCommands)
        {
            if (block.CommandType == ACommandType)
            {
                block.InGame = true;
                block.PlayerCountInCommand += 1;
            }
        }

        // The statistic list is updated the same way, so CommandsInGameCount, which reads only the
        // game cards, stays correct for the statistic layout too.
        foreach (var block in ListCommandBlockStatistics)
        {
            if (block.CommandType == ACommandType)
            {
                block.InGame = true;
                block.PlayerCountInCommand += 1;
            }
        }
        // The layout is rebuilt after the counts change, then player cards and lines are realigned
        // to the new team layout.
        SetPositionBlockCommandByInGame();
        PlayersManager.FullAlignPlayersCard(false);
        PlayersManager.FullAlignPlayerLines(false);
    }

    //Убрать игрока из команды
    public static void DeletePlayerFromCommand(TVOutEnumCommandType ACommandType)
    {
        // Each call takes one off the count. InGame is cleared only when the count reaches exactly
        // zero, so a team with 2 players needs two calls to leave the row.
        foreach (var block in ListCommandGameBlockCommands)
        {
            if (block.CommandType == ACommandType)
            {
                block.PlayerCountInCommand -= 1;
                if (block.PlayerCountInCommand == 0) block.InGame = false;
            }
        }
        // The same decrement is applied to the statistic block, which keeps both lists in
        // agreement.
        foreach (var block in ListCommandBlockStatistics)
        {
            if (block.CommandType == ACommandType)
            {
                block.PlayerCountInCommand -= 1;
                if (block.PlayerCountInCommand == 0) block.InGame = false;
            }
        }
        SetPositionBlockCommandByInGame();
        PlayersManager.FullAlignPlayersCard(false);
        PlayersManager.FullAlignPlayerLines(true);
    }

    //Перекинуть игрока от одной команды к другой
    public static void ChangePlayerBetweenCommands(TVOutEnumCommandType CommandFrom, TVOutEnumCommandType CommandTo)
    {
        foreach (var block in ListCommandGameBlockCommands)
        {
            // One pass handles both sides. Because of the else-if, when CommandFrom equals
            // CommandTo only the decrement runs.
            if (block.CommandType == CommandFrom)
            {
                block.PlayerCountInCommand -= 1;
                if (block.PlayerCountInCommand == 0) block.InGame = false;
            }
            else if (block.CommandType == CommandTo)
            {
                block.InGame = true;
                block.PlayerCountInCommand += 1;
            }
        }

        // The move is mirrored on the statistic blocks, so a team that just emptied leaves both
        // rows in the relayout below.
        foreach (var block in ListCommandBlockStatistics)
        {
            if (block.CommandType == CommandFrom)
            {
                block.PlayerCountInCommand -= 1;
                if (block.PlayerCountInCommand == 0) block.InGame = false;
            }
            else if (block.CommandType == CommandTo)
            {
                block.InGame = true;
                block.PlayerCountInCommand += 1;
            }
        }
        SetPositionBlockCommandByInGame();
        PlayersManager.FullAlignPlayersCard(true);
        PlayersManager.FullAlignPlayerLines(false);
    }

    //Сброс статистики командных очков перед игрой
    public static void ResetCommandStatisticBeforeStart()
    {
        // Only scores are reset on the cards. Names, in-game flags and player counts stay for the
        // coming match.
        foreach (var block in ListCommandGameBlockCommands)
        {
            block.CommandScore.GetComponent<TextMesh>().text = "0";
        }

        foreach (var block in ListCommandBlockStatistics)
        {
            block.CommandScore.GetComponent<TextMesh>().text = "0";
            block.CountWinCup.GetComponent<TextMesh>().text = "0";
            block.CountDestroyBase.GetComponent<TextMesh>().text = "0";
            block.CommandScore_int = 0;
            // Only the banner is set back to the no-place sprite. The Place field keeps its old
            // value until SetCommandPlace or a reset changes it.
            block.CommandPlace.GetComponent<SpriteRenderer>().sprite = GetCommandPlaceSprite(5);
        }
    }

    //Добавить статистику у команд
    public static void AddCommandStatistic(TVOutCommandStatistic CommandStatistic)
    {
        // The cards are selected by team type. Each field below is applied only when it differs
        // from the default proto value, so a message with only some fields set leaves the others
        // unchanged.
        IEnumerable<CommandBlockGame> commandBlocks =
        from t in ListCommandGameBlockCommands
        where t.CommandType == CommandStatistic.command_type
        select t;
        foreach (var block in commandBlocks)
        {
            // A game card shows only the score; cup and base counts exist only on the statistic
            // block.
            if (CommandStatistic.score != MainScript.DEFAULT_VALUE_PROTO_PARAM_INT) block.CommandScore.GetComponent<TextMesh>().text = CommandStatistic.score.ToString();
        }

        IEnumerable<CommandBlockStatistic> statisticBlocks =
        from t in ListCommandBlockStatistics
        where t.CommandType == CommandStatistic.command_type
        select t;
        foreach (var block in statisticBlocks)
        {
            // The score is stored both as text and as CommandScore_int, so code that needs the
            // number need not parse the text.
            if (CommandStatistic.score != MainScript.DEFAULT_VALUE_PROTO_PARAM_INT)
            {
                block.CommandScore.GetComponent<TextMesh>().text = CommandStatistic.score.ToString();
                block.CommandScore_int = CommandStatistic.score;
            }
            // The wins and destroyed-base counts are shown as sent; no total is kept here.
            if (CommandStatistic.count_win_team != MainScript.DEFAULT_VALUE_PROTO_PARAM_INT) block.CountWinCup.GetComponent<TextMesh>().text = CommandStatistic.count_win_team.ToString();
            if (CommandStatistic.count_destroy_base != MainScript.DEFAULT_VALUE_PROTO_PARAM_INT) block.CountDestroyBase.GetComponent<TextMesh>().text = CommandStatistic.count_destroy_base.ToString();
        }
    }

    //Проверка есть ли команда на сцене
    public static void CommandInScenary(TVOutGameInfo GameInfo)
    {
        // Every team is first marked as not in the scenario. Below, only the colours whose name
        // field differs from the default string are marked back, so a team missing from this game
        // info ends up false.
        foreach (var block in ListCommandGameBlockCommands)
        {
            block.CommandInScenary = false;
        }
        foreach (var block in ListCommandBlockStatistics)
        {
            block.CommandInScenary = false;
        }

        // A colour whose name equals the default string keeps its earlier name text; only its flag
        // is cleared.
        if (GameInfo.command_red_name != MainScript.DEFAULT_VALUE_PROTO_PARAM_STR)
        {
            IEnumerable<CommandBlockGame> commandRedBlocks =
            from t in ListCommandGameBlockCommands
            where t.CommandType == TVOutEnumCommandType.ctRed
            select t;
            foreach (var block in commandRedBlocks)
            {
                // The width argument 2.8 is used for the smaller game card. The result becomes the
                // shown text, and the static CommandName keeps only the latest one.
                CommandName = MeshWidch.getName(GameInfo.command_red_name, 2.8f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
            IEnumerable<CommandBlockStatistic> statisticBlocksRed =
            from t in ListCommandBlockStatistics
            where t.CommandType == TVOutEnumCommandType.ctRed
            select t;
            foreach (var block in statisticBlocksRed)
            {
                // The statistic block uses width 4. The result is also stored in CommandName_str
                // so other code can read the shown name.
                CommandName = MeshWidch.getName(GameInfo.command_red_name, 4f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName_str = CommandName;
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
        }

        if (GameInfo.command_blue_name != MainScript.DEFAULT_VALUE_PROTO_PARAM_STR)
        {
            IEnumerable<CommandBlockGame> commandBlueBlocks =
            from t in ListCommandGameBlockCommands
            where t.CommandType == TVOutEnumCommandType.ctBlue
            select t;
            foreach (var block in commandBlueBlocks)
            {
                CommandName = MeshWidch.getName(GameInfo.command_blue_name, 2.8f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
            IEnumerable<CommandBlockStatistic> statisticBlocksBlue =
            from t in ListCommandBlockStatistics
            where t.CommandType == TVOutEnumCommandType.ctBlue
            select t;
            foreach (var block in statisticBlocksBlue)
            {
                CommandName = MeshWidch.getName(GameInfo.command_blue_name, 4f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName_str = CommandName;
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
        }

        if (GameInfo.command_yellow_name != MainScript.DEFAULT_VALUE_PROTO_PARAM_STR)
        {
            IEnumerable<CommandBlockGame> commandYellowBlocks =
            from t in ListCommandGameBlockCommands
            where t.CommandType == TVOutEnumCommandType.ctYellow
            select t;
            foreach (var block in commandYellowBlocks)
            {
                CommandName = MeshWidch.getName(GameInfo.command_yellow_name, 2.8f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
            IEnumerable<CommandBlockStatistic> statisticBlocksYellow =
            from t in ListCommandBlockStatistics
            where t.CommandType == TVOutEnumCommandType.ctYellow
            select t;
            foreach (var block in statisticBlocksYellow)
            {
                CommandName = MeshWidch.getName(GameInfo.command_yellow_name, 4f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName_str = CommandName;
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
        }

        if (GameInfo.command_green_name != MainScript.DEFAULT_VALUE_PROTO_PARAM_STR)
        {
            IEnumerable<CommandBlockGame> commandGreenBlocks =
            from t in ListCommandGameBlockCommands
            where t.CommandType == TVOutEnumCommandType.ctGreen
            select t;
            foreach (var block in commandGreenBlocks)
            {
                CommandName = MeshWidch.getName(GameInfo.command_green_name, 2.8f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
            IEnumerable<CommandBlockStatistic> statisticBlocksGreen =
            from t in ListCommandBlockStatistics
            where t.CommandType == TVOutEnumCommandType.ctGreen
            select t;
            foreach (var block in statisticBlocksGreen)
            {
                CommandName = MeshWidch.getName(GameInfo.command_green_name, 4f, block.CommandName.GetComponent<TextMesh>(), MainScript.TestForCommandName);
                block.CommandName_str = CommandName;
                block.CommandName.GetComponent<TextMesh>().text = CommandName;
                block.CommandInScenary = true;
            }
        }
    }


    //Выдает скин баннера команде
    public static Sprite GetCommandPlaceSprite(int iPlace)
    {
        // Places 1 to 4 map to their banners. Any other value, such as 0, 5 or a negative number,
        // gives the no-place banner. Place 5 is the value written by creation and by the
        // disconnect reset.
        if (iPlace == 1)
            return BlockCommandStatisticPlace1;
        else if (iPlace == 2)
            return BlockCommandStatisticPlace2;
        else if (iPlace == 3)
            return BlockCommandStatisticPlace3;
        else if (iPlace == 4)
            return BlockCommandStatisticPlace4;
        else return BlockCommandStatisticNotPlace;
    }
}
