/*
 * Carries a login request as a protobuf message with two optional fields, a device id string and a
 * syn_data flag. Both are left out of the output when they hold their defaults, so a message with
 * neither set serializes to zero bytes.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestLoginCmd")]
    public class RequestLoginCmd : IExtensible
    {
        private string _device_id = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_id
        {
            get { return _device_id; }
            set { _device_id = value; }
        }
        private bool _syn_data;
        /// <summary>
        /// When true it is written as 0x10 0x01 (field 2, varint).
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"syn_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool syn_data
        {
            get { return _syn_data; }
            set { _syn_data = value; }
        }

        private IExtension extensionObject;
        public RequestLoginCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
