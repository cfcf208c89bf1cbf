/*
 * Reports the result of a finished stage as a protobuf message. It holds a required verify string,
 * the chapter and stage ids, star, score, gold and wave counts, and four repeated lists for skills
 * and tasks. The scalar ints are optional and left out when 0. The lists are written element by
 * element, and because their properties have no setters they are only filled in place.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace RequestMsgProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestEndGameCmd")]
    public class RequestEndGameCmd : IExtensible
    {
        private string _verify_str = string.Empty;
        /// <summary>
        /// Required, so unlike the other members it is written in every message, even when it is
        /// the empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"verify_str", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string verify_str
        {
            get { return _verify_str; }
            set { _verify_str = value; }
        }
        private int _chapter_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chapter_id
        {
            get { return _chapter_id; }
            set { _chapter_id = value; }
        }
        private int _stage_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int stage_id
        {
            get { return _stage_id; }
            set { _stage_id = value; }
        }
        private int _star;
        /// <summary>
        /// Encoded as a varint with tag byte 0x20 (field 4, wire type 0). A star value of 3 is
        /// written as 0x20 0x03, and a value of 0 is not written at all.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        private int _score;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _gold;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        private int _wave_amount;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"wave_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int wave_amount
        {
            get { return _wave_amount; }
            set { _wave_amount = value; }
        }
        private readonly List<int> _skill_ids = new List<int>();
        /// <summary>
        /// Not packed, so each id is written with its own tag: ids 7 and 9 become 0x40 0x07 0x40
        /// 0x09. protobuf-net appends into this existing list when reading, so merging into an
        /// instance that already holds ids adds to them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"skill_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> skill_ids
        {
            get { return _skill_ids; }
        }
        private readonly List<int> _skill_amounts = new List<int>();
        /// <summary>
        /// Kept apart from skill_ids. The class does not check that the two lists have the same
        /// length, so any pairing by index is up to the code that fills them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"skill_amounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> skill_amounts
        {
            get { return _skill_amounts; }
        }
        private readonly List<string> _task_names = new List<string>();
        /// <summary>
        /// Strings are length-delimited, so each task name is written as tag 0x52, then its byte
        /// length, then its UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"task_names", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> task_names
        {
            get { return _task_names; }
        }
        private readonly List<int> _task_progresses = new List<int>();
        [global::ProtoBuf.ProtoMember(11, Name = @"task_progresses", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> task_progresses
        {
            get { return _task_progresses; }
        }

        private IExtension extensionObject;
        public RequestEndGameCmd()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
