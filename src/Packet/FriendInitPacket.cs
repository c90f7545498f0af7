/*
 * Carries a repeated Friend field at tag 1 through protobuf-net, plus extensionObject for unknown
 * tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FriendInitPacket")]
    public class FriendInitPacket : IExtensible
    {
        /// <summary>
        /// Read-only and pre-created, so decoding adds to this list instead of replacing it;
        /// entries already present in the instance stay in place.
        /// </summary>
        private readonly System.Collections.Generic.List<Friend> _friends = new System.Collections.Generic.List<Friend>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="friends", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Friend> friends
        {
            get { return this._friends; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
