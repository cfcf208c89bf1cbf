/*
 * Defines the outer response envelope: a required command string at tag 1, an optional result code
 * and message at tags 2 and 3, an optional byte payload at tag 4 and a sequence number at tag 5.
 * The payload is carried as raw bytes and is not parsed by this class. ret and ret_msg default to
 * 0 and "" and are omitted at those values.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseMsg")]
    public class ResponseMsg : IExtensible
    {
        private string _cmd;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }
        private int _ret = default(int);
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private string _ret_msg = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ret_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ret_msg
        {
            get { return _ret_msg; }
            set { _ret_msg = value; }
        }
        /// <summary>
        /// Null until set; a null payload is not written, so a reply carrying only cmd and ret has
        /// no tag 4.
        /// </summary>
        private byte[] _msg = null;
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        /// <summary>
        /// Has no DefaultValue attribute and uses DataFormat.Default, which for an int is the same
        /// varint encoding as TwosComplement.
        /// </summary>
        private int _seq = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"seq", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public int seq
        {
            get { return _seq; }
            set { _seq = value; }
        }

        private IExtension extensionObject;
        public ResponseMsg()
        {
            this.ret_msg = "";
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
