/*
 * Declares the enumerations that travel in protobuf messages, with protobuf-net attributes. Each
 * ProtoEnum pins a member to a wire number and a schema name, so the numeric values define what is
 * sent and received, not the order of declaration. Every one except TVOutEnumChatEvent starts with
 * an UNKNOWN member at 0, which is also its C# default. TElementType sits outside the namespace
 * and carries no protobuf attributes.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta; // RTTI

/// <summary>
/// Plain enum with implicit values, etNone 0 through etColor 3, so reordering its members changes
/// those numbers.
/// </summary>
public enum TElementType
{
    etNone,
    etText,
    etImage,
    etColor
};

namespace tvout
{
    /// <summary>
    /// No member has value 0, so a default-initialized TVOutEnumChatEvent holds 0, which matches no
    /// name here.
    /// </summary>
    [ProtoContract(Name = @"TVOutEnumChatEvent")]
    public enum TVOutEnumChatEvent
    {

        /// <summary>
        /// Value sets the number protobuf-net writes and reads, and Name is the label used for the
        /// schema, so the C# identifier can change without affecting either.
        /// </summary>
        [ProtoEnum(Name = @"cheShot", Value = 1)]
        cheShot = 1,

        [ProtoEnum(Name = @"cheKill", Value = 2)]
        cheKill = 2,

        /// <summary>
        /// The four base-shot events follow TVOutEnumCommandType's colour order, each 2 above its
        /// team's value. Example: ctRed 1 pairs with cheShotInBase_Red 3, and ctGreen 4 pairs with
        /// cheShotInBase_Green 6.
        /// </summary>
        [ProtoEnum(Name = @"cheShotInBase_Red", Value = 3)]
        cheShotInBase_Red = 3,

        [ProtoEnum(Name = @"cheShotInBase_Blue", Value = 4)]
        cheShotInBase_Blue = 4,

        [ProtoEnum(Name = @"cheShotInBase_Yellow", Value = 5)]
        cheShotInBase_Yellow = 5,

        [ProtoEnum(Name = @"cheShotInBase_Green", Value = 6)]
        cheShotInBase_Green = 6,

        [ProtoEnum(Name = @"cheCaptureCP", Value = 7)]
        cheCaptureCP = 7,

        [ProtoEnum(Name = @"cheTakeRadiation", Value = 8)]
        cheTakeRadiation = 8,

        [ProtoEnum(Name = @"cheKillRadiation", Value = 9)]
        cheKillRadiation = 9,
    }

    /// <summary>
    /// ctUNKNOWN at 0 is the C# default, so a variable of this type that is never set reads as
    /// unknown.
    /// </summary>
    [ProtoContract(Name = @"TVOutEnumCommandType")]
    public enum TVOutEnumCommandType
    {

        [ProtoEnum(Name = @"ctUNKNOWN", Value = 0)]
        ctUNKNOWN = 0,

        [ProtoEnum(Name = @"ctRed", Value = 1)]
        ctRed = 1,

        [ProtoEnum(Name = @"ctBlue", Value = 2)]
        ctBlue = 2,

        [ProtoEnum(Name = @"ctYellow", Value = 3)]
        ctYellow = 3,

        [ProtoEnum(Name = @"ctGreen", Value = 4)]
        ctGreen = 4,
    }

    /// <summary>
    /// This enum orders the dop kinds KTSmart, MS, Sirius as 1 to 3, while PullMessag orders
    /// AddKTSmart, AddSirius, AddMS as 14 to 16. One cannot be mapped to the other by adding an
    /// offset.
    /// </summary>
    [ProtoContract(Name = @"TVOutEnumDopType")]
    public enum TVOutEnumDopType
    {

        [ProtoEnum(Name = @"dtUNKNOWN", Value = 0)]
        dtUNKNOWN = 0,

        [ProtoEnum(Name = @"dtDopKTSmart", Value = 1)]
        dtDopKTSmart = 1,

        [ProtoEnum(Name = @"dtDopMS", Value = 2)]
        dtDopMS = 2,

        [ProtoEnum(Name = @"dtDopSirius", Value = 3)]
        dtDopSirius = 3,
    }

    [ProtoContract(Name = @"TVOutEnumKTSmartType")]
    public enum TVOutEnumKTSmartType
    {

        [ProtoEnum(Name = @"ktstUNKNOWN", Value = 0)]
        ktstUNKNOWN = 0,

        [ProtoEnum(Name = @"ktstTimeCapture", Value = 1)]
        ktstTimeCapture = 1,

        [ProtoEnum(Name = @"ktstCaptureByShot", Value = 2)]
        ktstCaptureByShot = 2,

        [ProtoEnum(Name = @"ktstTugOfWar", Value = 3)]
        ktstTugOfWar = 3,

        [ProtoEnum(Name = @"ktstThreePerson", Value = 4)]
        ktstThreePerson = 4,

        [ProtoEnum(Name = @"ktstCaptureFlag", Value = 5)]
        ktstCaptureFlag = 5,
    }

    [ProtoContract(Name = @"TVOutEnumLanguageType")]
    public enum TVOutEnumLanguageType
    {

        [ProtoEnum(Name = @"lgLANG_UNKNOWN", Value = 0)]
        lgLANG_UNKNOWN = 0,

        [ProtoEnum(Name = @"lgRUSSIAN", Value = 1)]
        lgRUSSIAN = 1,

        [ProtoEnum(Name = @"lgENGLISH", Value = 2)]
        lgENGLISH = 2,

        [ProtoEnum(Name = @"lgSPANISH", Value = 3)]
        lgSPANISH = 3,

        [ProtoEnum(Name = @"lgFRENCH", Value = 4)]
        lgFRENCH = 4,

        [ProtoEnum(Name = @"lgGERMAN", Value = 5)]
        lgGERMAN = 5,

        [ProtoEnum(Name = @"lgITALY", Value = 6)]
        lgITALY = 6,
    }

    [ProtoContract(Name = @"TVOutEnumMSType")]
    public enum TVOutEnumMSType
    {

        [ProtoEnum(Name = @"mstUNKNOWN", Value = 0)]
        mstUNKNOWN = 0,

        [ProtoEnum(Name = @"mstControlPoint", Value = 1)]
        mstControlPoint = 1,

        [ProtoEnum(Name = @"mstBase", Value = 2)]
        mstBase = 2,
    }

    /// <summary>
    /// The prefixes differ (psUNKNOWN, pcEnabled, pcDisable), and each Name repeats its identifier
    /// exactly.
    /// </summary>
    [ProtoContract(Name = @"TVOutEnumPlayerState")]
    public enum TVOutEnumPlayerState
    {

        [ProtoEnum(Name = @"psUNKNOWN", Value = 0)]
        psUNKNOWN = 0,

        [ProtoEnum(Name = @"pcEnabled", Value = 1)]
        pcEnabled = 1,

        [ProtoEnum(Name = @"pcDisable", Value = 2)]
        pcDisable = 2,
    }

    [ProtoContract(Name = @"TVOutEnumSiriusType")]
    public enum TVOutEnumSiriusType
    {

        [ProtoEnum(Name = @"sirtUNKNOWN", Value = 0)]
        sirtUNKNOWN = 0,

        [ProtoEnum(Name = @"sirtBase", Value = 1)]
        sirtBase = 1,
    }

    /// <summary>
    /// sgStartWithChatClear has its own value 4, so code that compares only against sgStart will
    /// not match it.
    /// </summary>
    [ProtoContract(Name = @"TVOutEnumStateGame")]
    public enum TVOutEnumStateGame
    {

        [ProtoEnum(Name = @"sgUNKNOWN", Value = 0)]
        sgUNKNOWN = 0,

        [ProtoEnum(Name = @"sgStart", Value = 1)]
        sgStart = 1,

        [ProtoEnum(Name = @"sgStop", Value = 2)]
        sgStop = 2,

        [ProtoEnum(Name = @"sgPause", Value = 3)]
        sgPause = 3,

        [ProtoEnum(Name = @"sgStartWithChatClear", Value = 4)]
        sgStartWithChatClear = 4,
    }

    [ProtoContract(Name = @"TVOutEnumStatisticView")]
    public enum TVOutEnumStatisticView
    {

        [ProtoEnum(Name = @"stUNKNOWN", Value = 0)]
        stUNKNOWN = 0,

        [ProtoEnum(Name = @"stTile", Value = 1)]
        stTile = 1,

        [ProtoEnum(Name = @"stTable", Value = 2)]
        stTable = 2,
    }
}
