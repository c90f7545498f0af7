/*
 * Reply with a required error code and a required Equipment message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MixEquipmentPacketRes")]
    public class MixEquipmentPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Initialised to an empty Equipment, so the property is non-null on a new instance and
        /// when field 2 is missing. Assigning null through the setter removes that guarantee.
        /// </summary>
        private Equipment _equipment = new Equipment();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="equipment", DataFormat=DataFormat.Default)]
        public Equipment equipment
        {
            get { return  this._equipment; }
            set { this._equipment = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
