/*
 * Protobuf-net message with one required integer, version, written as field 1. Unknown fields read
 * from the wire are kept in the extension object, so they survive re-serialization.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="StoreVerCheckPacketRes")]
    public class StoreVerCheckPacketRes : IExtensible
    {
        private int _version;
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it is 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="version", DataFormat=DataFormat.TwosComplement)]
        public int version
        {
            get { return  this._version; }
            set { this._version = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
