/*
 * Returns errorCode, int buyMoneyTime, a nested ItemAmount moneyAmount and int shopCoinLast at
 * tags 1 to 4, all marked required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BuyMoneyPacketRes")]
    public class BuyMoneyPacketRes : IExtensible
    {
        private int _errorCode;
        private int _buyMoneyTime;
        /// <summary>
        /// The only field with no default value; it stays null until assigned, whereas the ints
        /// start at 0.
        /// </summary>
        private ItemAmount _moneyAmount;
        private int _shopCoinLast;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="buyMoneyTime", DataFormat=DataFormat.TwosComplement)]
        public int buyMoneyTime
        {
            get { return  this._buyMoneyTime; }
            set { this._buyMoneyTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="moneyAmount", DataFormat=DataFormat.Default)]
        public ItemAmount moneyAmount
        {
            get { return  this._moneyAmount; }
            set { this._moneyAmount = value; }
        }

        /// <summary>
        /// Sits at tag 4, like its counterparts in BuyApPacketRes and BuyBpPacketRes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="shopCoinLast", DataFormat=DataFormat.TwosComplement)]
        public int shopCoinLast
        {
            get { return  this._shopCoinLast; }
            set { this._shopCoinLast = value; }
        }

        /// <summary>
        /// Gives protobuf-net the extension store, which is created only on demand; with
        /// createIfMissing false and no unknown fields read yet, it returns null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
