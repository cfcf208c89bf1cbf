/*
 * Carries a cannon id in a one-field protobuf message with the same layout as RequestBuyCannonCmd:
 * field 1, required, varint. The two messages cannot be told apart by their own bytes.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestUpgradeCannonCmd")]
    public class RequestUpgradeCannonCmd : IExtensible
    {
        private int _cannon_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"cannon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cannon_id
        {
            get { return _cannon_id; }
            set { _cannon_id = value; }
        }

        private IExtension extensionObject;
        public RequestUpgradeCannonCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
