/*
 * Protobuf-net message that carries one required 32-bit bossRemainHp.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeBossBattleResultPacket")]
    public class AngelEyeBossBattleResultPacket : IExtensible
    {
        private int _bossRemainHp;
        private IExtension extensionObject;

        /// <summary>
        /// Written as a plain varint, so 1000 encodes as 0x08 0xE8 0x07, while any value below zero
        /// grows to ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="bossRemainHp", DataFormat=DataFormat.TwosComplement)]
        public int bossRemainHp
        {
            get { return  this._bossRemainHp; }
            set { this._bossRemainHp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
