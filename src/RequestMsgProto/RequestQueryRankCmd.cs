/*
 * Defines a request contract with no fields of its own, so it serializes to an empty body; any
 * unknown fields that are read are kept in extensionObject.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestQueryRankCmd")]
    public class RequestQueryRankCmd : IExtensible
    {

        private IExtension extensionObject;
        public RequestQueryRankCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
