/*
 * Protobuf-net message that carries a list of Marquee entries and nothing else.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="DefaultMarqueeInitPacket")]
    public class DefaultMarqueeInitPacket : IExtensible
    {
        /// <summary>
        /// Readonly and preset, so the list is never null. An empty list serializes to zero bytes
        /// and reads back as an empty list, not null.
        /// </summary>
        private readonly System.Collections.Generic.List<Marquee> _defaultMarquees = new System.Collections.Generic.List<Marquee>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="defaultMarquees", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Marquee> defaultMarquees
        {
            get { return this._defaultMarquees; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
