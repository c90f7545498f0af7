/*
 * A protobuf-net message with two required ints, equipmentSid at tag 1 and probabilityUpTimes at
 * tag 2, both written even when 0. extensionObject keeps any tags outside those two.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ForgeEquipmentPacket")]
    public class ForgeEquipmentPacket : IExtensible
    {
        private int _equipmentSid;
        private int _probabilityUpTimes;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 goes out before tag 2 because protobuf-net writes members in tag order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="equipmentSid", DataFormat=DataFormat.TwosComplement)]
        public int equipmentSid
        {
            get { return  this._equipmentSid; }
            set { this._equipmentSid = value; }
        }

        /// <summary>
        /// With TwosComplement, a value of 3 takes one byte but -1 takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="probabilityUpTimes", DataFormat=DataFormat.TwosComplement)]
        public int probabilityUpTimes
        {
            get { return  this._probabilityUpTimes; }
            set { this._probabilityUpTimes = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
