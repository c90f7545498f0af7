/*
 * Describes a protobuf-net message that mixes seven required scalars and strings with two repeated
 * members: catMessage holds strings and goodsOwned holds CashGoodsOwned entries. The scalars have
 * setters, while the lists are reachable only through getters over readonly fields, so
 * deserialization fills the existing lists in place instead of assigning new ones. Tags 1 to 9
 * follow declaration order and define the wire layout.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGetBasicInfoPacketRes")]
    public class CashGetBasicInfoPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// This list is created at construction and never replaced, so catMessage is never null; an
        /// empty list writes nothing for tag 2, because repeated members are not marked required.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _catMessage = new System.Collections.Generic.List<string>();
        private int _vipLevel;
        private int _nowPurchaseMoney;
        /// <summary>
        /// firstTimeBuyState and firstTimeTopUpState are plain int varints with no range set on
        /// them here, so any value the peer sends is kept as it is.
        /// </summary>
        private int _firstTimeBuyState;
        private int _firstTimeTopUpState;
        private string _bigBanner;
        private string _smallBanner;
        /// <summary>
        /// Each CashGoodsOwned is written as its own length-prefixed sub-message under tag 9.
        /// Decoding into an instance that already holds entries adds to those entries instead of
        /// clearing them first.
        /// </summary>
        private readonly System.Collections.Generic.List<CashGoodsOwned> _goodsOwned = new System.Collections.Generic.List<CashGoodsOwned>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="catMessage", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> catMessage
        {
            get { return this._catMessage; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="vipLevel", DataFormat=DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return  this._vipLevel; }
            set { this._vipLevel = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="nowPurchaseMoney", DataFormat=DataFormat.TwosComplement)]
        public int nowPurchaseMoney
        {
            get { return  this._nowPurchaseMoney; }
            set { this._nowPurchaseMoney = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="firstTimeBuyState", DataFormat=DataFormat.TwosComplement)]
        public int firstTimeBuyState
        {
            get { return  this._firstTimeBuyState; }
            set { this._firstTimeBuyState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="firstTimeTopUpState", DataFormat=DataFormat.TwosComplement)]
        public int firstTimeTopUpState
        {
            get { return  this._firstTimeTopUpState; }
            set { this._firstTimeTopUpState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="bigBanner", DataFormat=DataFormat.Default)]
        public string bigBanner
        {
            get { return  this._bigBanner; }
            set { this._bigBanner = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="smallBanner", DataFormat=DataFormat.Default)]
        public string smallBanner
        {
            get { return  this._smallBanner; }
            set { this._smallBanner = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, Name="goodsOwned", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<CashGoodsOwned> goodsOwned
        {
            get { return this._goodsOwned; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
