/*
 * Protobuf-net message whose only field is a repeated list of Friend sub-messages; an empty result
 * serializes to zero bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="SearchFriendPacketRes")]
    public class SearchFriendPacketRes : IExtensible
    {
        /// <summary>
        /// Never null and get-only, so entries are added in place; each Friend is written as its
        /// own length-prefixed entry under tag 1.
        /// </summary>
        private readonly System.Collections.Generic.List<Friend> _friendList = new System.Collections.Generic.List<Friend>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="friendList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Friend> friendList
        {
            get { return this._friendList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
