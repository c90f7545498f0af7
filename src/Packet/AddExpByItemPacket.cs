/*
 * Protobuf-net message that pairs a required 64-bit partnerId with a repeated list of Pack
 * entries.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AddExpByItemPacket")]
    public class AddExpByItemPacket : IExtensible
    {
        private long _partnerId;
        /// <summary>
        /// The list is created once and never replaced. The property has no setter, so protobuf-net
        /// adds decoded entries to this same list, and an empty list writes nothing at all.
        /// </summary>
        private readonly System.Collections.Generic.List<Pack> _items = new System.Collections.Generic.List<Pack>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="items", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Pack> items
        {
            get { return  this._items; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
