/*
 * Carries a sign-in request as a protobuf message of seven fields: a platform id, several token
 * and key strings, a device flag and a device id. protobuf-net builds the wire form from the
 * attributes. The field numbers 1 to 7 fix the encoding, so renumbering or reusing a number breaks
 * compatibility with peers built on the same schema.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestAuthCmd")]
    public class RequestAuthCmd : IExtensible
    {
        private string _platform_id = string.Empty;
        /// <summary>
        /// This is the only required field, so it is written even when it holds the empty string.
        /// The optional strings below are left out whenever they equal their DefaultValue of "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"platform_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string platform_id
        {
            get { return _platform_id; }
            set { _platform_id = value; }
        }
        private string _access_token = string.Empty;
        /// <summary>
        /// Initialized to string.Empty to match the DefaultValue, so a message read without field 2
        /// reports "" rather than null.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"access_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }
        private string _pay_token = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"pay_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pay_token
        {
            get { return _pay_token; }
            set { _pay_token = value; }
        }
        private string _pf = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"pf", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pf
        {
            get { return _pf; }
            set { _pf = value; }
        }
        private string _pfkey = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pfkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pfkey
        {
            get { return _pfkey; }
            set { _pfkey = value; }
        }
        private bool _is_device;
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"is_device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_device
        {
            get { return _is_device; }
            set { _is_device = value; }
        }
        private string _device_id = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_id
        {
            get { return _device_id; }
            set { _device_id = value; }
        }

        /// <summary>
        /// Holds fields read from the wire that this class has no member for, so they can be
        /// written back out unchanged. It stays null until protobuf-net first asks for it with
        /// createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        public RequestAuthCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
