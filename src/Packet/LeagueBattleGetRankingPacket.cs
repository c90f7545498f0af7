/*
 * Declares a field-less protobuf message that encodes to zero bytes; received fields can live only
 * in the on-demand extensionObject.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetRankingPacket")]
    public class LeagueBattleGetRankingPacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
