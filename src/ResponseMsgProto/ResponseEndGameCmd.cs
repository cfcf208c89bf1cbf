/*
 * Defines the end-of-game response: twelve optional scalar fields covering score results, level
 * and experience, gold, stage and star, plus two repeated submessage lists for friend scores and
 * reward items. Each scalar starts at false or 0, equal to its DefaultValue, so only non-default
 * values go on the wire and missing ones read back as false or 0. The lists are readonly, never
 * null, and start empty.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseEndGameCmd")]
    public class ResponseEndGameCmd : IExtensible
    {
        /// <summary>
        /// Backing fields are grouped here and their properties follow. Tags run 1–7 for the first
        /// seven fields and 10–14 for the remaining five, with 8 and 9 taken by the two lists.
        /// </summary>
        private bool _is_historymaxscore;
        private bool _is_weekmaxscore;
        private int _score;
        private int _level;
        private bool _is_upgrade;
        private int _gold;
        private int _exp;
        private int _add_exp;
        private int _precent;
        private bool _is_dailymaxscore;
        private int _stage_id;
        private int _star;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 8, repeated: each PlayerFriendScoreMsg is written as its own length-delimited entry
        /// under the same tag, and deserialization appends to this instance. An empty list writes
        /// nothing and reads back empty.
        /// </summary>
        private readonly List<PlayerProto.PlayerFriendScoreMsg> _player_friend_score_msgs = new List<PlayerProto.PlayerFriendScoreMsg>();
        [global::ProtoBuf.ProtoMember(8, Name = @"player_friend_score_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerFriendScoreMsg> player_friend_score_msgs
        {
            get { return _player_friend_score_msgs; }
        }

        /// <summary>
        /// Tag 9, encoded the same way as the friend score list; a result with no reward items
        /// leaves it empty rather than null.
        /// </summary>
        private readonly List<PlayerProto.PlayerItemMsg> _reward_item_msgs = new List<PlayerProto.PlayerItemMsg>();
        [global::ProtoBuf.ProtoMember(9, Name = @"reward_item_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerItemMsg> reward_item_msgs
        {
            get { return _reward_item_msgs; }
        }

        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"is_historymaxscore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_historymaxscore
        {
            get { return _is_historymaxscore; }
            set { _is_historymaxscore = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_weekmaxscore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_weekmaxscore
        {
            get { return _is_weekmaxscore; }
            set { _is_weekmaxscore = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"is_upgrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_upgrade
        {
            get { return _is_upgrade; }
            set { _is_upgrade = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        /// <summary>
        /// add_exp at tag 10 and exp at tag 7 are separate fields, and nothing in this class keeps
        /// one consistent with the other.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"add_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int add_exp
        {
            get { return _add_exp; }
            set { _add_exp = value; }
        }
        /// <summary>
        /// The name precent is used as written. It is one plain varint at tag 11 with no range
        /// check here, so any int, including a negative one, round-trips unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"precent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int precent
        {
            get { return _precent; }
            set { _precent = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"is_dailymaxscore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_dailymaxscore
        {
            get { return _is_dailymaxscore; }
            set { _is_dailymaxscore = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stage_id
        {
            get { return _stage_id; }
            set { _stage_id = value; }
        }
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        /// <summary>
        /// Sets each scalar to the value it already holds by default; a field the incoming data
        /// omits keeps this value after deserialization.
        /// </summary>
        public ResponseEndGameCmd()
        {
            this.is_historymaxscore = false;
            this.is_weekmaxscore = false;
            this.score = default(int);
            this.level = default(int);
            this.is_upgrade = false;
            this.gold = default(int);
            this.exp = default(int);
            this.add_exp = 0;
            this.precent = 0;
            this.is_dailymaxscore = false;
            this.stage_id = default(int);
            this.star = default(int);
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
