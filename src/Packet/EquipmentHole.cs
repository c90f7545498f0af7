/*
 * Protobuf-net record for one socket of an equipment: its index and a 64-bit gem ability id, both
 * required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="EquipmentHole")]
    public class EquipmentHole : IExtensible
    {
        private int _holeIndex;
        private long _gemAbilityId;
        private IExtension extensionObject;

        /// <summary>
        /// Written even when zero, so a hole at index 0 still appears on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="holeIndex", DataFormat=DataFormat.TwosComplement)]
        public int holeIndex
        {
            get { return  this._holeIndex; }
            set { this._holeIndex = value; }
        }

        /// <summary>
        /// A long varint. Being required, an unset gem id of 0 is still serialized.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="gemAbilityId", DataFormat=DataFormat.TwosComplement)]
        public long gemAbilityId
        {
            get { return  this._gemAbilityId; }
            set { this._gemAbilityId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
