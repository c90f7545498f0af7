/*
 * Protobuf-net reply holding the ChatMember entries found by a search, plus a required error code.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatSearchPlayerPacketRes")]
    public class ChatSearchPlayerPacketRes : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so the list is never null. With no setter, protobuf-net
        /// deserializes by adding into this same instance.
        /// </summary>
        private readonly System.Collections.Generic.List<ChatMember> _players = new System.Collections.Generic.List<ChatMember>();
        private int _errorCode;
        private IExtension extensionObject;

        /// <summary>
        /// Not required: an empty list writes nothing, and each entry goes out as its own field-1
        /// sub-message.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name="players", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChatMember> players
        {
            get { return this._players; }
        }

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
