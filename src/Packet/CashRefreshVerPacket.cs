/*
 * Declares a protobuf-net message with no members, so it serializes to zero bytes apart from any
 * unknown fields held in its extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashRefreshVerPacket")]
    public class CashRefreshVerPacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
