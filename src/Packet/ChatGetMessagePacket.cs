/*
 * Asks for chat messages of one channel type, sent as a required field under tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatGetMessagePacket")]
    public class ChatGetMessagePacket : IExtensible
    {
        private ChatChannelType _chatChannelType;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded with DataFormat.Default and, being required, written even when it holds its
        /// default value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="chatChannelType", DataFormat=DataFormat.Default)]
        public ChatChannelType chatChannelType
        {
            get { return  this._chatChannelType; }
            set { this._chatChannelType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
