/*
 * Protobuf-net message holding one required 64-bit partnerId at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AlbumGetCharacterDetailPacket")]
    public class AlbumGetCharacterDetailPacket : IExtensible
    {
        private long _partnerId;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement writes a plain varint. For example, 300 becomes key 0x08 followed by 0xAC
        /// 0x02, and a negative id always takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
