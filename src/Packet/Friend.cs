/*
 * Describes one entry with eleven required protobuf-net fields: ints and longs encoded as varints,
 * plus two strings, inviteCode and name. Because every member is required, each numeric tag is
 * written on every serialization even when its value is 0, so each numeric field costs at least
 * one key byte and one value byte. FriendAgreeBroadcastPacket, FriendGetListPacketRes and
 * FriendInitPacket embed it, and extensionObject keeps unknown tag numbers so that re-encoding
 * does not lose them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Friend")]
    public class Friend : IExtensible
    {
        private int _id;
        private string _inviteCode;
        private int _isSend;
        private long _lastLoginTime;
        private string _name;
        private long _partnerId;
        private int _partnerLv;
        private int _playerLv;
        private int _status;
        private int _bindingType;
        private int _partnerStarRank;
        private IExtension extensionObject;

        /// <summary>
        /// Tag numbers 1 to 11 form the wire contract; renumbering or reusing one breaks decoding
        /// against peers that still use the old numbers.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Strings use DataFormat.Default, which protobuf encodes as a length prefix followed by
        /// UTF-8 bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="inviteCode", DataFormat=DataFormat.Default)]
        public string inviteCode
        {
            get { return  this._inviteCode; }
            set { this._inviteCode = value; }
        }

        /// <summary>
        /// isSend is an int, not a bool, so any varint value round-trips unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isSend", DataFormat=DataFormat.TwosComplement)]
        public int isSend
        {
            get { return  this._isSend; }
            set { this._isSend = value; }
        }

        /// <summary>
        /// Held as a long, so values above int.MaxValue fit, while small positive values stay short
        /// as varints.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="lastLoginTime", DataFormat=DataFormat.TwosComplement)]
        public long lastLoginTime
        {
            get { return  this._lastLoginTime; }
            set { this._lastLoginTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get { return  this._name; }
            set { this._name = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="partnerLv", DataFormat=DataFormat.TwosComplement)]
        public int partnerLv
        {
            get { return  this._partnerLv; }
            set { this._partnerLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="playerLv", DataFormat=DataFormat.TwosComplement)]
        public int playerLv
        {
            get { return  this._playerLv; }
            set { this._playerLv = value; }
        }

        /// <summary>
        /// status is a plain int; FriendStatus declares 0 and 1, but nothing here limits the value
        /// to those two.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="status", DataFormat=DataFormat.TwosComplement)]
        public int status
        {
            get { return  this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// bindingType is a plain int with no enum type applied to it here, so any value is carried
        /// as sent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="bindingType", DataFormat=DataFormat.TwosComplement)]
        public int bindingType
        {
            get { return  this._bindingType; }
            set { this._bindingType = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(11, IsRequired=true, Name="partnerStarRank", DataFormat=DataFormat.TwosComplement)]
        public int partnerStarRank
        {
            get { return  this._partnerStarRank; }
            set { this._partnerStarRank = value; }
        }

        /// <summary>
        /// The explicit implementation keeps GetExtensionObject off the public surface.
        /// Protobuf-net calls it through the interface and creates the store only when
        /// createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
