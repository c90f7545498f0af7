/*
 * Protobuf-net message carrying a list of Equipment records, each nested as its own
 * length-prefixed entry under field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="EquipmentInitPacket")]
    public class EquipmentInitPacket : IExtensible
    {
        /// <summary>
        /// Never null. Entries read from the wire have IsNew false, since that property is not
        /// serialized.
        /// </summary>
        private readonly System.Collections.Generic.List<Equipment> _equipments = new System.Collections.Generic.List<Equipment>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="equipments", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Equipment> equipments
        {
            get { return this._equipments; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
