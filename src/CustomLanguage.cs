/*
 * Holds the on-screen labels of the interface in six languages and picks one set by a language
 * enum. CustomLanguage declares the labels as string properties, and its Init fills them with a
 * placeholder. Each language subclass overrides Init, calls the base first, and then assigns its
 * own text to every property. ManagerLanguage builds one instance per language, InitLanguage fills
 * them all, and ParamLang returns the shared instance for a requested language. Labels stay null
 * until InitLanguage, or the chosen instance's own Init, has run, because all constructors are
 * empty.
 */
using UnityEngine;

/// <summary>
/// Base of the language sets. Used directly, it only ever reports placeholders, since its Init
/// assigns nothing else.
/// </summary>
public class CustomLanguage
{
    /// <summary>
    /// Each field backs the property of like name.
    /// </summary>
    private string fScoreName;
    private string fVersionTvOutName;
    private string fVersionArenaName;
    private string fPlayerName;
    private string fPlayerNameHeader;
    private string fPlayerFragsHeader;
    private string fPlayerScoreHeader;
    private string fPlayerShotsHeader;
    private string fPlayerHitsHeader;
    private string fPlayerAccuracyHeader;
    private string fPlayerCapturesHeader;
    private string fPlayerHitsTakenHeader;
    private string fPlayerDeathsHeader;
    private string fPlayerEfficiencyHeader;
    private string fScoreText;
    private string fTimeKT;
    private string fAccuracy;
    private string fCommand;
    private string fMS;
    private string fSirius;
    private string fKTSmart;
    private string fBase;
    private string fControlPoint;
    private string fCaptureTime;
    private string fCaptureShots;
    private string fCaptureThird;
    private string fTugOfWar;
    private string fFlagUp;

    /// <summary>
    /// Each property is a plain read-write pass-through to its field. The setters let subclasses
    /// fill the labels. They also let any caller replace a label at run time, and every later user
    /// of that instance then sees the change, because ManagerLanguage hands out shared objects.
    /// </summary>
    public string ScoreName { get => fScoreName; set => fScoreName = value; }
    public string VersionTvOutName { get => fVersionTvOutName; set => fVersionTvOutName = value; }
    public string VersionArenaName { get => fVersionArenaName; set => fVersionArenaName = value; }
    public string PlayerName { get => fPlayerName; set => fPlayerName = value; }
    public string PlayerNameHeader { get => fPlayerNameHeader; set => fPlayerNameHeader = value; }
    public string PlayerFragsHeader { get => fPlayerFragsHeader; set => fPlayerFragsHeader = value; }
    public string PlayerScoreHeader { get => fPlayerScoreHeader; set => fPlayerScoreHeader = value; }
    public string PlayerShotsHeader { get => fPlayerShotsHeader; set => fPlayerShotsHeader = value; }
    public string PlayerHitsHeader { get => fPlayerHitsHeader; set => fPlayerHitsHeader = value; }
    public string PlayerAccuracyHeader { get => fPlayerAccuracyHeader; set => fPlayerAccuracyHeader = value; }
    public string PlayerCapturesHeader { get => fPlayerCapturesHeader; set => fPlayerCapturesHeader = value; }
    public string PlayerHitsTakenHeader { get => fPlayerHitsTakenHeader; set => fPlayerHitsTakenHeader = value; }
    public string PlayerDeathsHeader { get => fPlayerDeathsHeader; set => fPlayerDeathsHeader = value; }
    public string PlayerEfficiencyHeader { get => fPlayerEfficiencyHeader; set => fPlayerEfficiencyHeader = value; }

    /// <summary>
    /// From here on the properties are shorter words and caption texts. Several translations hold
    /// "\n", so the caption breaks across two or three lines where it is drawn.
    /// </summary>
    public string ScoreText { get => fScoreText; set => fScoreText = value; }
    public string TimeKT { get => fTimeKT; set => fTimeKT = value; }
    public string Accuracy { get => fAccuracy; set => fAccuracy = value; }
    public string Command { get => fCommand; set => fCommand = value; }
    public string MS { get => fMS; set => fMS = value; }
    public string Sirius { get => fSirius; set => fSirius = value; }
    public string KTSmart { get => fKTSmart; set => fKTSmart = value; }
    public string Base { get => fBase; set => fBase = value; }
    public string ControlPoint { get => fControlPoint; set => fControlPoint = value; }
    public string CaptureTime { get => fCaptureTime; set => fCaptureTime = value; }
    public string CaptureShots { get => fCaptureShots; set => fCaptureShots = value; }
    public string CaptureThird { get => fCaptureThird; set => fCaptureThird = value; }
    public string TugOfWar { get => fTugOfWar; set => fTugOfWar = value; }
    public string FlagUp { get => fFlagUp; set => fFlagUp = value; }

