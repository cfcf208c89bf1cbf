/*
 * Defines the response to a goods purchase with five required varint fields (item_id, amount,
 * gold, diamond and live at tags 1–5) and two optional ones. The required ints are written on
 * every serialization, even at 0. The optional live_time and playerItem_msg start at 0 and null,
 * match their DefaultValue, and are left off the wire at those values.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseBuyGoodsCmd")]
    public class ResponseBuyGoodsCmd : IExtensible
    {
        private int _item_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private int _amount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        private int _gold;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        private int _diamond;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        private int _live;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"live", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int live
        {
            get { return _live; }
            set { _live = value; }
        }
        /// <summary>
        /// A 64-bit varint that is omitted when 0, so a reader cannot tell an explicit 0 from a
        /// missing tag 6.
        /// </summary>
        private long _live_time = default(long);
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"live_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long live_time
        {
            get { return _live_time; }
            set { _live_time = value; }
        }
        /// <summary>
        /// A nested submessage at tag 7; when null it is not written, and a reply without tag 7
        /// leaves it null, so callers must check it before reading its members.
        /// </summary>
        private PlayerProto.PlayerItemMsg _playerItem_msg = null;
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"playerItem_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerProto.PlayerItemMsg playerItem_msg
        {
            get { return _playerItem_msg; }
            set { _playerItem_msg = value; }
        }

        private IExtension extensionObject;
        public ResponseBuyGoodsCmd()
        {
            // Restates the field initializers; because the constructor runs before fields are
            // read, any field the incoming data lacks keeps the value set here.
            this.live_time = 0;
            this.playerItem_msg = null;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
