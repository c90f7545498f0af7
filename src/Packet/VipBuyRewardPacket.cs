/*
 * Request to buy the reward of one VIP level. The level is a required int, sent as a plain varint
 * and written even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="VipBuyRewardPacket")]
    public class VipBuyRewardPacket : IExtensible
    {
        private int _vipLevel;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="vipLevel", DataFormat=DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return  this._vipLevel; }
            set { this._vipLevel = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