    /// <summary>
    /// Resets all 28 fields to "no init". A property that an override leaves unassigned then reads
    /// this marker instead of null.
    /// </summary>
    public virtual void Init()
    {
        fScoreName = "no init";
        fVersionTvOutName = "no init";
        fVersionArenaName = "no init";
        fPlayerName =  " no init";
        fPlayerNameHeader = "no init";
        fPlayerFragsHeader = "no init";
        fPlayerScoreHeader = "no init";
        fPlayerShotsHeader = "no init";
        fPlayerHitsHeader = "no init";
        fPlayerAccuracyHeader = "no init";
        fPlayerCapturesHeader = "no init";
        fPlayerHitsTakenHeader = "no init";
        fPlayerDeathsHeader = "no init";
        fPlayerEfficiencyHeader = "no init";
        fScoreText = "no init";
        fTimeKT = "no init"; 
        fAccuracy = "no init"; 
        fCommand = "no init";
        fMS = "no init";
        fSirius = "no init";
        fKTSmart = "no init"; 
        fBase = "no init"; 
        fControlPoint = "no init"; 
        fCaptureTime = "no init"; 
        fCaptureShots = "no init"; 
        fCaptureThird = "no init"; 
        fTugOfWar = "no init"; 
        fFlagUp = "no init"; 
    }
}

/// <summary>
/// Russian labels. Like every language class, its constructor sets nothing, so the properties are
/// null until Init.
/// </summary>
public class RUSLanguage : CustomLanguage
{
    public RUSLanguage()
    {

    }

    public override void Init()
    {
        // The base reset must come first: every assignment below overwrites one placeholder, and
        // calling base.Init after them would wipe the whole set back to "no init".
        base.Init();

        this.ScoreName = "Очки:";
        this.VersionTvOutName = "Версия TV-out:";
        this.VersionArenaName = "Версия Arena:";
        this.PlayerName  = "Игрок";
        this.PlayerNameHeader = "Игрок";
        this.PlayerFragsHeader = "Фраги";
        this.PlayerScoreHeader = "Очки";
        this.PlayerShotsHeader = "Выстрелы";
        // A "\n" splits a header over two lines, as in the hits-taken header below.
        this.PlayerHitsHeader = "Урон\nнанес";
        this.PlayerAccuracyHeader = "Точность";
        this.PlayerCapturesHeader = "Захваты";
        this.PlayerHitsTakenHeader = "Урон\nполучил";
        this.PlayerDeathsHeader = "Смертей";
        this.PlayerEfficiencyHeader = "Эффективность";
        this.ScoreText = "очков";
        this.TimeKT = "очки КТ";
        this.Accuracy = "точность";
        this.Command = "Команда"; 
        this.MS = "МС";
        this.Sirius = "Сириус";
        this.KTSmart = "СмартКТ"; 
        this.Base = "База"; 
        // Game-mode captions use one "\n" per line break. Every subclass assigns the same 28
        // properties, so no placeholder survives in any of the six languages.
        this.ControlPoint = "Контрольная\nточка";
        this.CaptureTime = "Захват\nна\nвремя"; 
        this.CaptureShots = "Захват\nвыстрелами"; 
        this.CaptureThird = "Тройной\nзахват"; 
        this.TugOfWar = "Перетягивание\nканата"; 
        this.FlagUp = "Поднятие\nфлага"; 
    }
}

/// <summary>
/// English labels. ParamLang also returns this set for any language value it does not match.
/// </summary>
public class ENGLanguage : CustomLanguage
{
    public ENGLanguage()
    {

    }

    public override void Init()
    {
        // Same order as in the other languages: the reset, then all 28 assignments. Running Init
        // again restores these texts after any change made through the setters.
        base.Init();

        this.ScoreName = "Scores:";
        this.VersionTvOutName = "Version TV-out:";
        this.VersionArenaName = "Version Arena:";
        this.PlayerName  = "Player";
        this.PlayerNameHeader = "Player";
        this.PlayerFragsHeader = "Frags";
        this.PlayerScoreHeader = "Score";
        this.PlayerShotsHeader = "Shots";
        this.PlayerHitsHeader = "Hits";
        this.PlayerAccuracyHeader = "Accuracy";
        this.PlayerCapturesHeader = "Captures";
        this.PlayerHitsTakenHeader = "Hits taken";
        this.PlayerDeathsHeader = "Deaths";
        this.PlayerEfficiencyHeader = "Efficiency";
        this.ScoreText = "score";
        this.TimeKT = "DB points";
        this.Accuracy = "accuracy";
        this.Command = "Command";
        this.MS = "MS";
        this.Sirius = "Sirius";
        this.KTSmart = "DBs";
        this.Base = "Base";
        this.ControlPoint = "Domination\nbox"; 
        this.CaptureTime = "Capture\nby\ntime";
        this.CaptureShots = "Capture\nby\nshots";
        this.CaptureThird = "Triple\nCapture"; 
        this.TugOfWar = "Tug\nof\nwar"; 
        this.FlagUp = "Raise\nthe\nflag";
    }
}

