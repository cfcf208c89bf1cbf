/*
 * Wraps a goods id in a one-field protobuf message. goods_id is field 1 and required, so it is
 * written even when 0. A value of 300 takes two varint bytes after the tag: 0x08 0xAC 0x02.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestBuyGoodsCmd")]
    public class RequestBuyGoodsCmd : IExtensible
    {
        private int _goods_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }

        private IExtension extensionObject;
        public RequestBuyGoodsCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
