/*
 * Protobuf-net message carrying a required string keyword and a required 32-bit type, both always
 * written.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="SearchFriendPacket")]
    public class SearchFriendPacket : IExtensible
    {
        /// <summary>
        /// Starts null and has no default; the string is encoded as length-prefixed UTF-8, so its
        /// wire size is its UTF-8 byte count plus the prefix and tag.
        /// </summary>
        private string _keyword;
        private int _type;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="keyword", DataFormat=DataFormat.Default)]
        public string keyword
        {
            get { return  this._keyword; }
            set { this._keyword = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
