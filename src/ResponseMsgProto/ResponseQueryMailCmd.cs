/*
 * Defines a mail query response holding one repeated field, tag 1, of PlayerProto.PlayerMailMsg
 * entries. The list is created with the object and filled in place, so an empty mailbox yields an
 * empty list, not null.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseQueryMailCmd")]
    public class ResponseQueryMailCmd : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<PlayerProto.PlayerMailMsg> _playerMailMsgs = new List<PlayerProto.PlayerMailMsg>();
        [global::ProtoBuf.ProtoMember(1, Name = @"playerMailMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerMailMsg> playerMailMsgs
        {
            get { return _playerMailMsgs; }
        }

        public ResponseQueryMailCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
