/*
 * Defines the response to a player lookup: a required nested PlayerProto.PlayerMsg at tag 1 and an
 * optional is_friend flag at tag 2. The flag is omitted when false, so a missing tag 2 reads as
 * not a friend. The player field has no initializer and stays null until assigned or read from
 * data.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseQueryPlayerCmd")]
    public class ResponseQueryPlayerCmd : IExtensible
    {
        private PlayerProto.PlayerMsg _player_msg;
        private bool _is_friend = default(bool);

        private IExtension extensionObject;
        public ResponseQueryPlayerCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerProto.PlayerMsg player_msg
        {
            get { return _player_msg; }
            set { _player_msg = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_friend
        {
            get { return _is_friend; }
            set { _is_friend = value; }
        }
    }
}
