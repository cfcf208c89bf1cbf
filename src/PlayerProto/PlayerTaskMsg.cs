/*
 * Holds one task's state as a protobuf message, with task_id, progress, is_complete and time as
 * field numbers 1 to 4. protobuf-net reads and writes the class through its attributes, for
 * example through ProtobufUtility.
 */
using ProtoBuf;
namespace PlayerProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerTaskMsg")]
    public class PlayerTaskMsg : IExtensible
    {
        private int _task_id;
        /// <summary>
        /// Required, so protobuf-net writes it even when it is 0. With TwosComplement it is a plain
        /// varint: task_id 5 becomes the bytes 0x08 0x05, while a negative id takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        private int _progress;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        private bool _is_complete;
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"is_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_complete
        {
            get { return _is_complete; }
            set { _is_complete = value; }
        }
        private long _time;
        /// <summary>
        /// Zero is the declared default, so a time of 0 is left out of the output and reads back as
        /// 0 from the field's initial value.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long time
        {
            get { return _time; }
            set { _time = value; }
        }

        private IExtension extensionObject;
        public PlayerTaskMsg()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
