/*
 * Protobuf-net message made of a required 64-bit country id and the Node entries listed under it.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Country")]
    public class Country : IExtensible
    {
        private long _countryId;
        /// <summary>
        /// Readonly and never null. Protobuf-net fills it by adding, so merging into an existing
        /// instance appends nodes rather than replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<Node> _nodeArray = new System.Collections.Generic.List<Node>();
        private IExtension extensionObject;

        /// <summary>
        /// A long with TwosComplement is a plain varint of up to ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="countryId", DataFormat=DataFormat.TwosComplement)]
        public long countryId
        {
            get { return  this._countryId; }
            set { this._countryId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="nodeArray", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Node> nodeArray
        {
            get { return this._nodeArray; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
