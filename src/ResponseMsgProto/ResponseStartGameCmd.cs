/*
 * Defines the start-game response: a required game_id string at tag 1, a repeated int list of item
 * ids at tag 2, a required live count at tag 3 and an optional 64-bit live_time at tag 4. Members
 * are declared out of tag order, but the tags alone fix the encoding.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace ResponseMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseStartGameCmd")]
    public class ResponseStartGameCmd : IExtensible
    {
        private string _game_id;

        private IExtension extensionObject;
        /// <summary>
        /// Getter-only and never null; the ints are not packed, so three ids are written as three
        /// separate tag-2 entries.
        /// </summary>
        private readonly List<int> _auto_useitem_ids = new List<int>();
        public ResponseStartGameCmd()
        {
            this.live_time = 0;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"game_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string game_id
        {
            get { return _game_id; }
            set { _game_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, Name = @"auto_useitem_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> auto_useitem_ids
        {
            get { return _auto_useitem_ids; }
        }
        private  int _live;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"live", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public  int live
        {
            get { return _live; }
            set { _live = value; }
        }

        /// <summary>
        /// Omitted when 0 because of its DefaultValue; the constructor also sets 0, so a reply
        /// without tag 4 reads as 0.
        /// </summary>
        private  long _live_time = default(long);
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"live_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public  long live_time
        {
            get { return _live_time; }
            set { _live_time = value; }
        }
    }
}
