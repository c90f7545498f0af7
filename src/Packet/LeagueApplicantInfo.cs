/*
 * Describes one applicant as a flat protobuf message of six required fields: level, nickname, VIP
 * level, partner id, partner power and player id. Every field except nickname is a value written
 * even when zero; nickname is a length-delimited UTF-8 string. partnerId is 64-bit, while playerId
 * is a 32-bit int.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueApplicantInfo")]
    public class LeagueApplicantInfo : IExtensible
    {
        private int _lv;
        private string _nickname;
        private int _vipLv;
        private long _partnerId;
        private int _partnerPower;
        private int _playerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        /// <summary>
        /// Tag 2 with wire type 2 makes the key byte 0x12, followed by the byte length and then the
        /// UTF-8 bytes, so a two-letter ASCII name costs four bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nickname", DataFormat=DataFormat.Default)]
        public string nickname
        {
            get { return  this._nickname; }
            set { this._nickname = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="vipLv", DataFormat=DataFormat.TwosComplement)]
        public int vipLv
        {
            get { return  this._vipLv; }
            set { this._vipLv = value; }
        }

        /// <summary>
        /// Stored as a sign-extended varint of up to ten bytes. A value such as 5,000,000,000 fits
        /// here but would overflow playerId's int.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="partnerPower", DataFormat=DataFormat.TwosComplement)]
        public int partnerPower
        {
            get { return  this._partnerPower; }
            set { this._partnerPower = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
