/*
 * Message holding a list of Hint entries as repeated field 1. It has no other members, so an empty
 * list serializes to no bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="HintPacketBc")]
    public class HintPacketBc : IExtensible
    {
        /// <summary>
        /// Readonly, so callers add or clear entries rather than replace the list.
        /// </summary>
        private readonly System.Collections.Generic.List<Hint> _hints = new System.Collections.Generic.List<Hint>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="hints", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Hint> hints
        {
            get { return this._hints; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
