/*
 * Carries only a required int64 party token under tag 1, varint-encoded, so a token up to 2^63−1
 * takes at most nine bytes while a negative one takes ten.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleExitPacket")]
    public class CobattleExitPacket : IExtensible
    {
        private long _partyToken;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partyToken", DataFormat=DataFormat.TwosComplement)]
        public long partyToken
        {
            get { return  this._partyToken; }
            set { this._partyToken = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
