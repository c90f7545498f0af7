/*
 * Describes one activity and its achievements: id, type, name, start and end time, then a repeated
 * list of ActivityAchievementDetail entries. Fields 1 to 5 are required. The details list is
 * optional and comes back empty when none is written. ActivityListPacketRes carries a list of
 * these.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ActivityAchievementData")]
    public class ActivityAchievementData : IExtensible
    {
        private long _id;
        private int _type;
        private string _name;
        private long _startTime;
        private long _endTime;
        /// <summary>
        /// Created once with no setter; deserializing fills it in wire order.
        /// </summary>
        private readonly System.Collections.Generic.List<ActivityAchievementDetail> _details = new System.Collections.Generic.List<ActivityAchievementDetail>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// The name is a required string, and protobuf strings are UTF-8 on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get { return  this._name; }
            set { this._name = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="startTime", DataFormat=DataFormat.TwosComplement)]
        public long startTime
        {
            get { return  this._startTime; }
            set { this._startTime = value; }
        }

        /// <summary>
        /// Start and end times are 64-bit varints, and nothing here checks that the end comes after
        /// the start.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, Name="details", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ActivityAchievementDetail> details
        {
            get { return this._details; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
