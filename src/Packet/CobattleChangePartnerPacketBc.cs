/*
 * Holds a list of Partner messages under tag 1 for protobuf-net. The list is created with the
 * object and has no setter, so deserializing appends into it and it is never null; an empty list
 * writes no bytes.
 */
namespace Packet
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleChangePartnerPacketBc")]
    public class CobattleChangePartnerPacketBc : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<Partner> _partners = new List<Partner>();

        [ProtoBuf.ProtoMemberAttribute(1, Name="partners", DataFormat=DataFormat.Default)]
        public List<Partner> partners
        {
            get { return  this._partners; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
