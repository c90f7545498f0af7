/*
 * Returns one required string, bulletinUrl, at tag 1 of a protobuf-net message. extensionObject
 * keeps any unknown tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetBulletinUrlPacketRes")]
    public class GetBulletinUrlPacketRes : IExtensible
    {
        private string _bulletinUrl;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded as a length prefix followed by UTF-8 bytes, and it stays null if tag 1 is
        /// absent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="bulletinUrl", DataFormat=DataFormat.Default)]
        public string bulletinUrl
        {
            get { return  this._bulletinUrl; }
            set { this._bulletinUrl = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
