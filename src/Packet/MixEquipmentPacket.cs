/*
 * Request naming one piece of equipment by its 64-bit equipmentId, written as required field 1, so
 * an id of 0 is still sent. Unknown fields are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MixEquipmentPacket")]
    public class MixEquipmentPacket : IExtensible
    {
        private long _equipmentId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="equipmentId", DataFormat=DataFormat.TwosComplement)]
        public long equipmentId
        {
            get { return  this._equipmentId; }
            set { this._equipmentId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
