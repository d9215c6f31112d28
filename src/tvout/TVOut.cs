/*
 * Declares protobuf-net message contracts for player and team statistics and places, game info,
 * display settings, and a group of messages that each embed a TVOutDopInfo. ProtoMember maps each
 * property to a numbered protobuf field, so the tag numbers, not the C# names, form the wire
 * contract; they must stay stable for existing readers. Optional integer fields start at 11111 and
 * optional strings start at "none", with the same value given as DefaultValue. A field equal to
 * its default is therefore left off the wire, and a reader that finds no such field keeps the
 * initializer value. Required fields are written every time, and every class keeps an extension
 * object so unknown fields survive a read and rewrite.
 */
using System.ComponentModel;
using ProtoBuf;

namespace tvout
{
  /// <summary>
  /// Holds one player's counters keyed by player_id, which is tag 1 and required; tags 2 to 13 are
  /// optional ints. For example, if only score is set to 40, then player_id and score are written,
  /// and a reader gets 11111, not 0, for the other eleven counters.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutPlayerStatistic")]
  public class TVOutPlayerStatistic : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has no initializer, so it starts at 0; because the field is required, a 0 id is still
    /// written rather than skipped.
    /// </summary>
    private int _player_id;
    /// <summary>
    /// TwosComplement is the plain varint encoding, so small non-negative values take one or two
    /// bytes while any negative value takes ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    /// <summary>
    /// The field initializer and DefaultValue must hold the same number. If they differed, the
    /// writer would skip values equal to DefaultValue, but a reader missing the field would keep
    /// the initializer, so the value would change across the wire.
    /// </summary>
    private int _score = (int)11111;
    [ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    private int _give_damage = (int)11111;
    [ProtoMember(3, IsRequired = false, Name=@"give_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int give_damage
    {
      get { return _give_damage; }
      set { _give_damage = value; }
    }
    private int _receive_damage = (int)11111;
    [ProtoMember(4, IsRequired = false, Name=@"receive_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int receive_damage
    {
      get { return _receive_damage; }
      set { _receive_damage = value; }
    }
    private int _shots = (int)11111;
    [ProtoMember(5, IsRequired = false, Name=@"shots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int shots
    {
      get { return _shots; }
      set { _shots = value; }
    }
    /// <summary>
    /// Like every counter here, this is an int stored as a varint; any fractional meaning has to be
    /// scaled by the sender and receiver.
    /// </summary>
    private int _efficiency = (int)11111;
    [ProtoMember(6, IsRequired = false, Name=@"efficiency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int efficiency
    {
      get { return _efficiency; }
      set { _efficiency = value; }
    }
    private int _accuracy = (int)11111;
    [ProtoMember(7, IsRequired = false, Name=@"accuracy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int accuracy
    {
      get { return _accuracy; }
      set { _accuracy = value; }
    }
    private int _life = (int)11111;
    [ProtoMember(8, IsRequired = false, Name=@"life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int life
    {
      get { return _life; }
      set { _life = value; }
    }
    private int _deaths = (int)11111;
    [ProtoMember(9, IsRequired = false, Name=@"deaths", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int deaths
    {
      get { return _deaths; }
      set { _deaths = value; }
    }
    private int _respawns = (int)11111;
    [ProtoMember(10, IsRequired = false, Name=@"respawns", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int respawns
    {
      get { return _respawns; }
      set { _respawns = value; }
    }
    private int _captures_cp = (int)11111;
    [ProtoMember(11, IsRequired = false, Name=@"captures_cp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int captures_cp
    {
      get { return _captures_cp; }
      set { _captures_cp = value; }
    }
    private int _hit_in_base = (int)11111;
    [ProtoMember(12, IsRequired = false, Name=@"hit_in_base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int hit_in_base
    {
      get { return _hit_in_base; }
      set { _hit_in_base = value; }
    }
    /// <summary>
    /// This is the highest tag in this message. A new counter needs an unused tag, 14 or above, so
    /// that older readers move it into their extension object instead of misreading it.
    /// </summary>
    private int _fragov = (int)11111;
    [ProtoMember(13, IsRequired = false, Name=@"fragov", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int fragov
    {
      get { return _fragov; }
      set { _fragov = value; }
    }
    /// <summary>
    /// Starts as null and is created only when Extensible.GetExtensionObject asks for it. It holds
    /// fields with tags this class does not declare, so they are written back out when the object
    /// is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through IExtensible.
    /// When createIfMissing is false and nothing is stored, it returns null rather than allocating.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
  }
  
  /// <summary>
  /// Both fields are required, so a place of 0 is sent explicitly, unlike the optional counters in
  /// TVOutPlayerStatistic.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutPlayerPlace")]
  public class TVOutPlayerPlace : global::ProtoBuf.IExtensible
  {
    private int _player_id;
    [ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    /// <summary>
    /// Has no initializer or DefaultValue, so an unset place is written as 0.
    /// </summary>
    private int _place;
    [ProtoMember(2, IsRequired = true, Name=@"place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int place
    {
      get { return _place; }
      set { _place = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Declares no fields of its own, so its serialized form is empty unless extension data was kept
  /// from an earlier read.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutResetPlayerStatistic")]
  public class TVOutResetPlayerStatistic : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only scenariy_name is required; the four team names default to "none" and are omitted when
  /// they still hold it.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutGameInfo")]
  public class TVOutGameInfo : global::ProtoBuf.IExtensible
  {
    private string _scenariy_name;
    /// <summary>
    /// For strings, DataFormat.Default means length-prefixed UTF-8 bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"scenariy_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string scenariy_name
    {
      get { return _scenariy_name; }
      set { _scenariy_name = value; }
    }
    /// <summary>
    /// A team name that is literally "none" is not written and reads back as "none", so it cannot
    /// be told apart from a name that was never set.
    /// </summary>
    private string _command_red_name = "none";
    [ProtoMember(2, IsRequired = false, Name=@"command_red_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("none")]
    public string command_red_name
    {
      get { return _command_red_name; }
      set { _command_red_name = value; }
    }
    private string _command_blue_name = "none";
    [ProtoMember(3, IsRequired = false, Name=@"command_blue_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("none")]
    public string command_blue_name
    {
      get { return _command_blue_name; }
      set { _command_blue_name = value; }
    }
    private string _command_yellow_name = "none";
    [ProtoMember(4, IsRequired = false, Name=@"command_yellow_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("none")]
    public string command_yellow_name
    {
      get { return _command_yellow_name; }
      set { _command_yellow_name = value; }
    }
    /// <summary>
    /// Tags 2 to 5 run red, blue, yellow and green. TVOutDopStatistic uses the same order for its
    /// per-team values.
    /// </summary>
    private string _command_green_name = "none";
    [ProtoMember(5, IsRequired = false, Name=@"command_green_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("none")]
    public string command_green_name
    {
      get { return _command_green_name; }
      set { _command_green_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Keyed by command_type, which is tag 1 and required, followed by three optional counters that
  /// default to 11111.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutCommandStatistic")]
  public class TVOutCommandStatistic : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The enum is written as its underlying int in varint form. An unset field holds the enum's
    /// zero value, and because the field is required, that zero is still written.
    /// </summary>
    private TVOutEnumCommandType _command_type;
    [ProtoMember(1, IsRequired = true, Name=@"command_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumCommandType command_type
    {
      get { return _command_type; }
      set { _command_type = value; }
    }
    private int _score = (int)11111;
    [ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    /// <summary>
    /// Uses the same 11111 default as score, so a team with no value set for this counter still
    /// reads 11111 rather than 0.
    /// </summary>
    private int _count_win_team = (int)11111;
    [ProtoMember(3, IsRequired = false, Name=@"count_win_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int count_win_team
    {
      get { return _count_win_team; }
      set { _count_win_team = value; }
    }
    private int _count_destroy_base = (int)11111;
    [ProtoMember(4, IsRequired = false, Name=@"count_destroy_base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int count_destroy_base
    {
      get { return _count_destroy_base; }
      set { _count_destroy_base = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Unlike TVOutPlayerPlace, place is optional here. A place of 11111 is not sent, while 0 is
  /// sent.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutCommandPlace")]
  public class TVOutCommandPlace : global::ProtoBuf.IExtensible
  {
    private TVOutEnumCommandType _command_type;
    [ProtoMember(1, IsRequired = true, Name=@"command_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumCommandType command_type
    {
      get { return _command_type; }
      set { _command_type = value; }
    }
    private int _place = (int)11111;
    [ProtoMember(2, IsRequired = false, Name=@"place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int place
    {
      get { return _place; }
      set { _place = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// All six fields are required, so every serialized settings message carries all of them,
  /// including zeros and false.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutSettings")]
  public class TVOutSettings : global::ProtoBuf.IExtensible
  {
    private TVOutEnumLanguageType _current_language;
    [ProtoMember(1, IsRequired = true, Name=@"current_language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumLanguageType current_language
    {
      get { return _current_language; }
      set { _current_language = value; }
    }
    /// <summary>
    /// The version is sent as three separate varints. For example, version 2.5.14 is sent as
    /// major_ver 2, minor_ver 5 and release_ver 14, each one byte on the wire.
    /// </summary>
    private int _major_ver;
    [ProtoMember(2, IsRequired = true, Name=@"major_ver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int major_ver
    {
      get { return _major_ver; }
      set { _major_ver = value; }
    }
    private int _minor_ver;
    [ProtoMember(3, IsRequired = true, Name=@"minor_ver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int minor_ver
    {
      get { return _minor_ver; }
      set { _minor_ver = value; }
    }
    private int _release_ver;
    [ProtoMember(4, IsRequired = true, Name=@"release_ver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int release_ver
    {
      get { return _release_ver; }
      set { _release_ver = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default is a varint of 0 or 1. Because it is required, false is
    /// written rather than omitted.
    /// </summary>
    private bool _show_timer;
    [ProtoMember(5, IsRequired = true, Name=@"show_timer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool show_timer
    {
      get { return _show_timer; }
      set { _show_timer = value; }
    }
    /// <summary>
    /// Required, so 0 is sent and read back as 0 instead of being skipped like the optional
    /// counters.
    /// </summary>
    private int _time_auto_change_players;
    [ProtoMember(6, IsRequired = true, Name=@"time_auto_change_players", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time_auto_change_players
    {
      get { return _time_auto_change_players; }
      set { _time_auto_change_players = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries a single required enum. The enum's zero value is written when statistic_view is not
  /// set.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutStatisticView")]
  public class TVOutStatisticView : global::ProtoBuf.IExtensible
  {
    private TVOutEnumStatisticView _statistic_view;
    [ProtoMember(1, IsRequired = true, Name=@"statistic_view", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumStatisticView statistic_view
    {
      get { return _statistic_view; }
      set { _statistic_view = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A single required bool, so both true and false reach the reader.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutShowLastStatistic")]
  public class TVOutShowLastStatistic : global::ProtoBuf.IExtensible
  {
    private bool _showing;
    [ProtoMember(1, IsRequired = true, Name=@"showing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool showing
    {
      get { return _showing; }
      set { _showing = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// An identity pair that is embedded as tag 1 in every message below. Changing its tags or types
  /// changes the wire form of all of them at once.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutDopInfo")]
  public class TVOutDopInfo : global::ProtoBuf.IExtensible
  {
    private int _dop_id;
    [ProtoMember(1, IsRequired = true, Name=@"dop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dop_id
    {
      get { return _dop_id; }
      set { _dop_id = value; }
    }
    private TVOutEnumDopType _dop_type;
    [ProtoMember(2, IsRequired = true, Name=@"dop_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumDopType dop_type
    {
      get { return _dop_type; }
      set { _dop_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// For a nested message, DataFormat.Default means tag 1 holds dop_info as a length-prefixed
  /// sub-message.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutAddKTSmartDop")]
  public class TVOutAddKTSmartDop : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has no initializer, so it stays null until a TVOutDopInfo is assigned or read from the wire.
    /// </summary>
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    private TVOutEnumKTSmartType _ktsmart_type;
    [ProtoMember(2, IsRequired = true, Name=@"ktsmart_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumKTSmartType ktsmart_type
    {
      get { return _ktsmart_type; }
      set { _ktsmart_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Extends the shared dop_info with a sirius_type enum in tag 2 and a base_command in tag 3,
  /// using the same enum as TVOutCommandStatistic.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutAddSiriusDop")]
  public class TVOutAddSiriusDop : global::ProtoBuf.IExtensible
  {
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    private TVOutEnumSiriusType _sirius_type;
    [ProtoMember(2, IsRequired = true, Name=@"sirius_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumSiriusType sirius_type
    {
      get { return _sirius_type; }
      set { _sirius_type = value; }
    }
    private TVOutEnumCommandType _base_command;
    [ProtoMember(3, IsRequired = true, Name=@"base_command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumCommandType base_command
    {
      get { return _base_command; }
      set { _base_command = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Has the same tag layout and value types as TVOutAddSiriusDop, with ms_type in tag 2. The bytes
  /// of the two messages cannot be told apart, so the receiver must learn which type was sent from
  /// outside the message.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutAddMSDop")]
  public class TVOutAddMSDop : global::ProtoBuf.IExtensible
  {
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    private TVOutEnumMSType _ms_type;
    [ProtoMember(2, IsRequired = true, Name=@"ms_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumMSType ms_type
    {
      get { return _ms_type; }
      set { _ms_type = value; }
    }
    private TVOutEnumCommandType _base_command;
    [ProtoMember(3, IsRequired = true, Name=@"base_command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TVOutEnumCommandType base_command
    {
      get { return _base_command; }
      set { _base_command = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds one optional value per team, with tags 2 to 5 in the same red, blue, yellow, green order
  /// as the names in TVOutGameInfo. For example, setting only red_value to 3 writes dop_info and
  /// red_value, and the reader gets 11111 for blue, yellow and green.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutDopStatistic")]
  public class TVOutDopStatistic : global::ProtoBuf.IExtensible
  {
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    private int _red_value = (int)11111;
    [ProtoMember(2, IsRequired = false, Name=@"red_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int red_value
    {
      get { return _red_value; }
      set { _red_value = value; }
    }
    private int _blue_value = (int)11111;
    [ProtoMember(3, IsRequired = false, Name=@"blue_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int blue_value
    {
      get { return _blue_value; }
      set { _blue_value = value; }
    }
    private int _yellow_value = (int)11111;
    [ProtoMember(4, IsRequired = false, Name=@"yellow_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int yellow_value
    {
      get { return _yellow_value; }
      set { _yellow_value = value; }
    }
    private int _green_value = (int)11111;
    [ProtoMember(5, IsRequired = false, Name=@"green_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((int)11111)]
    public int green_value
    {
      get { return _green_value; }
      set { _green_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Pairs the shared dop_info with a required crash_state bool, so false is sent explicitly.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutDopState")]
  public class TVOutDopState : global::ProtoBuf.IExtensible
  {
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    private bool _crash_state;
    [ProtoMember(2, IsRequired = true, Name=@"crash_state", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool crash_state
    {
      get { return _crash_state; }
      set { _crash_state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Stores the team as a plain int rather than the TVOutEnumCommandType used in other messages, so
  /// no enum check applies to it.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutDopCaptureColorTeam")]
  public class TVOutDopCaptureColorTeam : global::ProtoBuf.IExtensible
  {
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    /// <summary>
    /// Required with no initializer, so an unset team is written as 0.
    /// </summary>
    private int _color_team;
    [ProtoMember(2, IsRequired = true, Name=@"color_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int color_team
    {
      get { return _color_team; }
      set { _color_team = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Has the same tags and types as TVOutDopCaptureColorTeam, so these two messages also produce
  /// identical bytes for identical values.
  /// </summary>
  [global::System.Serializable, ProtoContract(Name=@"TVOutDopTeamWiner")]
  public class TVOutDopTeamWiner : global::ProtoBuf.IExtensible
  {
    private TVOutDopInfo _dop_info;
    [ProtoMember(1, IsRequired = true, Name=@"dop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TVOutDopInfo dop_info
    {
      get { return _dop_info; }
      set { _dop_info = value; }
    }
    private int _color_team;
    [ProtoMember(2, IsRequired = true, Name=@"color_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int color_team
    {
      get { return _color_team; }
      set { _color_team = value; }
    }
    /// <summary>
    /// Works like the extension field in every other class here: it keeps unknown tags from a read
    /// so they are written again on the next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
