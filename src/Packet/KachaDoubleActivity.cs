/*
 * A protobuf-net message for a timed activity covering a list of kacha types, with start and end
 * times and a required trulyType.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaDoubleActivity")]
    public class KachaDoubleActivity : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so kachaType is never null; decoding appends each
        /// received int.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _kachaType = new System.Collections.Generic.List<int>();
        /// <summary>
        /// startTime and endTime are raw 64-bit values; no ordering between them is checked here.
        /// </summary>
        private long _startTime;
        private long _endTime;
        private int _trulyType;
        private IExtension extensionObject;

        /// <summary>
        /// IsPacked is not set, so each list entry is written with its own tag 1 rather than as one
        /// packed block.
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

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="trulyType", DataFormat=DataFormat.TwosComplement)]
        public int trulyType
        {
            get { return  this._trulyType; }
            set { this._trulyType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
