/*
 * One item handed back when a mail is taken, serialised by protobuf-net with two required fields.
 * Game.ReceiveMail adds one per mail and gives item_id -1 for a friend request.
 */
using ProtoBuf;
namespace com.almevex.wedgehog.common.proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ReceiveMailItem")]
    public class ReceiveMailItem : IExtensible
    {
        private int _item_id;
        /// <summary>
        /// TwosComplement is plain varint encoding, so a negative id such as -1 takes ten bytes on
        /// the wire.
        /// </summary>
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

        private IExtension extensionObject;
        public ReceiveMailItem()
        {
        }

        /// <summary>
        /// Unknown fields read from the wire are kept in extensionObject, which is made only when
        /// createIfMissing asks for it.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
