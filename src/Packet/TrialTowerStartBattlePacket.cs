/*
 * Protobuf-net message with a required floorId (field 1) and a repeated list of long partnerIds
 * (field 2).
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerStartBattlePacket")]
    public class TrialTowerStartBattlePacket : IExtensible
    {
        private int _floorId;
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="floorId", DataFormat=DataFormat.TwosComplement)]
        public int floorId
        {
            get { return  this._floorId; }
            set { this._floorId = value; }
        }

        /// <summary>
        /// Not packed, so each id is written as its own field 2 entry. For example, ids [7, 9]
        /// encode as 0x10 0x07 0x10 0x09, and an empty list writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return  this._partnerIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
