/*
 * Defines a paged friend-list response: the current page's PlayerProto.PlayerFriendMsg entries as
 * a repeated field at tag 1, plus total_page at tag 2 and page_num at tag 3. Both counters start
 * at 0 and are omitted when 0, and an empty list writes nothing. A reply with no pages and no
 * friends therefore serializes to zero bytes.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseQueryPlayerFriendsCmd")]
    public class ResponseQueryPlayerFriendsCmd : IExtensible
    {
        /// <summary>
        /// Nothing here relates total_page and page_num to each other or to the list length; for
        /// example, page_num 3 with total_page 2 is stored and sent unchanged.
        /// </summary>
        private int _total_page = default(int);
        private int _page_num = default(int);

        private IExtension extensionObject;
        private readonly List<PlayerProto.PlayerFriendMsg> _player_friend_msgs = new List<PlayerProto.PlayerFriendMsg>();
        [global::ProtoBuf.ProtoMember(1, Name = @"player_friend_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerProto.PlayerFriendMsg> player_friend_msgs
        {
            get { return _player_friend_msgs; }
        }

        public ResponseQueryPlayerFriendsCmd()
        {
            this.total_page = 0;
            this.page_num = 0;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"total_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_page
        {
            get { return _total_page; }
            set { _total_page = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"page_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int page_num
        {
            get { return _page_num; }
            set { _page_num = value; }
        }
    }
}
