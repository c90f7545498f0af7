/*
 * Protobuf-net message that carries one required 32-bit winner value at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaEndFightPacket")]
    public class ArenaEndFightPacket : IExtensible
    {
        private int _winner;
        private IExtension extensionObject;

        /// <summary>
        /// Stored as a plain int with no range check here, so whatever integer is set is written as
        /// a varint after key 0x08.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="winner", DataFormat=DataFormat.TwosComplement)]
        public int winner
        {
            get { return  this._winner; }
            set { this._winner = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
