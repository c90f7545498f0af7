/*
 * Protobuf-net message carrying one required integer, floorIndex, as field 1. Unknown fields are
 * kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerGetFloorRewardPacket")]
    public class TrialTowerGetFloorRewardPacket : IExtensible
    {
        /// <summary>
        /// Called floorIndex where the other trial tower messages say floorId. Binary encoding uses
        /// only field number 1, so renaming the property would not change the bytes.
        /// </summary>
        private int _floorIndex;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="floorIndex", DataFormat=DataFormat.TwosComplement)]
        public int floorIndex
        {
            get { return  this._floorIndex; }
            set { this._floorIndex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
