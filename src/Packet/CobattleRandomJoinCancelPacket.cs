/*
 * Defines a message with no fields, whose type alone is the signal; a new instance serializes to
 * an empty byte sequence.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleRandomJoinCancelPacket")]
    public class CobattleRandomJoinCancelPacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
