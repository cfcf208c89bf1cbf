/*
 * Defines a response envelope with a required byte array at tag 1 and two optional varint counters
 * at tags 2 and 3. The bytes are written as one length-delimited field and are not parsed by this
 * class. The counters start at 0 and, matching their DefaultValue, are omitted when 0, so a reader
 * gets 0 for a missing counter.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameServerResponseMsg")]
    public class GameServerResponseMsg : IExtensible
    {
        private byte[] _msg;
        private int _mail_count;
        private int _task_count;

        private IExtension extensionObject;
        public GameServerResponseMsg()
        {
            this.msg = null;
            this.mail_count = 0;
            this.task_count = 0;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mail_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mail_count
        {
            get { return _mail_count; }
            set { _mail_count = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"task_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int task_count
        {
            get { return _task_count; }
            set { _task_count = value; }
        }
    }
}
