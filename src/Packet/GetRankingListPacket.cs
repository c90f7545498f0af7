/*
 * Empty protobuf-net request with no fields of its own. Its serialized body is zero bytes unless
 * unknown fields were kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetRankingListPacket")]
    public class GetRankingListPacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
