/*
 * Returns two lists of PlayerFriendMsg entries, week_rank_msgs as field 1 and daily_rank_msgs as
 * field 2, each entry a length-prefixed nested message. Entries read from the wire are appended to
 * the existing lists. Either list may be empty, which leaves its field out entirely.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseQueryRankCmd")]
    public class ResponseQueryRankCmd : IExtensible
    {
        private readonly List<PlayerProto.PlayerFriendMsg> _week_rank_msgs = new List<PlayerProto.PlayerFriendMsg>();
        [global::ProtoBuf.ProtoMember(1, Name = @"week_rank_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerFriendMsg> week_rank_msgs
        {
            get { return _week_rank_msgs; }
        }
        private readonly List<PlayerProto.PlayerFriendMsg> _daily_rank_msgs = new List<PlayerProto.PlayerFriendMsg>();
        /// <summary>
        /// Tag byte 0x12 marks each daily entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"daily_rank_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerFriendMsg> daily_rank_msgs
        {
            get { return _daily_rank_msgs; }
        }

        private IExtension extensionObject;
        public ResponseQueryRankCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
