/*
 * Message with two repeated fields: partnerIds as longs and powers as ints.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PartnerSyncPacket")]
    public class PartnerSyncPacket : IExtensible
    {
        /// <summary>
        /// Nothing in this class keeps partnerIds and powers the same length or in the same order.
        /// Neither is marked packed, so each element is written with its own field tag.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<int> _powers = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return  this._partnerIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="powers", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> powers
        {
            get { return  this._powers; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
