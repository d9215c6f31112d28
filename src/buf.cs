/*
 * Declares two enumerations whose members take implicit consecutive integer values from zero.
 */
using UnityEngine;



/// <summary>
/// Values run from tppTCPState = 0 to tppUpdateLastGameStatistic = 9, so reordering members
/// renumbers them.
/// </summary>
public enum TTypePacketPoll {
    tppTCPState,
    tppUpdatePlayer,
    tppUpdateServerInfo,
    tppUpdateTimer,
    tppUpdatePing,
    tppDebugLog,
    tppUpdateChat,
    tppUpdateSetting,
    tppUpdateStatCommands,
    tppUpdateLastGameStatistic
};

/// <summary>
/// Values run from pspScore = 0 to pspFragov = 11, so inserting a member shifts every later value.
/// </summary>
public enum TPlayerStastisticParam {
    pspScore,
    pspNanesYrona,
    pspPolyhYron,
    pspVistreli,
    pspEfficiency,
    pspAccuracy,
    pspOstatokGizni,
    pspDeaths,
    pspVozgdeniy,
    pspZahvatovKT,
    pspPopadanijBase,
    pspFragov
};
