/*
 * Message carrying one required string, msg, as protobuf-net field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LogErrorPacket")]
    public class LogErrorPacket : IExtensible
    {
        private string _msg;
        private IExtension extensionObject;

        /// <summary>
        /// DataFormat.Default for a string means UTF-8 bytes behind a length prefix, so an empty
        /// msg still costs a tag and a zero length.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="msg", DataFormat=DataFormat.Default)]
        public string msg
        {
            get { return  this._msg; }
            set { this._msg = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
