/*
 * Reply carrying a result code and a list of ChatMessage entries.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatGetMessagePacketRes")]
    public class ChatGetMessagePacketRes : IExtensible
    {
        /// <summary>
        /// Here the code is tag 1 and the list is tag 2, the reverse of ChatGetBlacklistPacketRes,
        /// so the error code is written before the messages.
        /// </summary>
        private int _errorCode;
        /// <summary>
        /// Read-only and never null; an empty history sends no bytes for tag 2.
        /// </summary>
        private readonly System.Collections.Generic.List<ChatMessage> _messages = new System.Collections.Generic.List<ChatMessage>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="messages", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChatMessage> messages
        {
            get { return this._messages; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
