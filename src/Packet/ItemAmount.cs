/*
 * A protobuf-net message pairing an item id with an amount and an optional isIdentify flag, plus a
 * computed item property that resolves the id through the bag service each time it is read.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ItemAmount")]
    public class ItemAmount : IExtensible
    {
        private long _itemId;
        private int _amount;
        private bool _isIdentify;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="itemId", DataFormat=DataFormat.TwosComplement)]
        public long itemId
        {
            get { return  this._itemId; }
            set { this._itemId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public int amount
        {
            get { return  this._amount; }
            set { this._amount = value; }
        }

        /// <summary>
        /// Not marked required, so protobuf-net may leave it off the wire when false; a missing
        /// value reads back as false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name="isIdentify", DataFormat=DataFormat.Default)]
        public bool isIdentify
        {
            get { return  this._isIdentify; }
            set { this._isIdentify = value; }
        }

        /// <summary>
        /// Not a proto member and skipped by Json.NET; it does a fresh lookup on every read, and
        /// whatever GetItemDataById returns for an unknown id comes back as is.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ItemData item
        {
            get { return TeldatiaModuleManager.dataModule.bagService.GetItemDataById(this.itemId); }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
