/*
 * One goal inside an activity: its int id and type, a repeated list of detail strings, the
 * progress needed to finish it, and the reward item amounts.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ActivityAchievementDetail")]
    public class ActivityAchievementDetail : IExtensible
    {
        private int _id;
        private int _type;
        /// <summary>
        /// Both repeated lists have no setters and are filled by the deserializer. The detail
        /// strings keep the order they were sent in.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _detail = new System.Collections.Generic.List<string>();
        private int _maxProgress;
        private readonly System.Collections.Generic.List<ItemAmount> _items = new System.Collections.Generic.List<ItemAmount>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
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

        [ProtoBuf.ProtoMemberAttribute(3, Name="detail", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> detail
        {
            get { return this._detail; }
        }

        /// <summary>
        /// The field is required, so a maxProgress of 0 is still written.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="maxProgress", DataFormat=DataFormat.TwosComplement)]
        public int maxProgress
        {
            get { return  this._maxProgress; }
            set { this._maxProgress = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="items", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> items
        {
            get { return this._items; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