/// <summary>
/// Spanish labels, filled the same way. Some entries, such as the shots header, keep the English
/// word.
/// </summary>
public class ESPLanguage : CustomLanguage
{
    public ESPLanguage()
    {

    }

    public override void Init()
    {
        base.Init();

        this.ScoreName = "Puntos:";
        this.VersionTvOutName = "Versión TV-out:";
        this.VersionArenaName = "Versión Arena:";
        this.PlayerName  = "Jugador";
        this.PlayerNameHeader = "Jugador";
        this.PlayerFragsHeader = "Frags";
        this.PlayerScoreHeader = "Puntos";
        this.PlayerShotsHeader = "Shots";
        this.PlayerHitsHeader = "Ataques";
        this.PlayerAccuracyHeader = "Exactitud";
        this.PlayerCapturesHeader = "Capturas";
        this.PlayerHitsTakenHeader = "Derrotas";
        this.PlayerDeathsHeader = "Muertes";
        this.PlayerEfficiencyHeader = "Eficacia"; 
        this.ScoreText = "puntos";
        this.TimeKT = "puntos PC";
        this.Accuracy = "exactitud";
        this.Command = "Equipo";
        this.MS = "MS";
        this.Sirius = "Sirius";
        this.KTSmart = "PCs";
        this.Base = "Baza"; 
        this.ControlPoint = "Checkpoint";
        this.CaptureTime = "Captura\nen\ntiempo";
        this.CaptureShots = "Disparos\nde\ncaptura";
        this.CaptureThird = "Triple\ncaptura"; 
        this.TugOfWar = "Tira\ny\nafloja"; 
        this.FlagUp = "Izar\nla\nbandera";
    }
}

/// <summary>
/// French labels; the same 28 properties as in the other sets are assigned after the base reset.
/// </summary>
public class FRLanguage : CustomLanguage
{
    public FRLanguage()
    {

    }

    public override void Init()
    {
        base.Init();

        this.ScoreName = "Comptoir:";
        this.VersionTvOutName = "Version TV-out:";
        this.VersionArenaName = "Version Arena:";
        this.PlayerName  = "Joueur";
        this.PlayerNameHeader = "Joueur";
        this.PlayerFragsHeader = "Frags";
        this.PlayerScoreHeader = "Points";
        this.PlayerShotsHeader = "Coups";
        this.PlayerHitsHeader = "Attaques";
        this.PlayerAccuracyHeader = "Précision";
        this.PlayerCapturesHeader = "Captures";
        this.PlayerHitsTakenHeader = "Défaites";
        this.PlayerDeathsHeader = "Décès";
        this.PlayerEfficiencyHeader = "Efficacité"; 
        this.ScoreText = "points";
        this.TimeKT = "points PC";
        this.Accuracy = "précision";
        this.Command = "Équipe";
        this.MS = "MS";
        this.Sirius = "Sirius";
        this.KTSmart = "PCs";
        this.Base = "Baza"; 
        this.ControlPoint = "Point\nde\ncontrole";
        this.CaptureTime = "Capture\nde\ntemps"; 
        this.CaptureShots = "Capture\nde\ncapture";
        this.CaptureThird = "Triple\ncapture"; 
        this.TugOfWar = "Tir\nla\ncorde"; 
        this.FlagUp = "Lever\nle\ndrapeau";
    }
}

/// <summary>
/// German labels. Captions such as the control-point one contain no "\n", so they are drawn on one
/// line.
/// </summary>
public class DEULanguage : CustomLanguage
{
    public DEULanguage()
    {

    }

