/*
 * Reply with a required error code, a repeated list of Acquisition messages, and a required cost
 * given as an ItemAmount.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PackageBuyTypePacketRes")]
    public class PackageBuyTypePacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Readonly list filled by appending. When no items are sent, it stays empty rather than
        /// null.
        /// </summary>
        private readonly System.Collections.Generic.List<Acquisition> _items = new System.Collections.Generic.List<Acquisition>();
        /// <summary>
        /// Starts null, unlike the items list, so cost is null on a new reply until it is set or
        /// deserialized.
        /// </summary>
        private ItemAmount _cost;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="items", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Acquisition> items
        {
            get { return this._items; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="cost", DataFormat=DataFormat.Default)]
        public ItemAmount cost
        {
            get { return  this._cost; }
            set { this._cost = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
