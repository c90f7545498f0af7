/*
 * Protobuf-net message with a single required 32-bit id, written to the wire even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ReceiveFriendGiftPacket")]
    public class ReceiveFriendGiftPacket : IExtensible
    {
        private int _id;
        private IExtension extensionObject;

        /// <summary>
        /// Two's-complement varint, so a negative id encodes as ten bytes rather than being
        /// zigzag-packed.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
