/*
 * Request message carrying one player id as a required varint under tag 1. A zero id is still sent
 * explicitly, as the bytes 0x08 0x00, and a negative id would take ten bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatAddBlacklistPacket")]
    public class ChatAddBlacklistPacket : IExtensible
    {
        private int _playerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
