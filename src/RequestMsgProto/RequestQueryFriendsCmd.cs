/*
 * Asks for a page of friends as a protobuf message. It holds a required type, an optional page
 * number and page size, and the need_my_position flag.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestQueryFriendsCmd")]
    public class RequestQueryFriendsCmd : IExtensible
    {
        private int _type;
        /// <summary>
        /// Required, so a type of 0 is still written, as 0x08 0x00. By contrast, page_num and
        /// page_size of 0 are dropped and read back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _page_num;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"page_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page_num
        {
            get { return _page_num; }
            set { _page_num = value; }
        }
        private int _page_size;
        /// <summary>
        /// The class puts no bounds on the page fields. Negative values are legal, and as
        /// TwosComplement varints they take ten bytes each: -1 becomes 0xFF repeated nine times,
        /// then 0x01.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"page_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page_size
        {
            get { return _page_size; }
            set { _page_size = value; }
        }
        private bool _need_my_position;
        [global::System.ComponentModel.DefaultValue(default(bool))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"need_my_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool need_my_position
        {
            get { return _need_my_position; }
            set { _need_my_position = value; }
        }

        private IExtension extensionObject;
        public RequestQueryFriendsCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
