/*
 * Carries a paged query request as a protobuf-net contract with two optional varint fields: tag 1
 * for the page number and tag 2 for the page size. The constructor sets 1 and 20, which match the
 * DefaultValue attributes. A value left at its default is therefore not written, and a message
 * read without those tags keeps 1 and 20.
 */
using ProtoBuf;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestQueryOverScoreCmd")]
    public class RequestQueryOverScoreCmd : IExtensible
    {
        private int _page_num = default(int);
        private int _page_size = default(int);

        private IExtension extensionObject;
        public RequestQueryOverScoreCmd()
        {
            this.page_num = (1);
            this.page_size = (20);
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::System.ComponentModel.DefaultValue((int)1)]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"page_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page_num
        {
            get { return _page_num; }
            set { _page_num = value; }
        }
        [global::System.ComponentModel.DefaultValue((int)20)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"page_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page_size
        {
            get { return _page_size; }
            set { _page_size = value; }
        }
    }
}
