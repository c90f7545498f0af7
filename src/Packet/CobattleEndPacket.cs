/*
 * Sends an int64 party token under tag 1 and an int32 rank under tag 2, both required. Both use
 * plain varint encoding; for example a rank of 3 costs one byte for its key plus one for the
 * value, two bytes in total.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleEndPacket")]
    public class CobattleEndPacket : IExtensible
    {
        private long _partyToken;
        private int _rank;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partyToken", DataFormat=DataFormat.TwosComplement)]
        public long partyToken
        {
            get { return  this._partyToken; }
            set { this._partyToken = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
