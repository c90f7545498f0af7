/*
 * Describes one league member as a protobuf message with eight required fields at tags 1 to 8: id,
 * nickname, level, rank, two contribution counters, last login time and partnerId.
 * LeagueGetMemberListPacketRes and LeagueJoinAnswerPacketRes both nest it, so changes to its tags
 * or types reach both.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueMemberInfo")]
    public class LeagueMemberInfo : IExtensible
    {
        /// <summary>
        /// Rank values on the wire are NORMAL 0, VICE_PRESIDENT 1, PRESIDENT 2 and Trainee 3. They
        /// match LeagueMyInfo.LeagueMemberClass number for number, but the two are separate C#
        /// types, so moving a value between them needs a cast through int.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"LeagueMemberClass")]
        public enum LeagueMemberClass
        {
            [ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=0)]
            NORMAL = 0,

            [ProtoBuf.ProtoEnum(Name=@"VICE_PRESIDENT", Value=1)]
            VICE_PRESIDENT = 1,

            [ProtoBuf.ProtoEnum(Name=@"PRESIDENT", Value=2)]
            PRESIDENT = 2,

            [ProtoBuf.ProtoEnum(Name=@"Trainee", Value=3)]
            Trainee = 3
        }

        private int _playerId;
        private string _nickname;
        private int _lv;
        private LeagueMemberClass _leagueMemberClass;
        /// <summary>
        /// The contribution counters here are int, while LeagueGetInfomationPacketRes carries its
        /// totalContribution as long; copying that long into this field needs an explicit narrowing
        /// cast.
        /// </summary>
        private int _totalContribution;
        private int _todayContribution;
        /// <summary>
        /// lastLoginTime and partnerId are long, and as TwosComplement varints each can take up to
        /// ten bytes.
        /// </summary>
        private long _lastLoginTime;
        private long _partnerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nickname", DataFormat=DataFormat.Default)]
        public string nickname
        {
            get { return  this._nickname; }
            set { this._nickname = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        /// <summary>
        /// The enum is written as the varint of its ProtoEnum value; the default NORMAL (0) is
        /// still sent because the field is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="leagueMemberClass", DataFormat=DataFormat.Default)]
        public LeagueMemberClass leagueMemberClass
        {
            get { return  this._leagueMemberClass; }
            set { this._leagueMemberClass = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="totalContribution", DataFormat=DataFormat.TwosComplement)]
        public int totalContribution
        {
            get { return  this._totalContribution; }
            set { this._totalContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="todayContribution", DataFormat=DataFormat.TwosComplement)]
        public int todayContribution
        {
            get { return  this._todayContribution; }
            set { this._todayContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="lastLoginTime", DataFormat=DataFormat.TwosComplement)]
        public long lastLoginTime
        {
            get { return  this._lastLoginTime; }
            set { this._lastLoginTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        /// <summary>
        /// Unknown fields from a newer encoding are kept here and written back out when the object
        /// is re-encoded.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
