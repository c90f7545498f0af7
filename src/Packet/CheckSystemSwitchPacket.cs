/*
 * Protobuf-net request with no fields of its own; unless extension data was captured during a
 * read, an instance serializes to zero bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CheckSystemSwitchPacket")]
    public class CheckSystemSwitchPacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
