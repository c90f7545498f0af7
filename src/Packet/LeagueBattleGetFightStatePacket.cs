/*
 * Declares a protobuf message without fields; it serializes to zero bytes, and only
 * extensionObject, created on demand, can retain received fields.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetFightStatePacket")]
    public class LeagueBattleGetFightStatePacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
