/*
 * Protobuf-net message with a required 32-bit errorCode, a repeated list of StoreGoods
 * sub-messages, a required 64-bit nextRefreshTime and a required 32-bit refreshCount. The scalar
 * fields are always written, even at zero. The goods list writes one length-prefixed entry per
 * element and nothing when it is empty.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="RefreshGoodsPacketRes")]
    public class RefreshGoodsPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Created with the object and exposed without a setter, so it is never null, and a
        /// deserialize into a reused instance appends rather than replaces.
        /// </summary>
        private readonly System.Collections.Generic.List<StoreGoods> _storeGoodsList = new System.Collections.Generic.List<StoreGoods>();
        private long _nextRefreshTime;
        private int _refreshCount;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="storeGoodsList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<StoreGoods> storeGoodsList
        {
            get { return  this._storeGoodsList; }
        }

        /// <summary>
        /// Declared 64-bit, so it holds values past the 32-bit range that refreshCount, an int,
        /// cannot.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="nextRefreshTime", DataFormat=DataFormat.TwosComplement)]
        public long nextRefreshTime
        {
            get { return  this._nextRefreshTime; }
            set { this._nextRefreshTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="refreshCount", DataFormat=DataFormat.TwosComplement)]
        public int refreshCount
        {
            get { return  this._refreshCount; }
            set { this._refreshCount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
