/*
 * Sends one required nickname string at tag 1, written as a length prefix followed by the UTF-8
 * bytes, so a five-character ASCII name takes seven bytes including its tag.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChangeNicknamePacket")]
    public class ChangeNicknamePacket : IExtensible
    {
        private string _nickname;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="nickname", DataFormat=DataFormat.Default)]
        public string nickname
        {
            get { return  this._nickname; }
            set { this._nickname = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
