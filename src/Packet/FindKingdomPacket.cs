/*
 * A protobuf-net message holding a single long, kingdomId, at tag 1. extensionObject keeps any
 * other tags found while decoding.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindKingdomPacket")]
    public class FindKingdomPacket : IExtensible
    {
        private long _kingdomId;
        private IExtension extensionObject;

        /// <summary>
        /// Because it is required, kingdomId is written even when 0, so the receiver always sees
        /// tag 1.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="kingdomId", DataFormat=DataFormat.TwosComplement)]
        public long kingdomId
        {
            get { return  this._kingdomId; }
            set { this._kingdomId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
