/*
 * Defines a request contract with one required varint field, tag 1, named type. Because IsRequired
 * is true, protobuf-net writes it on every serialization, including when the value is 0.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestReceiveRankRewardCmd")]
    public class RequestReceiveRankRewardCmd : IExtensible
    {
        private int _type;

        private IExtension extensionObject;
        public RequestReceiveRankRewardCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
