using UnityEngine;

/// <summary>
/// The arena's extra devices: DOP camera (centre (40, 0), 9 x 6, so two columns and four rows of
/// 4.4 x 1.5 devices), ManagerDop and one prefab per device kind with the children ManagerDop finds.
/// </summary>
public static partial class SceneBuilder
{
    public static Camera DopCamera;

    static partial void BuildDop()
    {
        DopCamera = NewCamera("DOP_Camera", 40f, 0f, 3f);
        DopCamera.aspect = 1.5f;

        GameObject dopGo = Obj("ManagerDop", null, 0f, 0f, false);
        ManagerDop dop = dopGo.AddComponent<ManagerDop>();
        dop.OrigDOP_Camera = DopCamera;
        dop.OrigPrefabKTSmart_CaptureTime = KTSmartPrefab("KTSmart_CaptureTime", 4, "FirstCommandTime", "SecondCommandTime", "ThirdCommandTime", "FourthCommandTime");
        dop.OrigPrefabKTSmart_CaptureShots = KTSmartPrefab("KTSmart_CaptureShots", 4, "FirstCommandShots", "SecondCommandShots", "ThirdCommandShots", "FourthCommandShots");
        dop.OrigPrefabKTSmart_TugOfWar = KTSmartPrefab("KTSmart_TugOfWar", 2, "FirstCommandPercent", "SecondCommandPercent");
        dop.OrigPrefabKTSmart_CaptureThird = KTSmartPrefab("KTSmart_CaptureThird", 3, "FirstCommandValue", "SecondCommandValue", "ThirdCommandValue");
        dop.OrigPrefabKTSmart_FlagUp = KTSmartPrefab("KTSmart_FlagUp", 0, "CommandHealth");
        dop.OrigPrefabMS_ControlPoint = DopPrefab("MS_ControlPoint", new string[0], 0, "DopCrash", "RedPoint", "BluePoint", "YellowPoint", "GreenPoint");
        dop.OrigPrefabMS_Base = DopPrefab("MS_Base", new[] { "Base_Life" }, 0, "Fire", "BangFire");
        dop.OrigPrefabSirius_Base = DopPrefab("Sirius_Base", new[] { "Base_Life" }, 0, "Fire", "BangFire");
        dop.OrigSliderRed = new Sprite("OrigSliderRed");
        dop.OrigSliderBlue = new Sprite("OrigSliderBlue");
        dop.OrigSliderYellow = new Sprite("OrigSliderYellow");
        dop.OrigSliderGreen = new Sprite("OrigSliderGreen");

        // Its Awake only copies its own fields, so it may wake before the scripts Build activates.
        dopGo.SetActive(true);
    }

    // Skin frame, name and mode on the left, value texts in rows (the first ones with a slider
    // beside them) and hidden signs along the bottom.
    static GameObject DopPrefab(string kind, string[] values, int sliders, params string[] signs)
    {
        GameObject prefab = EngineHost.NewPrefab("Prefab" + kind);
        SpriteObj("DopSkin", prefab, 0f, 0f, null).GetComponent<SpriteRenderer>().sprite = new Sprite("DopSkin_" + kind, 4.4f, 1.5f);
        Text("DopName", prefab, -2.1f, 0.55f);
        Text("DopRegimName", prefab, -2.1f, 0.2f);
        string[] order = { "First", "Second", "Third", "Fourth" };
        for (int i = 0; i < values.Length; i++)
        {
            Text(values[i], prefab, -0.2f, 0.55f - 0.35f * i);
            if (i < sliders) SpriteObj(order[i] + "Slider", prefab, 1f, 0.55f - 0.35f * i, null);
        }
        for (int i = 0; i < signs.Length; i++)
            SpriteObj(signs[i], prefab, -2f + 0.45f * i, -0.5f, signs[i]).SetActive(false);
        return prefab;
    }

    static GameObject KTSmartPrefab(string kind, int sliders, params string[] values)
    {
        GameObject prefab = DopPrefab(kind, values, sliders, "DopCrash");
        TextMesh winner = Text("Winner", prefab, -1.4f, -0.5f);
        winner.text = "Winner";
        winner.gameObject.SetActive(false);
        return prefab;
    }
}
