/*
 * Protobuf-net message with two required 32-bit values: errorCode at tag 1 and bossHp at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeGetBossHPPacketRes")]
    public class AngelEyeGetBossHPPacketRes : IExtensible
    {
        private int _errorCode;
        private int _bossHp;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Because it is required, bossHp is written even when it is 0. For example, 500 encodes as
        /// 0x10 0xF4 0x03, and a negative value takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="bossHp", DataFormat=DataFormat.TwosComplement)]
        public int bossHp
        {
            get { return  this._bossHp; }
            set { this._bossHp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
