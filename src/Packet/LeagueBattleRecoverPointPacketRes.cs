/*
 * Response message for a league battle recover point request. It carries only a required errorCode
 * under tag 1, plus a store for unknown fields.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleRecoverPointPacketRes")]
    public class LeagueBattleRecoverPointPacketRes : IExtensible
    {
        private int _errorCode;
        private IExtension extensionObject;

        /// <summary>
        /// Because the field is required, a zero code is still serialized. TwosComplement lets a
        /// negative code be sent, at ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
