/*
 * Defines a login response contract whose one optional field, tag 1, carries a nested
 * PlayerProto.PlayerMsg as a length-delimited submessage. The field starts null and, with
 * DefaultValue(null), is left off the wire while null, so readers must handle a missing player.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameServerResponseLoginCmd")]
    public class GameServerResponseLoginCmd : IExtensible
    {
        private PlayerProto.PlayerMsg _player_msg = null;
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerProto.PlayerMsg player_msg
        {
            get { return _player_msg; }
            set { _player_msg = value; }
        }

        private IExtension extensionObject;
        public GameServerResponseLoginCmd()
        {
            this.player_msg = null;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
