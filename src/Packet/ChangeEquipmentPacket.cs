/*
 * Encodes a long partnerId, an int equipmentSid and a bool isKeep as required members of a
 * protobuf-net message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChangeEquipmentPacket")]
    public class ChangeEquipmentPacket : IExtensible
    {
        /// <summary>
        /// partnerId is a long, unlike the int equipmentSid next to it, so the two identifiers have
        /// different ranges.
        /// </summary>
        private long _partnerId;
        private int _equipmentSid;
        /// <summary>
        /// isKeep is written with DataFormat.Default as a one-byte varint, 0 or 1. Because it is
        /// required, false is still written, so the body always contains all three tags.
        /// </summary>
        private bool _isKeep;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="equipmentSid", DataFormat=DataFormat.TwosComplement)]
        public int equipmentSid
        {
            get { return  this._equipmentSid; }
            set { this._equipmentSid = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isKeep", DataFormat=DataFormat.Default)]
        public bool isKeep
        {
            get { return  this._isKeep; }
            set { this._isKeep = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
