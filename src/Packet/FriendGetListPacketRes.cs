/*
 * Returns two repeated fields through protobuf-net: a list of Friend at tag 1 and a list of ints
 * at tag 2. extensionObject holds any other tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FriendGetListPacketRes")]
    public class FriendGetListPacketRes : IExtensible
    {
        /// <summary>
        /// Both lists are created up front and have no setters, so protobuf-net appends decoded
        /// items into them and they are never null; an empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<Friend> _friends = new System.Collections.Generic.List<Friend>();
        private readonly System.Collections.Generic.List<int> _giftList = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="friends", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Friend> friends
        {
            get { return this._friends; }
        }

        /// <summary>
        /// Not packed, so each int is written with its own key, and three entries cost at least six
        /// bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="giftList", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> giftList
        {
            get { return this._giftList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
