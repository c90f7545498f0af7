/*
 * Returns four required fields: errorCode at tag 1, int buyApTime at tag 2, a nested ItemAmount
 * apAmount at tag 3 and int shopCoinLast at tag 4. Its layout matches BuyBpPacketRes and
 * BuyMoneyPacketRes field for field and differs only in names.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BuyApPacketRes")]
    public class BuyApPacketRes : IExtensible
    {
        private int _errorCode;
        private int _buyApTime;
        /// <summary>
        /// The only reference field here. It starts null, while the three ints default to 0 and are
        /// still written because they are required.
        /// </summary>
        private ItemAmount _apAmount;
        private int _shopCoinLast;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="buyApTime", DataFormat=DataFormat.TwosComplement)]
        public int buyApTime
        {
            get { return  this._buyApTime; }
            set { this._buyApTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="apAmount", DataFormat=DataFormat.Default)]
        public ItemAmount apAmount
        {
            get { return  this._apAmount; }
            set { this._apAmount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="shopCoinLast", DataFormat=DataFormat.TwosComplement)]
        public int shopCoinLast
        {
            get { return  this._shopCoinLast; }
            set { this._shopCoinLast = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
