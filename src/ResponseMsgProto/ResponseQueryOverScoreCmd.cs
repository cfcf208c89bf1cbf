/*
 * Returns a page of score entries. over_scores holds nested PlayerFriendScoreMsg messages, each
 * written as tag 0x0A, then a length, then the entry's own bytes. total_page is an optional int.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseQueryOverScoreCmd")]
    public class ResponseQueryOverScoreCmd : IExtensible
    {
        private readonly List<PlayerProto.PlayerFriendScoreMsg> _over_scores = new List<PlayerProto.PlayerFriendScoreMsg>();
        [global::ProtoBuf.ProtoMember(1, Name = @"over_scores", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerFriendScoreMsg> over_scores
        {
            get { return _over_scores; }
        }
        private int _total_page;
        /// <summary>
        /// Left out when 0, so a reader cannot tell a total of 0 from a missing field.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"total_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int total_page
        {
            get { return _total_page; }
            set { _total_page = value; }
        }

        private IExtension extensionObject;
        public ResponseQueryOverScoreCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