    public override void Init()
    {
        base.Init();

        this.ScoreName = "Zähler:";
        this.VersionTvOutName = "Version TV-out:";
        this.VersionArenaName = "Version Arena:";
        this.PlayerName  = "Spieler";
        this.PlayerNameHeader = "Spieler";
        this.PlayerFragsHeader = "Frags";
        this.PlayerScoreHeader = "Partitur";
        this.PlayerShotsHeader = "Schüsse";
        this.PlayerHitsHeader = "Angriffe";
        this.PlayerAccuracyHeader = "Genauigkeit";
        this.PlayerCapturesHeader = "Erfasst";
        this.PlayerHitsTakenHeader = "Niederlagen";
        this.PlayerDeathsHeader = "Todesfälle";
        this.PlayerEfficiencyHeader = "Effektivität"; 
        this.ScoreText = "partitur";
        this.TimeKT = "KP-punkte";
        this.Accuracy = "genauigkeit";
        this.Command = "Team";
        this.MS = "MS";
        this.Sirius = "Sirius";
        this.KTSmart = "KPs";
        this.Base = "Baza";
        this.ControlPoint = "Kontrollpunkt";
        this.CaptureTime = "Capture\nauf\nZeit";
        this.CaptureShots = "Capture\nAufnahmen";
        this.CaptureThird = "Triple\ngrip";
        this.TugOfWar = "Seil\nziehen";
        this.FlagUp = "Anhebung\nder\nFlagge";
    }
}

/// <summary>
/// Italian labels, returned for lgITALY.
/// </summary>
public class ITLLanguage : CustomLanguage
{
    public ITLLanguage()
    {

    }

    public override void Init()
    {
        base.Init();

        this.ScoreName = "Punteggi:";
        this.VersionTvOutName = "Versione TV-out:";
        this.VersionArenaName = "Versione Arena:";
        this.PlayerName  = "Giocatore";
        this.PlayerNameHeader = "Giocatore";
        this.PlayerFragsHeader = "Frags";
        this.PlayerScoreHeader = "Punteggi";
        this.PlayerShotsHeader = "Scatti";
        this.PlayerHitsHeader = "Colpi";
        this.PlayerAccuracyHeader = "Accuratezza";
        this.PlayerCapturesHeader = "Grips";
        this.PlayerHitsTakenHeader = "Hits presi";
        this.PlayerDeathsHeader = "Morti";
        this.PlayerEfficiencyHeader = "Efficacia"; 
        this.ScoreText = "punti";
        this.TimeKT = "punti PC";
        this.Accuracy = "accuratezza";
        this.Command = "Squadra"; 
        this.MS = "MS";
        this.Sirius = "Sirius";
        this.KTSmart = "CPs";
        this.Base = "Base";
        this.ControlPoint = "Punto\ndi\nControllo";
        this.CaptureTime = "Cattura\na\nTempo";
        this.CaptureShots = "Cattura\na\nColpi";
        this.CaptureThird = "Per\ntre\npersone";
        this.TugOfWar = "Tiro\nalla\nfune"; 
        this.FlagUp = "Cattura\nla\nBandiera";
    }
}

/// <summary>
/// Creates all six language objects together with the manager and keeps them for its lifetime.
/// ParamLang returns these same instances, not copies, so a change to one is seen by every holder.
/// </summary>
public class ManagerLanguage
{
    RUSLanguage RUSLang  = new RUSLanguage();
    ENGLanguage ENGLang  = new ENGLanguage();
    ESPLanguage ESPLang  = new ESPLanguage();
    FRLanguage  FRLang   = new FRLanguage();
    DEULanguage DEULang  = new DEULanguage();
    ITLLanguage ITLLang  = new ITLLanguage();

    /// <summary>
    /// Must run before any label is read; until then ParamLang returns instances whose properties
    /// are null. Running it again is harmless and restores each set to its built-in text.
    /// </summary>
    public void InitLanguage()
    {
        RUSLang.Init();
        ENGLang.Init();
        ESPLang.Init();
        FRLang.Init();
        DEULang.Init();
        ITLLang.Init();
    }

    /// <summary>
    /// Maps the enum to a language object through a chain of comparisons: lgGERMAN returns the
    /// German set, and lgITALY the Italian one.
    /// </summary>
    public CustomLanguage ParamLang(tvout.TVOutEnumLanguageType ALang)
    {
        if (ALang == tvout.TVOutEnumLanguageType.lgRUSSIAN) return RUSLang;
        else if (ALang == tvout.TVOutEnumLanguageType.lgSPANISH) return ESPLang;
        else if (ALang == tvout.TVOutEnumLanguageType.lgENGLISH) return ENGLang;
        else if (ALang == tvout.TVOutEnumLanguageType.lgFRENCH)  return FRLang;
        else if (ALang == tvout.TVOutEnumLanguageType.lgGERMAN)  return DEULang;
        else if (ALang == tvout.TVOutEnumLanguageType.lgITALY)   return ITLLang;

        // Any value not matched above falls back to English.
        return ENGLang;
    }
}
