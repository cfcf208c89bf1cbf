/*
 * Names a target player by string id in a one-field protobuf message. to_player_id is required, so
 * it is always written. It starts as string.Empty, so a fresh instance does not hand out null.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestSendLiveCmd")]
    public class RequestSendLiveCmd : IExtensible
    {
        private string _to_player_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"to_player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string to_player_id
        {
            get { return _to_player_id; }
            set { _to_player_id = value; }
        }

        private IExtension extensionObject;
        public RequestSendLiveCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
