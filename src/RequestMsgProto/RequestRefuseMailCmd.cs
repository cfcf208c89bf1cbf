/*
 * Holds the same three optional fields as RequestReceiveMailCmd (a type, an id and an all flag)
 * under its own message name. Protobuf names do not go on the binary wire, so only the field
 * numbers 1 to 3 and their types must match the peer.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestRefuseMailCmd")]
    public class RequestRefuseMailCmd : IExtensible
    {
        private int _type;
        /// <summary>
        /// A type of 0 is the default and is not sent. A reader gets 0 back from the field's
        /// initial value.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private bool _all;
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"all", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool all
        {
            get { return _all; }
            set { _all = value; }
        }

        private IExtension extensionObject;
        public RequestRefuseMailCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
