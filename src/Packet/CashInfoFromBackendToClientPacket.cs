/*
 * Sends vipLevel and nowPurchaseMoney as two required int varints. CashBuyPacketRes and
 * CashGetBasicInfoPacketRes carry the same pair of members with the same types, but under tags 3
 * and 4 rather than 1 and 2 as here, so these messages are not interchangeable on the wire.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashInfoFromBackendToClientPacket")]
    public class CashInfoFromBackendToClientPacket : IExtensible
    {
        private int _vipLevel;
        private int _nowPurchaseMoney;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="vipLevel", DataFormat=DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return  this._vipLevel; }
            set { this._vipLevel = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nowPurchaseMoney", DataFormat=DataFormat.TwosComplement)]
        public int nowPurchaseMoney
        {
            get { return  this._nowPurchaseMoney; }
            set { this._nowPurchaseMoney = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
