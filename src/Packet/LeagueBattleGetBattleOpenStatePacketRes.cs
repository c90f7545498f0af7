/*
 * Answers with nine required fields in one protobuf message: errorCode, a LeagueTimeState value,
 * the isJoin flag, four 64-bit times, leagueMoney and a nested LeagueBattleLeagueData. The nested
 * enum fixes the wire numbers of the four states. Every scalar is written even when zero or false,
 * so an instance with default scalars still carries each tag.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetBattleOpenStatePacketRes")]
    public class LeagueBattleGetBattleOpenStatePacketRes : IExtensible
    {
        /// <summary>
        /// Each ProtoEnum Value equals the C# value, so Join through Over travel as varints 0 to 3;
        /// renumbering a member changes what the other side reads.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"LeagueTimeState")]
        public enum LeagueTimeState
        {
            [ProtoBuf.ProtoEnum(Name=@"Join", Value=0)]
            Join = 0,

            [ProtoBuf.ProtoEnum(Name=@"Open", Value=1)]
            Open = 1,

            [ProtoBuf.ProtoEnum(Name=@"Fight", Value=2)]
            Fight = 2,

            [ProtoBuf.ProtoEnum(Name=@"Over", Value=3)]
            Over = 3
        }

        private int _errorCode;
        private LeagueTimeState _state;
        private bool _isJoin;
        private long _joinTime;
        private long _pairTime;
        private long _openTime;
        private long _endTime;
        private int _leagueMoney;
        private LeagueBattleLeagueData _leagueData;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Written as the enum's varint number, so state = Fight sends 10 02, where tag 2 gives the
        /// key 0x10.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="state", DataFormat=DataFormat.Default)]
        public LeagueTimeState state
        {
            get { return  this._state; }
            set { this._state = value; }
        }

        /// <summary>
        /// A bool goes out as varint 0 or 1, so isJoin = true encodes as 18 01.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isJoin", DataFormat=DataFormat.Default)]
        public bool isJoin
        {
            get { return  this._isJoin; }
            set { this._isJoin = value; }
        }

        /// <summary>
        /// The four times share one format, a sign-extended varint of up to ten bytes, and nothing
        /// here checks their order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="joinTime", DataFormat=DataFormat.TwosComplement)]
        public long joinTime
        {
            get { return  this._joinTime; }
            set { this._joinTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="pairTime", DataFormat=DataFormat.TwosComplement)]
        public long pairTime
        {
            get { return  this._pairTime; }
            set { this._pairTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="openTime", DataFormat=DataFormat.TwosComplement)]
        public long openTime
        {
            get { return  this._openTime; }
            set { this._openTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="leagueMoney", DataFormat=DataFormat.TwosComplement)]
        public int leagueMoney
        {
            get { return  this._leagueMoney; }
            set { this._leagueMoney = value; }
        }

        /// <summary>
        /// Written as a length-delimited nested message under key 0x4A (tag 9, wire type 2),
        /// followed by its byte length and then its own fields.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="leagueData", DataFormat=DataFormat.Default)]
        public LeagueBattleLeagueData leagueData
        {
            get { return  this._leagueData; }
            set { this._leagueData = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
