/*
 * Protobuf-net request naming one equipment by an int sid, the same type that Equipment.sid
 * carries.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="EquipmentEvolvePacket")]
    public class EquipmentEvolvePacket : IExtensible
    {
        private int _equipmentSid;
        private IExtension extensionObject;

        /// <summary>
        /// Required varint in field 1; a zero is written too.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="equipmentSid", DataFormat=DataFormat.TwosComplement)]
        public int equipmentSid
        {
            get { return  this._equipmentSid; }
            set { this._equipmentSid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
