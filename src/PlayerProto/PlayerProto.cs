/*
 * Declares protobuf-net message contracts for a player record and three of its nested entry types,
 * and turns off documentation, obsolete-member, CLS-compliance and naming warnings until the
 * matching restore at the end. The serializer reads the ProtoContract and ProtoMember attributes
 * to map each property to a numbered wire field. When writing PlayerMsg it emits the scalars and
 * one embedded message per list element, encoding PlayerItemMsg, PlayerCannonMsg and
 * PlayerFriendMsg entries with their own contracts. When reading, it builds each object through a
 * parameterless constructor, so field initializers supply the value of any absent field, and list
 * entries are added to the existing lists. Field numbers the contract does not declare are kept in
 * a per-instance extension object.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace PlayerProto {

    /// <summary>
    /// The contract name is used for schema output only, because the wire carries just the numeric
    /// ProtoMember tags. Renaming a property is therefore harmless, but renumbering one makes data
    /// written earlier decode into the wrong property.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerMsg")]
    public class PlayerMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The deserializer creates instances through this parameterless constructor before it
        /// fills any field. Every initializer below therefore runs first and becomes the value of
        /// any field that the incoming bytes leave out.
        /// </summary>
        public PlayerMsg() {}

        /// <summary>
        /// Optional fields here share one rule. A value equal to the DefaultValue attribute is not
        /// written, and a reader that finds the field missing keeps the initializer. The
        /// initializer and the attribute must stay equal, or a round trip silently changes the
        /// value.
        /// </summary>
        private string _player_id = string.Empty;
        /// <summary>
        /// Strings use the length-delimited wire type, so field 1 gets tag byte 0x0A, which is (1
        /// &lt;&lt; 3) | 2, followed by a length varint and the UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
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
        /// <summary>
        /// TwosComplement writes a plain varint, so values 0 to 127 take one byte. A negative int
        /// is sign-extended to 64 bits and takes ten bytes, where ZigZag encoding would store -1 in
        /// one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        /// <summary>
        /// level is the only PlayerMsg scalar with a non-zero default. For example, level 1 equals
        /// DefaultValue(1), so field 4 is omitted and the reader gets 1 back from this initializer.
        /// Level 0 is written as tag byte 0x20, which is (4 &lt;&lt; 3) | 0, followed by 0x00, so
        /// an explicit zero survives the round trip.
        /// </summary>
        private int _level = 1;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(1)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _live = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"live", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int live
        {
            get { return _live; }
            set { _live = value; }
        }
        /// <summary>
        /// 64-bit fields use the same varint encoding. A non-negative long needs at most nine
        /// bytes, since 63 bits at seven bits per byte round up to nine, and zero matches the
        /// default so it is left out.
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
        /// Like every field here with DefaultValue(0), a stored 0 and a missing field read back
        /// identically, so a reader cannot tell "zero" from "never sent".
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
        /// Field 15 is the highest number whose tag fits in one byte: (15 &lt;&lt; 3) | 0 is 120,
        /// below 128. Every field from 16 up needs a two-byte tag.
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
        /// Lists have no setter and no DefaultValue. The deserializer appends each incoming element
        /// to the list this getter returns, so reading into an instance that already holds entries
        /// adds to them rather than replacing them. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerProto.PlayerItemMsg> _playerItemMsgs = new global::System.Collections.Generic.List<PlayerProto.PlayerItemMsg>();
        /// <summary>
        /// Each element is written as its own length-delimited record with tag (16 &lt;&lt; 3) | 2
        /// = 130, which as a varint is the two bytes 0x82 0x01. Elements are not packed together,
        /// because packing applies only to primitive scalars.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, Name=@"playerItemMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerProto.PlayerItemMsg> playerItemMsgs
        {
            get { return _playerItemMsgs; }
        }

        /// <summary>
        /// Cannon entries are encoded with the PlayerCannonMsg contract below, and they are written
        /// and read back in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerProto.PlayerCannonMsg> _playerCannonMsgs = new global::System.Collections.Generic.List<PlayerProto.PlayerCannonMsg>();
        [global::ProtoBuf.ProtoMember(17, Name=@"playerCannonMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerProto.PlayerCannonMsg> playerCannonMsgs
        {
            get { return _playerCannonMsgs; }
        }

        /// <summary>
        /// Friend entries use the PlayerFriendMsg contract below. That contract carries its own
        /// copies of name, level, score and image fields rather than references to other PlayerMsg
        /// records.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerProto.PlayerFriendMsg> _playerFriendMsgs = new global::System.Collections.Generic.List<PlayerProto.PlayerFriendMsg>();
        [global::ProtoBuf.ProtoMember(18, Name=@"playerFriendMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerProto.PlayerFriendMsg> playerFriendMsgs
        {
            get { return _playerFriendMsgs; }
        }

        /// <summary>
        /// exp takes number 19, after the list fields 16 to 18. Field numbers need not follow
        /// declaration order; they only have to stay unique within the contract.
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
        /// Bools are written as a varint 0 or 1. False matches the default and is omitted, so on
        /// reading an explicit false and an absent field look the same.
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
        private long _register_time = default(long);
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"register_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long register_time
        {
            get { return _register_time; }
            set { _register_time = value; }
        }
        private readonly global::System.Collections.Generic.List<PlayerProto.PlayerMailMsg> _playerMailMsgs = new global::System.Collections.Generic.List<PlayerProto.PlayerMailMsg>();
        [global::ProtoBuf.ProtoMember(26, Name=@"playerMailMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerProto.PlayerMailMsg> playerMailMsgs
        {
            get { return _playerMailMsgs; }
        }

        private readonly global::System.Collections.Generic.List<PlayerProto.PlayerTaskMsg> _playerTaskMsgs = new global::System.Collections.Generic.List<PlayerProto.PlayerTaskMsg>();
        [global::ProtoBuf.ProtoMember(27, Name=@"playerTaskMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerProto.PlayerTaskMsg> playerTaskMsgs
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
        /// <summary>
        /// Like the other optional strings, a value equal to the empty default is left out, and any
        /// other value costs a tag byte, a length varint and its UTF-8 bytes.
        /// </summary>
        private string _head_img = string.Empty;
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"head_img", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string head_img
        {
            get { return _head_img; }
            set { _head_img = value; }
        }
        private string _platform_id = string.Empty;
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"platform_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string platform_id
        {
            get { return _platform_id; }
            set { _platform_id = value; }
        }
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
        /// Stage entries at field 33 also need a two-byte tag: (33 &lt;&lt; 3) | 2 = 266, which as
        /// a varint is 0x8A 0x02.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerProto.PlayerStageMsg> _playerStageMsgs = new global::System.Collections.Generic.List<PlayerProto.PlayerStageMsg>();
        [global::ProtoBuf.ProtoMember(33, Name=@"playerStageMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerProto.PlayerStageMsg> playerStageMsgs
        {
            get { return _playerStageMsgs; }
        }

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
        /// <summary>
        /// Field 36 is the highest number in use, and numbers 1 to 36 are each taken exactly once.
        /// A new field needs a number above 36, since reusing one would make stored data decode
        /// into the wrong property.
        /// </summary>
        private bool _can_get_daily_reward = default(bool);
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"can_get_daily_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool can_get_daily_reward
        {
            get { return _can_get_daily_reward; }
            set { _can_get_daily_reward = value; }
        }
        /// <summary>
        /// Holds wire data for field numbers this contract does not declare. It is filled during
        /// reading and written back on serialization, so fields from a newer schema survive a
        /// read-modify-write cycle. It stays null until first needed.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The serializer calls this explicit interface method. With createIfMissing false it
        /// returns the current object, possibly null; with true it creates an object and stores it
        /// into the field through the ref argument.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Unlike PlayerMsg, the members here have no DefaultValue and are marked IsRequired. Both are
    /// therefore always written, including a zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerCannonMsg")]
    public class PlayerCannonMsg : global::ProtoBuf.IExtensible
    {
        private int _cannon_id;
        /// <summary>
        /// Because the field is always emitted, a cannon_id of 0 still costs two bytes: tag 0x08,
        /// which is (1 &lt;&lt; 3) | 0, and the value byte 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cannon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cannon_id
        {
            get { return _cannon_id; }
            set { _cannon_id = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same shape as PlayerCannonMsg: two required ints that are written on every serialization,
    /// whatever their value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerItemMsg")]
    public class PlayerItemMsg : global::ProtoBuf.IExtensible
    {
        private int _item_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Always written under tag 0x10, so a zero amount appears explicitly in the output. A
        /// negative amount takes ten value bytes under TwosComplement.
        /// </summary>
        private int _amount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// player_id is required and the other fourteen fields are optional with defaults. A friend
    /// entry with only its id set and everything else at default therefore serializes to that one
    /// field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerFriendMsg")]
    public class PlayerFriendMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike the other strings in this file, this one has no initializer, so a new entry holds
        /// null here until it is assigned.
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
        /// <summary>
        /// Field 15 is the last one here, so every tag in PlayerFriendMsg fits in a single byte.
        /// </summary>
        private int _last_daily_score = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"last_daily_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int last_daily_score
        {
            get { return _last_daily_score; }
            set { _last_daily_score = value; }
        }
        /// <summary>
        /// Each class keeps its own extension object. Unknown fields read inside a friend entry
        /// stay with that entry when the enclosing PlayerMsg is written out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
