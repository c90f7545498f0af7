/*
 * Returns one Acquisition value as tag 1 of a protobuf-net message, with extensionObject keeping
 * any tags this type does not declare.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetAllMailAttachmentPacketRes")]
    public class GetAllMailAttachmentPacketRes : IExtensible
    {
        private Acquisition _items;
        private IExtension extensionObject;

        /// <summary>
        /// Left null after decoding when tag 1 is absent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="items", DataFormat=DataFormat.Default)]
        public Acquisition items
        {
            get { return  this._items; }
            set { this._items = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
