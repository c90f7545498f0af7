/*
 * Protobuf-net message with a required long partnerId (field 1) and a required int sequenceId
 * (field 2), matching UpgradeTalentNodePacket field for field. The contract name does not appear
 * in the binary encoding, so the bytes alone cannot tell the two apart.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="UpgradeTalentNodeStarRankPacket")]
    public class UpgradeTalentNodeStarRankPacket : IExtensible
    {
        private long _partnerId;
        /// <summary>
        /// sequenceId is an int varint, so a value of -1 would take ten bytes on the wire.
        /// </summary>
        private int _sequenceId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="sequenceId", DataFormat=DataFormat.TwosComplement)]
        public int sequenceId
        {
            get { return  this._sequenceId; }
            set { this._sequenceId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
