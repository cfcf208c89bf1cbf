/*
 * Defines a request contract with one required varint field, id at tag 1. Being required, it is
 * always written, so an id of 0 still appears on the wire.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestReceiveRewardCmd")]
    public class RequestReceiveRewardCmd : IExtensible
    {
        private int _id;

        private IExtension extensionObject;
        public RequestReceiveRewardCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
