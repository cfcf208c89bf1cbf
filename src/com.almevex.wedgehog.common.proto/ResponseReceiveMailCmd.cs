/*
 * Reply to RECEIVEMAIL: Game.ReceiveMail adds one ReceiveMailItem per mail taken, in the order the
 * mails were chosen.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace com.almevex.wedgehog.common.proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseReceiveMailCmd")]
    public class ResponseReceiveMailCmd : IExtensible
    {
        /// <summary>
        /// The list is readonly and has only a getter, so serialisation and callers fill this one
        /// list by adding to it; field 1 is repeated, and an empty list writes nothing.
        /// </summary>
        private readonly List<ReceiveMailItem> _receiveMailItems = new List<ReceiveMailItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"receiveMailItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ReceiveMailItem> receiveMailItems
        {
            get { return _receiveMailItems; }
        }

        private IExtension extensionObject;
        public ResponseReceiveMailCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
