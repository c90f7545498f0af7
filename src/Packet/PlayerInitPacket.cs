/*
 * Protobuf-net message holding eleven required player fields: eight 32-bit integers, one 64-bit
 * integer and two strings. Every member is marked required, so each is written on every
 * serialization even when it holds its default. Field numbers 1 through 11 fix the wire layout, so
 * renumbering a tag breaks decoding by the other side, while renaming a C# property does not.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PlayerInitPacket")]
    public class PlayerInitPacket : IExtensible
    {
        private int _playerId;
        /// <summary>
        /// The string fields have no default, so a freshly built instance carries null for
        /// playerName and inviteCode until they are assigned.
        /// </summary>
        private string _playerName;
        private int _playerLv;
        private int _playerExp;
        private int _vipLv;
        private int _leaderPartnerId;
        /// <summary>
        /// The only 64-bit member; the other numeric members are int, so values outside the 32-bit
        /// range fit only here.
        /// </summary>
        private long _nextAddBpTime;
        private string _inviteCode;
        private int _maxFriendLimit;
        private int _sendGiftCount;
        private int _deleteFriendCount;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 as a two's-complement varint: a non-negative id takes one to five bytes, and a
        /// negative id always takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        /// <summary>
        /// DataFormat.Default for a string means a length-prefixed UTF-8 value on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="playerName", DataFormat=DataFormat.Default)]
        public string playerName
        {
            get { return  this._playerName; }
            set { this._playerName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="playerLv", DataFormat=DataFormat.TwosComplement)]
        public int playerLv
        {
            get { return  this._playerLv; }
            set { this._playerLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="playerExp", DataFormat=DataFormat.TwosComplement)]
        public int playerExp
        {
            get { return  this._playerExp; }
            set { this._playerExp = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="vipLv", DataFormat=DataFormat.TwosComplement)]
        public int vipLv
        {
            get { return  this._vipLv; }
            set { this._vipLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="leaderPartnerId", DataFormat=DataFormat.TwosComplement)]
        public int leaderPartnerId
        {
            get { return  this._leaderPartnerId; }
            set { this._leaderPartnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="nextAddBpTime", DataFormat=DataFormat.TwosComplement)]
        public long nextAddBpTime
        {
            get { return  this._nextAddBpTime; }
            set { this._nextAddBpTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="inviteCode", DataFormat=DataFormat.Default)]
        public string inviteCode
        {
            get { return  this._inviteCode; }
            set { this._inviteCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="maxFriendLimit", DataFormat=DataFormat.TwosComplement)]
        public int maxFriendLimit
        {
            get { return  this._maxFriendLimit; }
            set { this._maxFriendLimit = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="sendGiftCount", DataFormat=DataFormat.TwosComplement)]
        public int sendGiftCount
        {
            get { return  this._sendGiftCount; }
            set { this._sendGiftCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(11, IsRequired=true, Name="deleteFriendCount", DataFormat=DataFormat.TwosComplement)]
        public int deleteFriendCount
        {
            get { return  this._deleteFriendCount; }
            set { this._deleteFriendCount = value; }
        }

        /// <summary>
        /// The explicit implementation keeps the extension hook off the public surface;
        /// protobuf-net calls it to store unrecognised tags, so extra fields from a sender survive
        /// a round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
