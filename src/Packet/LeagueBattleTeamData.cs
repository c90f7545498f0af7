/*
 * Describes one team in a league battle as a protobuf-net message: a team id, a player name and
 * rank, an own flag, the player's league member class and a nested RivalPartnerInfo. All six
 * fields are required, so each is always written. The nested LeagueMemberClass enum supplies the
 * type of the member class field.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleTeamData")]
    public class LeagueBattleTeamData : IExtensible
    {
        /// <summary>
        /// ProtoEnum fixes the wire values at NORMAL 0, VICE_PRESIDENT 1 and PRESIDENT 2. Because
        /// the field that uses this enum is required, a NORMAL member is still sent explicitly as
        /// 0.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"LeagueMemberClass")]
        public enum LeagueMemberClass
        {
            [ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=0)]
            NORMAL = 0,

            [ProtoBuf.ProtoEnum(Name=@"VICE_PRESIDENT", Value=1)]
            VICE_PRESIDENT = 1,

            [ProtoBuf.ProtoEnum(Name=@"PRESIDENT", Value=2)]
            PRESIDENT = 2
        }

        private long _teamId;
        private string _playerName;
        private int _playerRank;
        private bool _own;
        private LeagueMemberClass _leagueMemberClass;
        private RivalPartnerInfo _characterList;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="teamId", DataFormat=DataFormat.TwosComplement)]
        public long teamId
        {
            get { return  this._teamId; }
            set { this._teamId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="playerName", DataFormat=DataFormat.Default)]
        public string playerName
        {
            get { return  this._playerName; }
            set { this._playerName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="playerRank", DataFormat=DataFormat.TwosComplement)]
        public int playerRank
        {
            get { return  this._playerRank; }
            set { this._playerRank = value; }
        }

        /// <summary>
        /// own is a bool written as a varint of 0 or 1, and it is written even when false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="own", DataFormat=DataFormat.Default)]
        public bool own
        {
            get { return  this._own; }
            set { this._own = value; }
        }

        /// <summary>
        /// The enum goes on the wire as the varint of its mapped value, not as its name.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="leagueMemberClass", DataFormat=DataFormat.Default)]
        public LeagueMemberClass leagueMemberClass
        {
            get { return  this._leagueMemberClass; }
            set { this._leagueMemberClass = value; }
        }

        /// <summary>
        /// Despite the plural name, this holds a single RivalPartnerInfo, written as one
        /// length-prefixed sub-message under tag 6.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="characterList", DataFormat=DataFormat.Default)]
        public RivalPartnerInfo characterList
        {
            get { return  this._characterList; }
            set { this._characterList = value; }
        }

        /// <summary>
        /// Gives protobuf-net the lazily created store for undeclared fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
