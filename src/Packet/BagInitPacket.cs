/*
 * Carries a repeated list of Pack messages at tag 1 and nothing else. Each Pack is written as its
 * own length-prefixed entry, and an empty list gives an empty message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BagInitPacket")]
    public class BagInitPacket : IExtensible
    {
        private readonly System.Collections.Generic.List<Pack> _items = new System.Collections.Generic.List<Pack>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="items", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Pack> items
        {
            get { return this._items; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
