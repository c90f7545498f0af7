/*
 * Carries a party token and a partner id as required int64 fields under tags 1 and 2. The layout
 * is the same as the change-partner request, so only the message type, not the payload, tells the
 * two apart.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleJoinPacket")]
    public class CobattleJoinPacket : IExtensible
    {
        private long _partyToken;
        private long _partnerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partyToken", DataFormat=DataFormat.TwosComplement)]
        public long partyToken
        {
            get { return  this._partyToken; }
            set { this._partyToken = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
