/*
 * Lists item ids and amounts as two parallel repeated fields. Each list is written one element per
 * tag and filled in place while reading, since neither list has a setter.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseAddItemCmd")]
    public class ResponseAddItemCmd : IExtensible
    {
        private readonly List<int> _item_ids = new List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"item_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> item_ids
        {
            get { return _item_ids; }
        }
        private readonly List<int> _amounts = new List<int>();
        /// <summary>
        /// Nothing ties its length to item_ids. An empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"amounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> amounts
        {
            get { return _amounts; }
        }

        private IExtension extensionObject;
        public ResponseAddItemCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
