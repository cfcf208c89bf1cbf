/*
 * A protobuf-net message describing one mail entry. Only id (field 1) is required. item_id,
 * amount, time, type, from_player_id and title are optional, and each defaults to 0 or "".
 * Optional members equal to their default are left out when the message is written. Unknown fields
 * from the stream are kept in the extension object.
 */
using ProtoBuf;
namespace PlayerProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerMailMsg")]
    public class PlayerMailMsg : IExtensible
    {
        private int _id;
        /// <summary>
        /// Required, so protobuf-net always writes it and expects it when reading.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _item_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private int _amount;
        /// <summary>
        /// Encoded as a varint; a negative amount takes 10 bytes.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        private long _time;
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _type;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _from_player_id = string.Empty;
        /// <summary>
        /// Empty strings match the default and are omitted from the output.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"from_player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string from_player_id
        {
            get { return _from_player_id; }
            set { _from_player_id = value; }
        }
        private string _title = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Filled on demand with fields this class does not declare.
        /// </summary>
        private IExtension extensionObject;
        public PlayerMailMsg()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
