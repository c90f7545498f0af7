/*
 * Carries a party token and a partner id as two required int64 fields, tags 1 and 2, for
 * protobuf-net to serialize. Both are varint-encoded, so small non-negative ids stay short while
 * any negative value takes ten bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleChangePartnerPacket")]
    public class CobattleChangePartnerPacket : IExtensible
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

        /// <summary>
        /// Unknown fields met while reading are kept in extensionObject so they are written back
        /// out; the store is allocated only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
