/*
 * Picks a stage to start by chapter id and stage id. Both fields are required, so both are written
 * even when 0. For example, chapter 1, stage 3 becomes 0x08 0x01 0x10 0x03.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestStartGameCmd")]
    public class RequestStartGameCmd : IExtensible
    {
        private int _chapter_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chapter_id
        {
            get { return _chapter_id; }
            set { _chapter_id = value; }
        }
        private int _stage_id;
        /// <summary>
        /// Encoded as a field 2 varint with tag byte 0x10. A negative stage id is still valid here,
        /// but it encodes as ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int stage_id
        {
            get { return _stage_id; }
            set { _stage_id = value; }
        }

        private IExtension extensionObject;
        public RequestStartGameCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
