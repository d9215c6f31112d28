/*
 * Shows the arena's extra devices on one camera and keeps their values current. Awake copies the
 * scene-filled fields into statics and records the instance, so every other method can be static.
 * Each Create method instantiates the prefab for a device kind, wraps it in a DOP subclass holding
 * its named children, and adds an empty statistics entry under the device's id. AddDop then lays
 * all devices out again in a paged grid. The Receive methods find devices by id and kind and
 * update texts, sliders and signs from stored values. A coroutine flips the camera's culling mask
 * between page layers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using tvout;

// The arena's extra devices (DOP): KTSmart, MS and Sirius, shown on DOP_Camera.
public class ManagerDop : MonoBehaviour
{
    /// <summary>
    /// This is the object that runs the paging coroutine. It is set in Awake, so RestartCorutines
    /// needs Awake to have run first.
    /// </summary>
    static MonoBehaviour instance;

    public Camera OrigDOP_Camera;

    public GameObject OrigPrefabKTSmart_CaptureTime;
    public GameObject OrigPrefabKTSmart_CaptureShots;
    public GameObject OrigPrefabKTSmart_TugOfWar;
    public GameObject OrigPrefabKTSmart_CaptureThird;
    public GameObject OrigPrefabKTSmart_FlagUp;
    public GameObject OrigPrefabSirius_Base;
    public GameObject OrigPrefabMS_ControlPoint;
    public GameObject OrigPrefabMS_Base;

    public Sprite OrigSliderRed;
    public Sprite OrigSliderBlue;
    public Sprite OrigSliderYellow;
    public Sprite OrigSliderGreen;

    /// <summary>
    /// This and the static prefab and slider fields below are copies of the Orig fields made in
    /// Awake.
    /// </summary>
    public static Camera DOP_Camera;

    static GameObject PrefabKTSmart_CaptureTime;
    static GameObject PrefabKTSmart_CaptureShots;
    static GameObject PrefabKTSmart_TugOfWar;
    static GameObject PrefabKTSmart_CaptureThird;
    static GameObject PrefabKTSmart_FlagUp;
    static GameObject PrefabSirius_Base;
    static GameObject PrefabMS_ControlPoint;
    static GameObject PrefabMS_Base;

    static Sprite SliderRed;
    static Sprite SliderBlue;
    static Sprite SliderYellow;
    static Sprite SliderGreen;

    // Each page of devices sits on its own layer from here on; DOP_Camera shows one page at a time.
    const int DopFirstLayer = 25;
    /// <summary>
    /// AlignDops writes this as columns times rows of one camera view, and ChangeLayers reads it.
    /// It stays 0 until the first device is laid out.
    /// </summary>
    static int PageSize;
    /// <summary>
    /// Holds the single running paging loop, so a restart can stop the old one.
    /// </summary>
    static Coroutine ChangeLayersCorutine;

    /// <summary>
    /// Holds the teams that are in the current scenario, as last built by CreateListGamingCommands.
    /// The capture-time and capture-by-shot devices receive it as it stands when they are created.
    /// </summary>
    static List<TVOutEnumCommandType> ListGamingCommands = new List<TVOutEnumCommandType>();
    /// <summary>
    /// Devices are kept in creation order, and that order decides their grid cell and page.
    /// </summary>
    static List<DOP> ListDops = new List<DOP>();
    /// <summary>
    /// These statistics lists are matched to devices by id only, and Find takes the first entry
    /// with that id.
    /// </summary>
    static List<StatisticDataForKTS> ListStatisticKTS = new List<StatisticDataForKTS>();
    static List<StatisticDataForMS> ListStatisticMS = new List<StatisticDataForMS>();
    static List<StatisticDataForSirius> ListStatisticSirius = new List<StatisticDataForSirius>();

    private void Awake()
    {
        instance = this;

        DOP_Camera = OrigDOP_Camera;

        PrefabKTSmart_CaptureTime = OrigPrefabKTSmart_CaptureTime;
        PrefabKTSmart_CaptureShots = OrigPrefabKTSmart_CaptureShots;
        PrefabKTSmart_TugOfWar = OrigPrefabKTSmart_TugOfWar;
        PrefabKTSmart_CaptureThird = OrigPrefabKTSmart_CaptureThird;
        PrefabKTSmart_FlagUp = OrigPrefabKTSmart_FlagUp;
        PrefabSirius_Base = OrigPrefabSirius_Base;
        PrefabMS_ControlPoint = OrigPrefabMS_ControlPoint;
        PrefabMS_Base = OrigPrefabMS_Base;

        SliderRed = OrigSliderRed;
        SliderBlue = OrigSliderBlue;
        SliderYellow = OrigSliderYellow;
        SliderGreen = OrigSliderGreen;
    }

    /// <summary>
    /// Rebuilds the list from ManagerCommands' game blocks, keeping those marked as in the
    /// scenario, in block order.
    /// </summary>
    public static void CreateListGamingCommands()
    {
        ListGamingCommands.Clear();
        foreach (var block in ManagerCommands.ListCommandGameBlockCommands)
        {
            if (block.CommandInScenary) ListGamingCommands.Add(block.CommandType);
        }
    }

    /// <summary>
    /// Destroys every device object, then clears all four lists. AlignDops then lays out nothing,
    /// passes 0 devices to MainScript.SizeChatSprite and restarts paging at page 0.
    /// </summary>
    public static void CleanAllDopDataAndObject()
    {
        foreach (DOP dop in ListDops)
        {
            Destroy(dop.DopObject);
        }
        ListDops.Clear();
        ListStatisticKTS.Clear();
        ListStatisticMS.Clear();
        ListStatisticSirius.Clear();
        AlignDops();
    }

    /// <summary>
    /// Stopping the previous coroutine first keeps one paging loop, and every restart begins again
    /// at page 0.
    /// </summary>
    public static void RestartCorutines()
    {
        if (ChangeLayersCorutine != null)
            instance.StopCoroutine(ChangeLayersCorutine);
        ChangeLayersCorutine = instance.StartCoroutine(ChangeLayers());
    }

    /// <summary>
    /// Only one layer bit is set at a time, starting at layer 25.
    /// </summary>
    private static IEnumerator ChangeLayers()
    {
        int page = 0;
        while (true)
        {
            // For example, with PageSize 8 and 10 devices: page 0 shows layer 25, the check 1 * 8
            // < 10 moves to page 1 (layer 26), and 2 * 8 < 10 fails, so it returns to 0.
            DOP_Camera.cullingMask = 1 << (DopFirstLayer + page);
            yield return new WaitForSeconds(MainScript.TimeChangeLayers);
            // Pages turn only while the devices overflow one page and auto paging is on.
            page = MainScript.OnChangeLayersTable && (page + 1) * PageSize < ListDops.Count ? page + 1 : 0;
        }
    }

    public static void CreateKTSmart(TVOutAddKTSmartDop AddKTSmart)
    {
        // The language is read at creation, so the kind and mode texts stay in the language active
        // at that moment.
        CustomLanguage lang = MainScript.LanguageMain.ParamLang(MainScript.LanguageType);
        GameObject obj;
        KTSmart kts;
        string regim;
        // Each case picks a prefab, builds the matching KTSmart subclass from the prefab's named
        // children, and chooses the mode text. An unknown type returns before anything is
        // instantiated or stored.
        switch (AddKTSmart.ktsmart_type)
        {
            case TVOutEnumKTSmartType.ktstTimeCapture:
                obj = Instantiate(PrefabKTSmart_CaptureTime);
                KTSmart_CaptureTime time = new KTSmart_CaptureTime { FirstCommandTime = Child(obj, "FirstCommandTime"), SecondCommandTime = Child(obj, "SecondCommandTime"), ThirdCommandTime = Child(obj, "ThirdCommandTime"), FourthCommandTime = Child(obj, "FourthCommandTime") };
                time.FillListSliders(Child(obj, "FirstSlider"), Child(obj, "SecondSlider"), Child(obj, "ThirdSlider"), Child(obj, "FourthSlider"), ListGamingCommands);
                kts = time;
                regim = lang.CaptureTime;
                break;
            case TVOutEnumKTSmartType.ktstCaptureByShot:
                obj = Instantiate(PrefabKTSmart_CaptureShots);
                KTSmart_CaptureShots shots = new KTSmart_CaptureShots { FirstCommandShots = Child(obj, "FirstCommandShots"), SecondCommandShots = Child(obj, "SecondCommandShots"), ThirdCommandShots = Child(obj, "ThirdCommandShots"), FourthCommandShots = Child(obj, "FourthCommandShots") };
                shots.FillListSliders(Child(obj, "FirstSlider"), Child(obj, "SecondSlider"), Child(obj, "ThirdSlider"), Child(obj, "FourthSlider"), ListGamingCommands);
                kts = shots;
                regim = lang.CaptureShots;
                break;
            case TVOutEnumKTSmartType.ktstTugOfWar:
                obj = Instantiate(PrefabKTSmart_TugOfWar);
                KTSmart_TugOfWar tug = new KTSmart_TugOfWar { FirstCommandPercent = Child(obj, "FirstCommandPercent"), SecondCommandPercent = Child(obj, "SecondCommandPercent") };
                tug.AddSliders(Child(obj, "FirstSlider"), Child(obj, "SecondSlider"));
                kts = tug;
                regim = lang.TugOfWar;
                break;
            case TVOutEnumKTSmartType.ktstThreePerson:
                obj = Instantiate(PrefabKTSmart_CaptureThird);
                KTSmart_CaptureThird third = new KTSmart_CaptureThird { FirstCommandValue = Child(obj, "FirstCommandValue"), SecondCommandValue = Child(obj, "SecondCommandValue"), ThirdCommandValue = Child(obj, "ThirdCommandValue") };
                third.AddSliders(Child(obj, "FirstSlider"), Child(obj, "SecondSlider"), Child(obj, "ThirdSlider"));
                kts = third;
                regim = lang.CaptureThird;
                break;
            case TVOutEnumKTSmartType.ktstCaptureFlag:
                obj = Instantiate(PrefabKTSmart_FlagUp);
                kts = new KTSmart_FlagUp { CommandHealth = Child(obj, "CommandHealth") };
                regim = lang.FlagUp;
                break;
            default:
                return;
        }
        // The statistics entry has to exist before ShowKTSmartValues looks it up by id. Its values
        // start at the int defaults.
        kts.Regim_KTS = AddKTSmart.ktsmart_type;
        kts.Winner = Child(obj, "Winner");
        ListStatisticKTS.Add(new StatisticDataForKTS { KTs_id = AddKTSmart.dop_info.dop_id });
        AddDop(kts, obj, AddKTSmart.dop_info, lang.KTSmart, regim);
        ShowKTSmartValues(kts);
    }

    public static void CreateSirius(TVOutAddSiriusDop AddSirius)
    {
        CustomLanguage lang = MainScript.LanguageMain.ParamLang(MainScript.LanguageType);
        // Only the base type is shown. Any other Sirius type is ignored.
        if (AddSirius.sirius_type != TVOutEnumSiriusType.sirtBase) return;

        GameObject obj = Instantiate(PrefabSirius_Base);
        Sirius_Base sirius = new Sirius_Base { Regim_Sirius = AddSirius.sirius_type, Base_Life = Child(obj, "Base_Life"), Fire = Child(obj, "Fire"), BangFire = Child(obj, "BangFire") };
        // The life text is tinted with the base owner's team colour. An unknown team gives white.
        sirius.Base_Life.GetComponent<TextMesh>().color = TeamColor(AddSirius.base_command);
        ListStatisticSirius.Add(new StatisticDataForSirius { Sirius_id = AddSirius.dop_info.dop_id });
        AddDop(sirius, obj, AddSirius.dop_info, lang.Sirius, lang.Base);
    }

    public static void CreateMS(TVOutAddMSDop AddMS)
    {
        CustomLanguage lang = MainScript.LanguageMain.ParamLang(MainScript.LanguageType);
        GameObject obj;
        MS ms;
        string regim;
        // A control point starts with its four team point signs hidden, as in the prefab. A base
        // has its life text tinted by owner. An unknown MS type returns without creating anything.
        switch (AddMS.ms_type)
        {
            case TVOutEnumMSType.mstControlPoint:
                obj = Instantiate(PrefabMS_ControlPoint);
                ms = new MS_ControlPoint { RedPoint = Child(obj, "RedPoint"), BluePoint = Child(obj, "BluePoint"), YellowPoint = Child(obj, "YellowPoint"), GreenPoint = Child(obj, "GreenPoint") };
                regim = lang.ControlPoint;
                break;
            case TVOutEnumMSType.mstBase:
                obj = Instantiate(PrefabMS_Base);
                MS_Base msBase = new MS_Base { Base_Life = Child(obj, "Base_Life"), Fire = Child(obj, "Fire"), BangFire = Child(obj, "BangFire") };
                msBase.Base_Life.GetComponent<TextMesh>().color = TeamColor(AddMS.base_command);
                ms = msBase;
                regim = lang.Base;
                break;
            default:
                return;
        }
        ms.Regim_MS = AddMS.ms_type;
        ListStatisticMS.Add(new StatisticDataForMS { MS_id = AddMS.dop_info.dop_id });
        AddDop(ms, obj, AddMS.dop_info, lang.MS, regim);
    }

    public static void ReceiveDataForStatisticDop(TVOutDopStatistic DopStatistic)
    {
        // A value equal to this protocol default means the server sent no change for that colour,
        // so the stored value is kept.
        const int unchanged = MainScript.DEFAULT_VALUE_PROTO_PARAM_INT;
        // Every device with a matching id and kind is updated. No match means nothing happens.
        foreach (DOP dop in FindDops(DopStatistic.dop_info))
        {
            if (dop is KTSmart kts)
            {
                StatisticDataForKTS data = ListStatisticKTS.Find(x => x.KTs_id == dop.DopId);
                if (DopStatistic.red_value != unchanged) data.Red_Value = DopStatistic.red_value;
                if (DopStatistic.blue_value != unchanged) data.Blue_Value = DopStatistic.blue_value;
                if (DopStatistic.yellow_value != unchanged) data.Yellow_Value = DopStatistic.yellow_value;
                if (DopStatistic.green_value != unchanged) data.Green_Value = DopStatistic.green_value;
                ShowKTSmartValues(kts);
            }
            else if (dop is MS)
            {
                StatisticDataForMS data = ListStatisticMS.Find(x => x.MS_id == dop.DopId);
                if (DopStatistic.red_value != unchanged) data.Red_Value = DopStatistic.red_value;
                if (DopStatistic.blue_value != unchanged) data.Blue_Value = DopStatistic.blue_value;
                if (DopStatistic.yellow_value != unchanged) data.Yellow_Value = DopStatistic.yellow_value;
                if (DopStatistic.green_value != unchanged) data.Green_Value = DopStatistic.green_value;
                // A base's life comes in one of the colour values; the others stay 0.
                if (dop is MS_Base msBase)
                    msBase.Base_Life.GetComponent<TextMesh>().text = Math.Max(Math.Max(data.Red_Value, data.Blue_Value), Math.Max(data.Yellow_Value, data.Green_Value)).ToString();
            }
            else if (dop is Sirius_Base sirius)
            {
                StatisticDataForSirius data = ListStatisticSirius.Find(x => x.Sirius_id == dop.DopId);
                // The last changed value in red, blue, yellow, green order wins. For example, blue
                // 80 with the others unchanged sets the life to 80.
                foreach (int value in new int[] { DopStatistic.red_value, DopStatistic.blue_value, DopStatistic.yellow_value, DopStatistic.green_value })
                {
                    if (value != unchanged) data.Base_LifeValue = value;
                }
                sirius.Base_Life.GetComponent<TextMesh>().text = data.Base_LifeValue.ToString();
            }
        }
    }

    public static void ReceiveStateDop(TVOutDopState DopState)
    {
        // The two base kinds show crash with their fire signs. Every other kind toggles its
        // DopCrash child, which the KTSmart and control point prefabs carry.
        foreach (DOP dop in FindDops(DopState.dop_info))
        {
            if (dop is MS_Base msBase)
            {
                msBase.Fire.SetActive(DopState.crash_state);
                msBase.BangFire.SetActive(DopState.crash_state);
            }
            else if (dop is Sirius_Base sirius)
            {
                sirius.Fire.SetActive(DopState.crash_state);
                sirius.BangFire.SetActive(DopState.crash_state);
            }
            else
                dop.DopObject.transform.Find("DopCrash").gameObject.SetActive(DopState.crash_state);
        }
    }

    public static void ReceiveDopCaptureColorTeam(TVOutDopCaptureColorTeam DopCapture)
    {
        // A colour index outside 0 to 3 becomes ctUNKNOWN. A control point then hides all its
        // points, and other devices get a white name.
        TVOutEnumCommandType team = TeamByColor(DopCapture.color_team);
        foreach (DOP dop in FindDops(DopCapture.dop_info))
        {
            // For the two modes that track capturing teams, the colour is passed to the device,
            // and then its sliders and texts are redrawn.
            if (dop is KTSmart_TugOfWar tug)
            {
                tug.AddSliderColorCommandThreePersonRegim(DopCapture.color_team);
                ShowKTSmartValues(tug);
            }
            else if (dop is KTSmart_CaptureThird third)
            {
                third.AddSliderColorCommandThreePersonRegim(DopCapture.color_team);
                ShowKTSmartValues(third);
            }
            else if (dop is MS_ControlPoint point)
            {
                // At most one team point is shown, the one matching the capturing team.
                point.RedPoint.SetActive(team == TVOutEnumCommandType.ctRed);
                point.BluePoint.SetActive(team == TVOutEnumCommandType.ctBlue);
                point.YellowPoint.SetActive(team == TVOutEnumCommandType.ctYellow);
                point.GreenPoint.SetActive(team == TVOutEnumCommandType.ctGreen);
            }
            else
                dop.DopName.GetComponent<TextMesh>().color = TeamColor(team);
        }
    }

    public static void ReceiveDopWinnerTeam(TVOutDopTeamWiner DopWinner)
    {
        TVOutEnumCommandType team = TeamByColor(DopWinner.color_team);
        foreach (DOP dop in FindDops(DopWinner.dop_info))
        {
            if (dop is KTSmart kts)
            {
                // The winner sign is shown and tinted only for a known team. For ctUNKNOWN it is
                // hidden and set to white.
                kts.Winner.SetActive(team != TVOutEnumCommandType.ctUNKNOWN);
                kts.Winner.GetComponent<TextMesh>().color = TeamColor(team);
            }
        }
    }

    /// <summary>
    /// Finds a direct child by name only, so the prefab layouts have to keep these names.
    /// </summary>
    private static GameObject Child(GameObject obj, string name)
    {
        return obj.transform.Find(name).gameObject;
    }

    private static List<DOP> FindDops(TVOutDopInfo DopInfo)
    {
        return ListDops.FindAll(x => x.DopId == DopInfo.dop_id && x.DopKind == DopInfo.dop_type);
    }

    /// <summary>
    /// The name text is the localized kind word, a space and the device id. The mode text comes
    /// from the caller.
    /// </summary>
    private static void AddDop(DOP dop, GameObject obj, TVOutDopInfo DopInfo, string name, string regim)
    {
        dop.DopObject = obj;
        dop.DopId = DopInfo.dop_id;
        dop.DopKind = DopInfo.dop_type;
        dop.DopSkin = Child(obj, "DopSkin");
        dop.DopName = Child(obj, "DopName");
        dop.DopRegimName = Child(obj, "DopRegimName");
        dop.DopName.GetComponent<TextMesh>().text = name + " " + DopInfo.dop_id;
        dop.DopRegimName.GetComponent<TextMesh>().text = regim;
        ListDops.Add(dop);
        // Every addition repositions all devices, updates the chat sprite for the new count and
        // restarts paging.
        AlignDops();
    }

    // A grid of cells the size of a device's skin; devices past one screenful go to the next page's layer.
    private static void AlignDops()
    {
        Rect bounds = Utils.GetCameraBounds(DOP_Camera);
        for (int i = 0; i < ListDops.Count; i++)
        {
            // Every cell uses the first device's skin size. Columns are the whole number of skin
            // widths that fit in bounds.width - bounds.x, and rows the whole number of heights in
            // bounds.y - bounds.height.
            float width = Utils.getGameObjectWidth(ListDops[0].DopSkin);
            float height = Utils.getGameObjectHeight(ListDops[0].DopSkin);
            int columns = (int)((bounds.width - bounds.x) / width);
            PageSize = columns * (int)((bounds.y - bounds.height) / height);
            // With a span of 9 by 6 and 4.4 x 1.5 skins there are 2 columns and 4 rows, so
            // PageSize is 8. Device 9 then gets slot 1: column 1, row 0, layer 26.
            int slot = i % PageSize;
            // Cells are filled left to right and top to bottom from the bounds' x and y corner,
            // and each device is centred in its cell.
            ListDops[i].DopObject.transform.position = new Vector3(bounds.x + (slot % columns + 0.5f) * width, bounds.y - (slot / columns + 0.5f) * height, 0f);
            SetLayer(ListDops[i].DopObject.transform, DopFirstLayer + i / PageSize);
        }
        MainScript.SizeChatSprite(ListDops.Count);
        RestartCorutines();
    }

    /// <summary>
    /// Sets the layer on the object and every child below it, so culling hides the whole device.
    /// </summary>
    private static void SetLayer(Transform obj, int layer)
    {
        obj.gameObject.layer = layer;
        foreach (Transform child in obj) SetLayer(child, layer);
    }

    // A slider's length is its team's share of the sum of the device's team values.
    private static void ShowKTSmartValues(KTSmart kts)
    {
        // The flag mode shows the highest of the four team values as its health.
        StatisticDataForKTS data = ListStatisticKTS.Find(x => x.KTs_id == kts.DopId);
        if (kts is KTSmart_CaptureTime time)
            ShowSliders(time.ListSliders, data, false, time.FirstCommandTime, time.SecondCommandTime, time.ThirdCommandTime, time.FourthCommandTime);
        else if (kts is KTSmart_CaptureShots shots)
            ShowSliders(shots.ListSliders, data, false, shots.FirstCommandShots, shots.SecondCommandShots, shots.ThirdCommandShots, shots.FourthCommandShots);
        else if (kts is KTSmart_TugOfWar tug)
            ShowSliders(tug.ListSliders, data, true, tug.FirstCommandPercent, tug.SecondCommandPercent);
        else if (kts is KTSmart_CaptureThird third)
            ShowSliders(third.ListSliders, data, false, third.FirstCommandValue, third.SecondCommandValue, third.ThirdCommandValue);
        else if (kts is KTSmart_FlagUp flag)
            flag.CommandHealth.GetComponent<TextMesh>().text = Math.Max(Math.Max(data.Red_Value, data.Blue_Value), Math.Max(data.Yellow_Value, data.Green_Value)).ToString();
    }

    private static void ShowSliders(List<SliderAndType> sliders, StatisticDataForKTS data, bool percent, params GameObject[] texts)
    {
        // total adds up only the teams bound to this device's sliders.
        int total = 0;
        foreach (SliderAndType slider in sliders) total += TeamValue(data, slider.CommandType);
        for (int i = 0; i < sliders.Count; i++)
        {
            int value = TeamValue(data, sliders[i].CommandType);
            // For example, in tug of war with red 30 and blue 10, the total is 40. The shares are
            // 0.75 and 0.25, shown as 75% and 25%, and the sliders' x scale becomes 0.75 and 0.25.
            // A total of 0 gives every slider zero length.
            float share = total > 0 ? (float)value / total : 0f;
            TextMesh text = texts[i].GetComponent<TextMesh>();
            // An unbound slider (ctUNKNOWN) has empty text and a null sprite. Math.Round rounds
            // halves to even, so 12.5 shows as 12%.
            text.text = sliders[i].CommandType == TVOutEnumCommandType.ctUNKNOWN ? String.Empty : percent ? (int)Math.Round(share * 100) + "%" : value.ToString();
            text.color = TeamColor(sliders[i].CommandType);
            sliders[i].Slider.GetComponent<SpriteRenderer>().sprite = SliderSprite(sliders[i].CommandType);
            sliders[i].Slider.transform.localScale = new Vector3(share, 1f, 1f);
        }
    }

    private static int TeamValue(StatisticDataForKTS data, TVOutEnumCommandType team)
    {
        switch (team)
        {
            case TVOutEnumCommandType.ctRed: return data.Red_Value;
            case TVOutEnumCommandType.ctBlue: return data.Blue_Value;
            case TVOutEnumCommandType.ctYellow: return data.Yellow_Value;
            case TVOutEnumCommandType.ctGreen: return data.Green_Value;
        }
        // An unknown team counts as 0, so it adds nothing to the total.
        return 0;
    }

    private static TVOutEnumCommandType TeamByColor(int color_team)
    {
        // The indexes 0 to 3 are mapped to enum values 1 to 4.
        return color_team >= 0 && color_team < 4 ? (TVOutEnumCommandType)(color_team + 1) : TVOutEnumCommandType.ctUNKNOWN;
    }

    private static Color TeamColor(TVOutEnumCommandType team)
    {
        switch (team)
        {
            case TVOutEnumCommandType.ctRed: return ManagerCommands.RedColor;
            case TVOutEnumCommandType.ctBlue: return ManagerCommands.BlueColor;
            case TVOutEnumCommandType.ctYellow: return ManagerCommands.YellowColor;
            case TVOutEnumCommandType.ctGreen: return ManagerCommands.GreenColor;
        }
        // An unknown team is drawn in opaque white.
        return new Color32(255, 255, 255, 255);
    }

    private static Sprite SliderSprite(TVOutEnumCommandType team)
    {
        switch (team)
        {
            case TVOutEnumCommandType.ctRed: return SliderRed;
            case TVOutEnumCommandType.ctBlue: return SliderBlue;
            case TVOutEnumCommandType.ctYellow: return SliderYellow;
            case TVOutEnumCommandType.ctGreen: return SliderGreen;
        }
        // An unknown team gets no slider sprite, so its slider draws nothing.
        return null;
    }
}
