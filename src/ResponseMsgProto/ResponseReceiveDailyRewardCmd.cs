/*
 * Reports a daily reward as three optional ints: item_id, amount and cannon_id. Each is dropped at
 * 0, so a reward with only item 2 and amount 10 serializes to 0x08 0x02 0x10 0x0A, and a reader
 * sees cannon_id as 0.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseReceiveDailyRewardCmd")]
    public class ResponseReceiveDailyRewardCmd : IExtensible
    {
        private int _item_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private int _amount;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        private int _cannon_id;
        /// <summary>
        /// Encoded as a field 3 varint with tag byte 0x18. A value of 0 cannot be told apart from
        /// the field being unset.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"cannon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cannon_id
        {
            get { return _cannon_id; }
            set { _cannon_id = value; }
        }

        private IExtension extensionObject;
        public ResponseReceiveDailyRewardCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
