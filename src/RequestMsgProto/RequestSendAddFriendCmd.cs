/*
 * Defines a request contract holding one required string field, tag 1, written as a
 * length-prefixed UTF-8 value.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestSendAddFriendCmd")]
    public class RequestSendAddFriendCmd : IExtensible
    {
        /// <summary>
        /// Has no initializer, so a new instance holds null until the caller sets to_player_id.
        /// </summary>
        private string _to_player_id;

        private IExtension extensionObject;
        public RequestSendAddFriendCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"to_player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string to_player_id
        {
            get { return _to_player_id; }
            set { _to_player_id = value; }
        }
    }
}
