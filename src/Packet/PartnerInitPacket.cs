/*
 * Message carrying a repeated list of Partner entries as field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PartnerInitPacket")]
    public class PartnerInitPacket : IExtensible
    {
        /// <summary>
        /// Getter-only and readonly, so protobuf-net appends each Partner it reads. An empty
        /// message yields an empty list, never null.
        /// </summary>
        private readonly System.Collections.Generic.List<Partner> _partners = new System.Collections.Generic.List<Partner>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="partners", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Partner> partners
        {
            get { return  this._partners; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
