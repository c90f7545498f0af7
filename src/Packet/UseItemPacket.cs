/*
 * Request to use an item, named by a Pack, the same bag entry type the bag service's item lookup
 * returns.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="UseItemPacket")]
    public class UseItemPacket : IExtensible
    {
        private Pack _item;
        private IExtension extensionObject;

        /// <summary>
        /// Starts null. The caller sets it, and it is written as a nested message under member 1.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="item", DataFormat=DataFormat.Default)]
        public Pack item
        {
            get { return  this._item; }
            set { this._item = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
