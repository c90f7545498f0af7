/*
 * Returns two repeated string fields through protobuf-net, imgUrls at tag 1 and activeUrls at tag
 * 2, plus extensionObject for unknown tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetBannerPacketRes")]
    public class GetBannerPacketRes : IExtensible
    {
        /// <summary>
        /// The two lists are independent on the wire; nothing here keeps their counts equal or
        /// pairs entries by index.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _imgUrls = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.List<string> _activeUrls = new System.Collections.Generic.List<string>();
        private IExtension extensionObject;

        /// <summary>
        /// Each string is written as its own length-prefixed entry, and an empty list writes no tag
        /// 1 at all.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name="imgUrls", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> imgUrls
        {
            get { return this._imgUrls; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="activeUrls", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> activeUrls
        {
            get { return this._activeUrls; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
