/*
 * Returns an int32 error code under tag 1 and an int64 party token under tag 2, both required and
 * varint-encoded. Both are sent even when zero, so the token field being present on the wire says
 * nothing about whether the request succeeded; only the error code carries that.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleCreatePacketRes")]
    public class CobattleCreatePacketRes : IExtensible
    {
        private int _errorCode;
        private long _partyToken;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="partyToken", DataFormat=DataFormat.TwosComplement)]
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
