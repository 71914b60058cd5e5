#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace PlayerProto {

  #region Messages
  /// <summary>
  /// Root player record. Each optional scalar carries a DefaultValue that matches its field
  /// initializer. protobuf-net therefore skips any field still at its default, and a reader that
  /// finds the field absent keeps the initializer's value, so the two must always be changed
  /// together. Collections are serialized as repeated fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerMsg")]
  public class PlayerMsg : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net calls this public parameterless constructor when it builds an instance during
    /// deserialization, so the field initializers below have run before any wire data is applied.
    /// </summary>
    public PlayerMsg() {}
    
    /// <summary>
    /// Starts as an empty string rather than null. Because DefaultValue is "", an empty id is left
    /// out of the serialized bytes entirely.
    /// </summary>
    private string _player_id = string.Empty;
    /// <summary>
    /// Tag 1 is this field's identity on the wire. Renumbering it, or reusing it for a field of
    /// another type, makes bytes written earlier decode into the wrong property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string player_id
    {
      get { return _player_id; }
      // Plain setter with no validation; any string, null included, can be assigned.
      set { _player_id = value; }
    }

    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private int _sex = default(int);
    /// <summary>
    /// TwosComplement writes a plain varint. Small non-negative values such as 0 or 1 take one
    /// byte, but any negative int is sign-extended to 64 bits and costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }

    /// <summary>
    /// Unlike the other counters this starts at 1, so a newly constructed message already reports
    /// level 1.
    /// </summary>
    private int _level = (int)1;
    /// <summary>
    /// DefaultValue 1 matches the initializer. A level of 1 is not written, and a reader that does
    /// not see tag 4 leaves level at 1. A level of 0, by contrast, is written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)1)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// live is an int kept apart from live_time. Its setter accepts any value, including a negative
    /// one, which would cost ten bytes on the wire.
    /// </summary>
    private int _live = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"live", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int live
    {
      get { return _live; }
      set { _live = value; }
    }

    /// <summary>
    /// Stored as a 64-bit long, like the other time fields, and written as a varint, so its byte
    /// length grows with the magnitude of the value.
    /// </summary>
    private long _live_time = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"live_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long live_time
    {
      get { return _live_time; }
      set { _live_time = value; }
    }

    /// <summary>
    /// Plain int with no bounds check. An increment past int.MaxValue wraps to a negative number
    /// under C#'s default unchecked arithmetic, and that value would then be serialized as a
    /// ten-byte varint.
    /// </summary>
    private int _gold = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }

    private int _diamond = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }

    private int _score = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }

    /// <summary>
    /// max_score is a separate stored field. Assigning score does not raise it, so any tracking of
    /// a maximum happens outside this class.
    /// </summary>
    private int _max_score = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"max_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_score
    {
      get { return _max_score; }
      set { _max_score = value; }
    }

    private long _score_time = default(long);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"score_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long score_time
    {
      get { return _score_time; }
      set { _score_time = value; }
    }

    /// <summary>
    /// The three medal counts use consecutive tags 12, 13 and 14 and are independent of one
    /// another.
    /// </summary>
    private int _gold_medal = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"gold_medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold_medal
    {
      get { return _gold_medal; }
      set { _gold_medal = value; }
    }

    private int _silver_medal = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"silver_medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int silver_medal
    {
      get { return _silver_medal; }
      set { _silver_medal = value; }
    }

    private int _cu_medal = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"cu_medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cu_medal
    {
      get { return _cu_medal; }
      set { _cu_medal = value; }
    }

    /// <summary>
    /// cur_cannonId uses tag 15, the last tag that fits in a one-byte field key.
    /// </summary>
    private int _cur_cannonId = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"cur_cannonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cur_cannonId
    {
      get { return _cur_cannonId; }
      set { _cur_cannonId = value; }
    }

    /// <summary>
    /// The list is created once and the field is readonly. Deserialization appends decoded
    /// PlayerItemMsg entries to this existing instance instead of replacing it, so reading into an
    /// object that already holds items adds to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::PlayerProto.PlayerItemMsg> _playerItemMsgs = new global::System.Collections.Generic.List<global::PlayerProto.PlayerItemMsg>();
    /// <summary>
    /// Tags 16 and above need a two-byte field key, against one byte for tags 1 to 15. No
    /// IsRequired or DefaultValue applies to a repeated field, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, Name=@"playerItemMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::PlayerProto.PlayerItemMsg> playerItemMsgs
    {
      // Getter only: callers change the contents through Add, Clear and other list methods, and
      // cannot assign a new list.
      get { return _playerItemMsgs; }
    }
  
    /// <summary>
    /// Same readonly, append-on-read list pattern as playerItemMsgs, holding PlayerCannonMsg
    /// entries under tag 17.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::PlayerProto.PlayerCannonMsg> _playerCannonMsgs = new global::System.Collections.Generic.List<global::PlayerProto.PlayerCannonMsg>();
    [global::ProtoBuf.ProtoMember(17, Name=@"playerCannonMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::PlayerProto.PlayerCannonMsg> playerCannonMsgs
    {
      get { return _playerCannonMsgs; }
    }
  
    /// <summary>
    /// Friend entries under tag 18. Each PlayerFriendMsg carries its own player_id and score
    /// fields, separate from this player's.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::PlayerProto.PlayerFriendMsg> _playerFriendMsgs = new global::System.Collections.Generic.List<global::PlayerProto.PlayerFriendMsg>();
    [global::ProtoBuf.ProtoMember(18, Name=@"playerFriendMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::PlayerProto.PlayerFriendMsg> playerFriendMsgs
    {
      get { return _playerFriendMsgs; }
    }
  
    /// <summary>
    /// exp uses tag 19 although it is declared after the lists at tags 16 to 18. Declaration order
    /// does not decide a field's identity; the tag does.
    /// </summary>
    private int _exp = default(int);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    /// <summary>
    /// A bool at its default of false is omitted from the output, so only a true value takes bytes
    /// on the wire.
    /// </summary>
    private bool _open_live_send = default(bool);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"open_live_send", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool open_live_send
    {
      get { return _open_live_send; }
      set { _open_live_send = value; }
    }

    private long _daily_reward_time = default(long);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"daily_reward_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long daily_reward_time
    {
      get { return _daily_reward_time; }
      set { _daily_reward_time = value; }
    }

    /// <summary>
    /// daily_reward_time, daily_reward_id and can_get_daily_reward (tag 36) are stored separately,
    /// and this class keeps no rule linking the three.
    /// </summary>
    private int _daily_reward_id = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"daily_reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_reward_id
    {
      get { return _daily_reward_id; }
      set { _daily_reward_id = value; }
    }

    private long _week_rank_reward_time = default(long);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"week_rank_reward_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long week_rank_reward_time
    {
      get { return _week_rank_reward_time; }
      set { _week_rank_reward_time = value; }
    }

    private bool _guide_done = default(bool);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"guide_done", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool guide_done
    {
      get { return _guide_done; }
      set { _guide_done = value; }
    }

    /// <summary>
    /// register_time is another long field and, like the rest, is written only when nonzero.
    /// </summary>
    private long _register_time = default(long);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"register_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long register_time
    {
      get { return _register_time; }
      set { _register_time = value; }
    }

    /// <summary>
    /// Tags are not grouped by kind. The lists sit at 16 to 18, 26, 27 and 33 among the scalars,
    /// and 36 is the highest tag in use.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::PlayerProto.PlayerMailMsg> _playerMailMsgs = new global::System.Collections.Generic.List<global::PlayerProto.PlayerMailMsg>();
    [global::ProtoBuf.ProtoMember(26, Name=@"playerMailMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::PlayerProto.PlayerMailMsg> playerMailMsgs
    {
      get { return _playerMailMsgs; }
    }
  
    /// <summary>
    /// Task list under tag 27, with the same readonly, append-on-read behavior as the other
    /// collections.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::PlayerProto.PlayerTaskMsg> _playerTaskMsgs = new global::System.Collections.Generic.List<global::PlayerProto.PlayerTaskMsg>();
    [global::ProtoBuf.ProtoMember(27, Name=@"playerTaskMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::PlayerProto.PlayerTaskMsg> playerTaskMsgs
    {
      get { return _playerTaskMsgs; }
    }
  
    private bool _is_loaded_friends = default(bool);
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"is_loaded_friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_loaded_friends
    {
      get { return _is_loaded_friends; }
      set { _is_loaded_friends = value; }
    }

    private string _head_img = string.Empty;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"head_img", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string head_img
    {
      get { return _head_img; }
      set { _head_img = value; }
    }

    /// <summary>
    /// platform_id and head_img start empty and, with DefaultValue "", are omitted until given
    /// non-empty text.
    /// </summary>
    private string _platform_id = string.Empty;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"platform_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string platform_id
    {
      get { return _platform_id; }
      set { _platform_id = value; }
    }

    /// <summary>
    /// daily_score and daily_score_time sit alongside score and score_time under their own tags, 31
    /// and 32.
    /// </summary>
    private int _daily_score = default(int);
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"daily_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_score
    {
      get { return _daily_score; }
      set { _daily_score = value; }
    }

    private long _daily_score_time = default(long);
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"daily_score_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long daily_score_time
    {
      get { return _daily_score_time; }
      set { _daily_score_time = value; }
    }

    /// <summary>
    /// Stage list under tag 33. Each entry carries chapter_id, stage_id and star.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::PlayerProto.PlayerStageMsg> _playerStageMsgs = new global::System.Collections.Generic.List<global::PlayerProto.PlayerStageMsg>();
    [global::ProtoBuf.ProtoMember(33, Name=@"playerStageMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::PlayerProto.PlayerStageMsg> playerStageMsgs
    {
      get { return _playerStageMsgs; }
    }
  
    /// <summary>
    /// max_chapter_id and max_stage_id are stored independently of playerStageMsgs; nothing in this
    /// class computes them from the list's entries.
    /// </summary>
    private int _max_chapter_id = default(int);
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"max_chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_chapter_id
    {
      get { return _max_chapter_id; }
      set { _max_chapter_id = value; }
    }

    private int _max_stage_id = default(int);
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"max_stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_stage_id
    {
      get { return _max_stage_id; }
      set { _max_stage_id = value; }
    }

    private bool _can_get_daily_reward = default(bool);
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"can_get_daily_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool can_get_daily_reward
    {
      get { return _can_get_daily_reward; }
      set { _can_get_daily_reward = value; }
    }
    /// <summary>
    /// Holds fields read from the wire that have no matching tag in this class. It stays null until
    /// the extension object is first requested with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation. Extensible.GetExtensionObject creates the extension
    /// through the ref field when createIfMissing is true, so unknown fields that were read in are
    /// written back out when this object is serialized again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A cannon entry inside PlayerMsg.playerCannonMsgs. Both fields are required, so protobuf-net
  /// writes them even when they are 0, and neither has a DefaultValue attribute.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerCannonMsg")]
  public class PlayerCannonMsg : global::ProtoBuf.IExtensible {
    public PlayerCannonMsg() {}

    /// <summary>
    /// No initializer, so the int starts at 0. Because the field is required, a 0 here is still
    /// present in the serialized bytes.
    /// </summary>
    private int _cannon_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cannon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cannon_id {
      get { return _cannon_id; }
      set { _cannon_id = value; }
    }

    /// <summary>
    /// A required level with no initializer starts at 0, unlike PlayerMsg.level, which starts at 1.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// An item entry holding an id and a count. Both are required, so an amount of 0 is still written
  /// rather than dropped.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerItemMsg")]
  public class PlayerItemMsg : global::ProtoBuf.IExtensible {
    public PlayerItemMsg() {}

    private int _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id {
      get { return _item_id; }
      set { _item_id = value; }
    }

    private int _amount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int amount {
      get { return _amount; }
      set { _amount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Friend entry inside PlayerMsg.playerFriendMsgs. Only player_id is required; every other field
  /// is optional and omitted while it holds its default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerFriendMsg")]
  public class PlayerFriendMsg : global::ProtoBuf.IExtensible {
    public PlayerFriendMsg() {}
    
    /// <summary>
    /// Unlike the other string fields this has no initializer and starts as null, and as a required
    /// field it has no DefaultValue to fall back on.
    /// </summary>
    private string _player_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }

    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private int _sex = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }

    /// <summary>
    /// Defaults to 0 here, whereas PlayerMsg.level defaults to 1. A friend at level 0 is omitted,
    /// and a friend at level 1 is written.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private int _score = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }

    /// <summary>
    /// last_week_score sits beside score, and last_daily_score beside daily_score. Each has its own
    /// tag, so setting one never changes the other.
    /// </summary>
    private int _last_week_score = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"last_week_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_week_score
    {
      get { return _last_week_score; }
      set { _last_week_score = value; }
    }

    private long _score_time = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"score_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long score_time
    {
      get { return _score_time; }
      set { _score_time = value; }
    }

    private string _head_img = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"head_img", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string head_img
    {
      get { return _head_img; }
      set { _head_img = value; }
    }

    /// <summary>
    /// cannon_id and cannon_level are flat copies of a cannon's data, not a nested PlayerCannonMsg.
    /// </summary>
    private int _cannon_id = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"cannon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cannon_id
    {
      get { return _cannon_id; }
      set { _cannon_id = value; }
    }

    private int _cannon_level = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"cannon_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cannon_level
    {
      get { return _cannon_level; }
      set { _cannon_level = value; }
    }

    /// <summary>
    /// livesend_status and livesend_time are independent optional fields; nothing here ties a
    /// change of status to a time.
    /// </summary>
    private int _livesend_status = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"livesend_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int livesend_status
    {
      get { return _livesend_status; }
      set { _livesend_status = value; }
    }

    private long _livesend_time = default(long);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"livesend_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long livesend_time
    {
      get { return _livesend_time; }
      set { _livesend_time = value; }
    }

    private int _daily_score = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"daily_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_score
    {
      get { return _daily_score; }
      set { _daily_score = value; }
    }

    private long _daily_score_time = default(long);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"daily_score_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long daily_score_time
    {
      get { return _daily_score_time; }
      set { _daily_score_time = value; }
    }

    private int _last_daily_score = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"last_daily_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_daily_score
    {
      get { return _last_daily_score; }
      set { _last_daily_score = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A standalone score entry with a required player_id and score and an optional head_img, name
  /// and rank. Its tag numbers differ from PlayerFriendMsg's, so the two classes cannot read each
  /// other's bytes: tag 2 is score here but name there.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerFriendScoreMsg")]
  public class PlayerFriendScoreMsg : global::ProtoBuf.IExtensible {
    public PlayerFriendScoreMsg() {}
    
    private string _player_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }

    /// <summary>
    /// Required int, so a score of 0 is still written.
    /// </summary>
    private int _score;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }

    private string _head_img = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"head_img", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string head_img
    {
      get { return _head_img; }
      set { _head_img = value; }
    }

    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// rank is optional, so a rank of 0 is left out and reads back as 0.
    /// </summary>
    private int _rank = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Mail entry inside PlayerMsg.playerMailMsgs. Tags 1 to 6 are required and always written;
  /// title, content and is_accepted are optional and dropped while at their defaults.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerMailMsg")]
  public class PlayerMailMsg : global::ProtoBuf.IExtensible {
    public PlayerMailMsg() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// type is a plain required int; this class gives its values no meaning.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Required but not initialized, so from_player_id starts as null until it is set.
    /// </summary>
    private string _from_player_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"from_player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string from_player_id
    {
      get { return _from_player_id; }
      set { _from_player_id = value; }
    }

    private int _item_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }

    private int _amount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }

    /// <summary>
    /// The default(long) initializer has no effect on the output. The field is required, so even a
    /// time of 0 is written.
    /// </summary>
    private long _time = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time
    {
      get { return _time; }
      set { _time = value; }
    }

    private string _title = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }

    private string _content = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    private bool _is_accepted = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"is_accepted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_accepted
    {
      get { return _is_accepted; }
      set { _is_accepted = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Task progress entry inside PlayerMsg.playerTaskMsgs. task_id, progress and is_complete are
  /// required, and time is optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerTaskMsg")]
  public class PlayerTaskMsg : global::ProtoBuf.IExtensible {
    public PlayerTaskMsg() {}
    
    private int _task_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int task_id
    {
      get { return _task_id; }
      set { _task_id = value; }
    }

    private int _progress;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }

    /// <summary>
    /// Required bool, so false is written explicitly, unlike the optional bools in PlayerMsg, which
    /// are left out when false.
    /// </summary>
    private bool _is_complete;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_complete
    {
      get { return _is_complete; }
      set { _is_complete = value; }
    }

    /// <summary>
    /// Optional, so a time of 0 is omitted and a reader sees 0 again.
    /// </summary>
    private long _time = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long time
    {
      get { return _time; }
      set { _time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Stage entry inside PlayerMsg.playerStageMsgs with three required ints, chapter_id, stage_id
  /// and star, all written even when 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerStageMsg")]
  public class PlayerStageMsg : global::ProtoBuf.IExtensible {
    public PlayerStageMsg() {}
    
    private int _chapter_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_id
    {
      get { return _chapter_id; }
      set { _chapter_id = value; }
    }

    private int _stage_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_id
    {
      get { return _stage_id; }
      set { _stage_id = value; }
    }

    private int _star;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    /// <summary>
    /// The same extension holder as the other messages, created on first request and keeping
    /// unrecognized tags for the next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion
  
}

#endregion Designer generated code
