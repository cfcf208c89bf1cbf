/*
 * Reports a gold amount in a one-field protobuf message. gold is optional and dropped at 0, so a
 * zero reward serializes to no bytes at all, while a value of 100 becomes 0x08 0x64.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseReceiveRankRewardCmd")]
    public class ResponseReceiveRankRewardCmd : IExtensible
    {
        private int _gold;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        private IExtension extensionObject;
        public ResponseReceiveRankRewardCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
