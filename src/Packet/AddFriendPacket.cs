/*
 * Protobuf-net message that wraps a single Friend value as required field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AddFriendPacket")]
    public class AddFriendPacket : IExtensible
    {
        private Friend _friend;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded as a nested, length-prefixed message, so its wire key is (1 &lt;&lt; 3) | 2 =
        /// 0x0A, followed by the byte length of the Friend.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="friend", DataFormat=DataFormat.Default)]
        public Friend friend
        {
            get { return  this._friend; }
            set { this._friend = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
