/*
 * Message that wraps exactly one Marquee as required protobuf field 1, serialized as a
 * length-prefixed sub-message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MarqueePacketBc")]
    public class MarqueePacketBc : IExtensible
    {
        /// <summary>
        /// Initialized to a new Marquee, so the field is non-null from construction. Assigning null
        /// through the setter replaces it.
        /// </summary>
        private Marquee _marquee = new Marquee();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="marquee", DataFormat=DataFormat.Default)]
        public Marquee marquee
        {
            get { return  this._marquee; }
            set { this._marquee = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
