/*
 * Describes one charts activity as a protocol-buffer message, and a reply carries a list of these
 * details. The five required scalar fields, tags 1 to 5, are always written, even when they hold
 * zero. The three repeated fields, tags 6 to 8, are written only when they have items. Fields from
 * the wire that this class does not declare are kept in the extension object, so they survive a
 * read followed by a re-write.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsActivityDetail")]
    public class ChartsActivityDetail : IExtensible
    {
        private int _activityId;
        private string _title;
        private int _type;
        private long _startTime;
        private long _endTime;
        /// <summary>
        /// Repeated fields are read-only and start empty, so they are never null. Deserialization
        /// appends into these same list instances, and callers fill them with Add rather than by
        /// assigning a new list.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> _treasureIds = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<string> _description = new System.Collections.Generic.List<string>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="title", DataFormat=DataFormat.Default)]
        public string title
        {
            get { return  this._title; }
            set { this._title = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// Times are 64-bit varints. Under TwosComplement a negative value takes ten bytes instead
        /// of being zigzag-encoded.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="startTime", DataFormat=DataFormat.TwosComplement)]
        public long startTime
        {
            get { return  this._startTime; }
            set { this._startTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        /// <summary>
        /// This list is not marked packed, so each id is written with its own key byte, (6 &lt;&lt;
        /// 3) | 0 = 48, followed by the varint value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return this._partnerIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, Name="treasureIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> treasureIds
        {
            get { return this._treasureIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, Name="description", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> description
        {
            get { return this._description; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
