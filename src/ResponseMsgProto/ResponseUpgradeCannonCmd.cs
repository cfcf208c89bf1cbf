/*
 * Defines the response to a cannon upgrade with the same layout as the purchase response: required
 * gold and diamond varints at tags 1 and 2, and a required nested PlayerProto.PlayerCannonMsg at
 * tag 3. The two ints are written even when 0. The nested message starts null and is set only by
 * the caller or by deserialization, so a reader should check it before use.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseUpgradeCannonCmd")]
    public class ResponseUpgradeCannonCmd : IExtensible
    {
        private int _gold;
        private int _diamond;
        private PlayerProto.PlayerCannonMsg _player_cannon_msg = null;

        private IExtension extensionObject;
        public ResponseUpgradeCannonCmd()
        {
            this.player_cannon_msg = null;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"player_cannon_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerProto.PlayerCannonMsg player_cannon_msg
        {
            get { return _player_cannon_msg; }
            set { _player_cannon_msg = value; }
        }
    }
}
