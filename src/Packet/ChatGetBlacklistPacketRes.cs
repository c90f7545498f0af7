/*
 * Reply that lists ChatMember entries together with a required result code.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatGetBlacklistPacketRes")]
    public class ChatGetBlacklistPacketRes : IExtensible
    {
        /// <summary>
        /// Each member is a separate length-delimited record under key byte 10. An empty list sends
        /// nothing for tag 1, and this read-only list is filled by appending during
        /// deserialization.
        /// </summary>
        private readonly System.Collections.Generic.List<ChatMember> _blackPlayers = new System.Collections.Generic.List<ChatMember>();
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="blackPlayers", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChatMember> blackPlayers
        {
            get { return this._blackPlayers; }
        }

        /// <summary>
        /// Tag 2 is required, so it is written after the list even when it is zero.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
