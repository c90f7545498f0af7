/*
 * Identifies a chat participant by player id, level, nickname, invite code and leader partner id.
 * It is nested in ChatMessage as the speaker and listed in ChatGetBlacklistPacketRes. All five
 * fields are required, so each one is written on every serialization.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatMember")]
    public class ChatMember : IExtensible
    {
        private int _playerId;
        private int _lv;
        /// <summary>
        /// Required strings are written length-delimited: the nickname under key 26 and the invite
        /// code under key 34. Each key is followed by the string's UTF-8 byte length and then its
        /// bytes.
        /// </summary>
        private string _nickname;
        private string _inviteCode;
        private long _leaderPartnerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="nickname", DataFormat=DataFormat.Default)]
        public string nickname
        {
            get { return  this._nickname; }
            set { this._nickname = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="inviteCode", DataFormat=DataFormat.Default)]
        public string inviteCode
        {
            get { return  this._inviteCode; }
            set { this._inviteCode = value; }
        }

        /// <summary>
        /// A 64-bit varint, wider than the 32-bit playerId.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="leaderPartnerId", DataFormat=DataFormat.TwosComplement)]
        public long leaderPartnerId
        {
            get { return  this._leaderPartnerId; }
            set { this._leaderPartnerId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
