/*
 * Protobuf-net message carrying a repeated list of Marquee sub-messages, each encoded as its own
 * length-prefixed entry under tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="RefreshDefaultMarqueePacketBc")]
    public class RefreshDefaultMarqueePacketBc : IExtensible
    {
        /// <summary>
        /// The list is never null and get-only; deserialization adds entries, so a message with no
        /// entries leaves a fresh list empty.
        /// </summary>
        private readonly System.Collections.Generic.List<Marquee> _marquees = new System.Collections.Generic.List<Marquee>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="marquees", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Marquee> marquees
        {
            get { return  this._marquees; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
