/*
 * A protobuf-net request naming an equipment sid, a hole index and a gem item id, all required and
 * varint-encoded.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InlaidGemPacket")]
    public class InlaidGemPacket : IExtensible
    {
        private int _equipmentSid;
        private int _holeIndex;
        private long _gemItemId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="equipmentSid", DataFormat=DataFormat.TwosComplement)]
        public int equipmentSid
        {
            get { return  this._equipmentSid; }
            set { this._equipmentSid = value; }
        }

        /// <summary>
        /// holeIndex is sent as given; no bounds against the equipment's holes are checked in this
        /// class.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="holeIndex", DataFormat=DataFormat.TwosComplement)]
        public int holeIndex
        {
            get { return  this._holeIndex; }
            set { this._holeIndex = value; }
        }

        /// <summary>
        /// gemItemId is a long while equipmentSid is an int, so the two ids use different integer
        /// widths on the wire and in code.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="gemItemId", DataFormat=DataFormat.TwosComplement)]
        public long gemItemId
        {
            get { return  this._gemItemId; }
            set { this._gemItemId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
