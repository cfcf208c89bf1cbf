/*
 * Defines a request contract with no declared fields; its encoded form is empty, and unknown
 * incoming fields are held in extensionObject.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestReceiveDailyRewardCmd")]
    public class RequestReceiveDailyRewardCmd : IExtensible
    {

        private IExtension extensionObject;
        public RequestReceiveDailyRewardCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
