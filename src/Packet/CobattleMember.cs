/*
 * Describes one member with six required fields: int32 index, VIP level and player level under
 * tags 1 to 3, a string nickname under tag 4, a nested Partner message under tag 5 and an int32
 * ready state under tag 6. The partner is written as a length-prefixed submessage, and the
 * nickname as UTF-8 bytes behind a length prefix.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleMember")]
    public class CobattleMember : IExtensible
    {
        private int _index;
        private int _vipLv;
        private int _playerLv;
        /// <summary>
        /// Being marked required, the nickname and partner are expected in every encoded member;
        /// their setters store whatever they are given without checks.
        /// </summary>
        private string _nickname;
        private Partner _partner;
        private int _readyState;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="vipLv", DataFormat=DataFormat.TwosComplement)]
        public int vipLv
        {
            get { return  this._vipLv; }
            set { this._vipLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="playerLv", DataFormat=DataFormat.TwosComplement)]
        public int playerLv
        {
            get { return  this._playerLv; }
            set { this._playerLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="nickname", DataFormat=DataFormat.Default)]
        public string nickname
        {
            get { return  this._nickname; }
            set { this._nickname = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="partner", DataFormat=DataFormat.Default)]
        public Partner partner
        {
            get { return  this._partner; }
            set { this._partner = value; }
        }

        /// <summary>
        /// readyState is a plain int32; the meaning of its values is not defined here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="readyState", DataFormat=DataFormat.TwosComplement)]
        public int readyState
        {
            get { return  this._readyState; }
            set { this._readyState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
