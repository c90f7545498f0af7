/*
 * Protobuf-net request listing mail ids, so several mails can be named in one message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="DeleteMailPacket")]
    public class DeleteMailPacket : IExtensible
    {
        /// <summary>
        /// Never null. An empty list sends no field at all, and duplicate ids are kept as given,
        /// since nothing here filters them.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _mailId = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="mailId", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> mailId
        {
            get { return this._mailId; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
