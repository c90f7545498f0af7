/*
 * Request message whose only field is an invite code string, written by protobuf-net as a
 * length-prefixed UTF-8 string under tag 1. Unknown fields read from the wire are kept in the
 * extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetInviteRewardPacket")]
    public class GetInviteRewardPacket : IExtensible
    {
        private string _inviteCode;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so protobuf-net writes this field even when it holds an empty string.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="inviteCode", DataFormat=DataFormat.Default)]
        public string inviteCode
        {
            get { return  this._inviteCode; }
            set { this._inviteCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
