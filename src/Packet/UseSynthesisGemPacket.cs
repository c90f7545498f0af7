/*
 * Request to make a gem by synthesis: the item and amount wanted, and the items and amounts spent
 * on it.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="UseSynthesisGemPacket")]
    public class UseSynthesisGemPacket : IExtensible
    {
        private ItemAmount _toItem;
        /// <summary>
        /// Read-only and created with the instance, so callers fill it with Add. It is not
        /// required, so an empty list writes nothing. When decoding, protobuf-net adds the entries
        /// to this same list.
        /// </summary>
        private readonly System.Collections.Generic.List<ItemAmount> _fromItems = new System.Collections.Generic.List<ItemAmount>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="toItem", DataFormat=DataFormat.Default)]
        public ItemAmount toItem
        {
            get { return  this._toItem; }
            set { this._toItem = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="fromItems", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> fromItems
        {
            get { return  this._fromItems; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
