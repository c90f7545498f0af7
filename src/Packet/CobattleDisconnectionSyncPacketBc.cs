/*
 * Carries one required int32 index under tag 1. It is varint-encoded, so an index from 0 to 127
 * fits in one byte, while a negative index takes ten bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleDisconnectionSyncPacketBc")]
    public class CobattleDisconnectionSyncPacketBc : IExtensible
    {
        private int _index;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
