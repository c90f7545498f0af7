/*
 * Represents one chat message: the speaker as a nested ChatMember, the channel type, a target id,
 * the time of speaking and the text. Every field is required and is written in tag order, 1 to 5.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatMessage")]
    public class ChatMessage : IExtensible
    {
        /// <summary>
        /// The speaker is embedded in full, so each message repeats the member's nickname and other
        /// fields rather than pointing to them by id.
        /// </summary>
        private ChatMember _speaker;
        private ChatChannelType _chatChannelType;
        private int _targetId;
        /// <summary>
        /// A 64-bit varint; this class sets no unit or epoch for it.
        /// </summary>
        private long _speakTime;
        /// <summary>
        /// The text is written as UTF-8 under the key (5 &lt;&lt; 3) | 2 = 42.
        /// </summary>
        private string _message;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="speaker", DataFormat=DataFormat.Default)]
        public ChatMember speaker
        {
            get { return  this._speaker; }
            set { this._speaker = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="chatChannelType", DataFormat=DataFormat.Default)]
        public ChatChannelType chatChannelType
        {
            get { return  this._chatChannelType; }
            set { this._chatChannelType = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="targetId", DataFormat=DataFormat.TwosComplement)]
        public int targetId
        {
            get { return  this._targetId; }
            set { this._targetId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="speakTime", DataFormat=DataFormat.TwosComplement)]
        public long speakTime
        {
            get { return  this._speakTime; }
            set { this._speakTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="message", DataFormat=DataFormat.Default)]
        public string message
        {
            get { return  this._message; }
            set { this._message = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
