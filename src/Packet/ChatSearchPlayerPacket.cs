/*
 * Protobuf-net request with one required string field holding the search keyword.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatSearchPlayerPacket")]
    public class ChatSearchPlayerPacket : IExtensible
    {
        private string _keyword;
        private IExtension extensionObject;

        /// <summary>
        /// Default format writes the string as a length-prefixed UTF-8 value under tag 1. The text
        /// is sent as given, with no trimming here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="keyword", DataFormat=DataFormat.Default)]
        public string keyword
        {
            get { return  this._keyword; }
            set { this._keyword = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
