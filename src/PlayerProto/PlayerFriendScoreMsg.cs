/*
 * A protobuf-net message for one friend's score entry. player_id is required, while name, score
 * and rank are optional and fall back to "" or 0. Fields the class does not declare are kept in an
 * extension object so they survive a read and write.
 */
using ProtoBuf;
namespace PlayerProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerFriendScoreMsg")]
    public class PlayerFriendScoreMsg : IExtensible
    {
        /// <summary>
        /// Starts as an empty string, so the required field is never null even before it is set.
        /// </summary>
        private string _player_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private string _name = string.Empty;
        /// <summary>
        /// protobuf-net leaves a non-required member out of the output when it equals this
        /// DefaultValue.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _score;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _rank;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        /// <summary>
        /// Created on demand by Extensible.GetExtensionObject when createIfMissing is true; it
        /// holds unknown fields.
        /// </summary>
        private IExtension extensionObject;
        public PlayerFriendScoreMsg()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
