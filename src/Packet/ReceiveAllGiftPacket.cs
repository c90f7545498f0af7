/*
 * Protobuf-net message carrying a repeated list of 32-bit ids and nothing else; an empty list
 * serializes to zero bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ReceiveAllGiftPacket")]
    public class ReceiveAllGiftPacket : IExtensible
    {
        /// <summary>
        /// Get-only and initialised here, so the list is never null and callers fill it in place
        /// with Add.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _ids = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="ids", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> ids
        {
            get { return this._ids; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
