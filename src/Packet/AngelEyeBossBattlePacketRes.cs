/*
 * Protobuf-net message with a single required 32-bit battleId at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeBossBattlePacketRes")]
    public class AngelEyeBossBattlePacketRes : IExtensible
    {
        private int _battleId;
        private IExtension extensionObject;

        /// <summary>
        /// Written even when it is 0, as 0x08 0x00. A negative id would take ten bytes, because
        /// TwosComplement does not zigzag-encode.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="battleId", DataFormat=DataFormat.TwosComplement)]
        public int battleId
        {
            get { return  this._battleId; }
            set { this._battleId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
