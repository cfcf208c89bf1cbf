/*
 * Names one player by string id in a one-field protobuf message. player_id is required, so it is
 * written as tag 0x0A, then a length, then the UTF-8 bytes, even when it is empty.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestQueryPlayerCmd")]
    public class RequestQueryPlayerCmd : IExtensible
    {
        private string _player_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private IExtension extensionObject;
        public RequestQueryPlayerCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
