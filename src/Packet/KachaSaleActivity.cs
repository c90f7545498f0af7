/*
 * Describes a timed offer as a protobuf message: two repeated int lists, kachaType and cost,
 * around three required scalars, startTime, endTime and discount_type. The lists are created once
 * in readonly fields and exposed without setters. protobuf-net therefore fills them by calling Add
 * on the existing instance, and they are never null.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaSaleActivity")]
    public class KachaSaleActivity : IExtensible
    {
        private readonly System.Collections.Generic.List<int> _kachaType = new System.Collections.Generic.List<int>();
        private long _startTime;
        private long _endTime;
        private int _discount_type;
        private readonly System.Collections.Generic.List<int> _cost = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        /// <summary>
        /// The list is not packed, so each element gets its own tag: kachaType [3, 5] encodes as 08
        /// 03 08 05. An empty list writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name="kachaType", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> kachaType
        {
            get { return this._kachaType; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="startTime", DataFormat=DataFormat.TwosComplement)]
        public long startTime
        {
            get { return  this._startTime; }
            set { this._startTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="discount_type", DataFormat=DataFormat.TwosComplement)]
        public int discount_type
        {
            get { return  this._discount_type; }
            set { this._discount_type = value; }
        }

        /// <summary>
        /// Reading into an instance that already holds costs appends to them rather than replacing
        /// them.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name="cost", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> cost
        {
            get { return this._cost; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
