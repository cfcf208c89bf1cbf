/*
 * Defines an authentication response contract with eleven optional fields: an auth string, three
 * host-and-port pairs at tags 2–3, 7–8 and 9–10, and four flags at tags 4, 5, 6 and 11. Every
 * field has a DefaultValue equal to its initial value, so fields at their defaults are not sent
 * and a reader sees "", 0 or false for them. Tag numbers, not declaration order, define the wire
 * layout.
 */
using ProtoBuf;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseAuthCmd")]
    public class ResponseAuthCmd : IExtensible
    {
        /// <summary>
        /// Starts as an empty string rather than null, so reading auth on a message that omitted
        /// tag 1 gives "" and string calls on it do not throw.
        /// </summary>
        private string _auth = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"auth", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string auth
        {
            get { return _auth; }
            set { _auth = value; }
        }
        /// <summary>
        /// Each ip string pairs with the port int declared after it, but both are independent
        /// optional fields; a reply may carry an ip with port 0, or the reverse, and the type does
        /// not check them.
        /// </summary>
        private string _gameserver_ip = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gameserver_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gameserver_ip
        {
            get { return _gameserver_ip; }
            set { _gameserver_ip = value; }
        }
        /// <summary>
        /// Encoded as a plain varint: port numbers up to 65535 take at most three bytes, while a
        /// negative value would take ten.
        /// </summary>
        private int _gameserver_port = default(int);
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"gameserver_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameserver_port
        {
            get { return _gameserver_port; }
            set { _gameserver_port = value; }
        }
        private bool _loading = default(bool);
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"loading", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool loading
        {
            get { return _loading; }
            set { _loading = value; }
        }
        private bool _need_new_token = default(bool);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"need_new_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool need_new_token
        {
            get { return _need_new_token; }
            set { _need_new_token = value; }
        }
        /// <summary>
        /// Has no initializer, but a bool starts false, which matches its DefaultValue, so a reply
        /// without tag 6 reads as false.
        /// </summary>
        private bool _auth_succ;
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"auth_succ", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool auth_succ
        {
            get { return _auth_succ; }
            set { _auth_succ = value; }
        }
        private string _imgserver_ip = string.Empty;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"imgserver_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string imgserver_ip
        {
            get { return _imgserver_ip; }
            set { _imgserver_ip = value; }
        }
        private int _imgserver_port = default(int);
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"imgserver_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int imgserver_port
        {
            get { return _imgserver_port; }
            set { _imgserver_port = value; }
        }
        private string _payserver_ip = string.Empty;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"payserver_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string payserver_ip
        {
            get { return _payserver_ip; }
            set { _payserver_ip = value; }
        }
        private int _payserver_port = default(int);
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"payserver_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int payserver_port
        {
            get { return _payserver_port; }
            set { _payserver_port = value; }
        }
        private bool _need_sync = default(bool);
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"need_sync", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool need_sync
        {
            get { return _need_sync; }
            set { _need_sync = value; }
        }

        private IExtension extensionObject;
        public ResponseAuthCmd()
        {
            this.auth = "";
        }

        /// <summary>
        /// Lets protobuf-net keep fields whose tags this class does not declare, so they survive a
        /// read followed by a write; the storage is created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
