/*
 * Defines a request with no fields; it serializes to zero bytes unless extension data read earlier
 * is written back.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGetPartyListPacket")]
    public class CobattleGetPartyListPacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
