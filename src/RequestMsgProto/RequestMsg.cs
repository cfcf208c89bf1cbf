/*
 * Frames a request as a protobuf envelope. cmd is a required string, seq and auth are optional,
 * and msg carries raw bytes, such as the output of ProtobufUtility.SerializeProtobuf for one of
 * the command classes.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestMsg")]
    public class RequestMsg : IExtensible
    {
        private string _cmd = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }
        private int _seq;
        /// <summary>
        /// A seq of 0 equals the default and is not sent.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seq
        {
            get { return _seq; }
            set { _seq = value; }
        }
        private string _auth = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"auth", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string auth
        {
            get { return _auth; }
            set { _auth = value; }
        }
        private byte[] _msg;
        /// <summary>
        /// Null is the default, so an unset msg is left out of the output and reads back as null.
        /// ProtobufUtility.DeserializeProtobuf turns a null payload into an empty message instead
        /// of failing.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        private IExtension extensionObject;
        public RequestMsg()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
