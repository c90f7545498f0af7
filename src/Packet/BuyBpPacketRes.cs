/*
 * Returns errorCode, int buyBpTime, a nested ItemAmount BpAmount and int shopCoinLast at tags 1 to
 * 4. All are required, so every int is written even when it is 0.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BuyBpPacketRes")]
    public class BuyBpPacketRes : IExtensible
    {
        private int _errorCode;
        private int _buyBpTime;
        /// <summary>
        /// Starts null, and nothing here creates a default ItemAmount, so a response built in code
        /// has no BpAmount until one is assigned.
        /// </summary>
        private ItemAmount _BpAmount;
        private int _shopCoinLast;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="buyBpTime", DataFormat=DataFormat.TwosComplement)]
        public int buyBpTime
        {
            get { return  this._buyBpTime; }
            set { this._buyBpTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="BpAmount", DataFormat=DataFormat.Default)]
        public ItemAmount BpAmount
        {
            get { return  this._BpAmount; }
            set { this._BpAmount = value; }
        }

        /// <summary>
        /// Uses the same tag 4 and type as shopCoinLast in BuyApPacketRes and BuyMoneyPacketRes, so
        /// code that reads it can treat the three responses alike.
        /// </summary>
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
