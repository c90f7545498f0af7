/*
 * Returns a battle snapshot as one protobuf message. The required fields are errorCode,
 * fightState, the two sides' LeagueBattleLeagueData, a nested score message and actionPointMax. It
 * also holds repeated lists of LeagueBattleGridData and LeagueBattleFlagBcPacket, which are
 * readonly and have no setter. protobuf-net fills those lists by Add, so they are never null, and
 * deserializing into an instance that already holds entries appends to them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetFightStatePacketRes")]
    public class LeagueBattleGetFightStatePacketRes : IExtensible
    {
        /// <summary>
        /// Names the values 0 to 2 with fixed wire numbers. fightState below is a plain int, so a
        /// reader casts it, and an int such as 5 passes through without matching any member.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"FightState")]
        public enum FightState
        {
            [ProtoBuf.ProtoEnum(Name=@"Normal", Value=0)]
            Normal = 0,

            [ProtoBuf.ProtoEnum(Name=@"MonsterOver", Value=1)]
            MonsterOver = 1,

            [ProtoBuf.ProtoEnum(Name=@"OtherTeamOver", Value=2)]
            OtherTeamOver = 2
        }

        private int _errorCode;
        private int _fightState;
        private LeagueBattleLeagueData _myLeagueData;
        private LeagueBattleLeagueData _pkLeagueData;
        private LeagueBattleScoreBcPacket _score;
        private int _actionPointMax;
        private readonly System.Collections.Generic.List<LeagueBattleGridData> _gridDatas = new System.Collections.Generic.List<LeagueBattleGridData>();
        private readonly System.Collections.Generic.List<LeagueBattleFlagBcPacket> _flagDatas = new System.Collections.Generic.List<LeagueBattleFlagBcPacket>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Sent as a TwosComplement varint rather than as the enum type: fightState = 1,
        /// MonsterOver when cast, encodes as 10 01.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="fightState", DataFormat=DataFormat.TwosComplement)]
        public int fightState
        {
            get { return  this._fightState; }
            set { this._fightState = value; }
        }

        /// <summary>
        /// myLeagueData and pkLeagueData share one message type and differ only by tag, 3 and 4, so
        /// swapping the tags swaps the sides a reader sees.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="myLeagueData", DataFormat=DataFormat.Default)]
        public LeagueBattleLeagueData myLeagueData
        {
            get { return  this._myLeagueData; }
            set { this._myLeagueData = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="pkLeagueData", DataFormat=DataFormat.Default)]
        public LeagueBattleLeagueData pkLeagueData
        {
            get { return  this._pkLeagueData; }
            set { this._pkLeagueData = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="score", DataFormat=DataFormat.Default)]
        public LeagueBattleScoreBcPacket score
        {
            get { return  this._score; }
            set { this._score = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="actionPointMax", DataFormat=DataFormat.TwosComplement)]
        public int actionPointMax
        {
            get { return  this._actionPointMax; }
            set { this._actionPointMax = value; }
        }

        /// <summary>
        /// Each grid becomes its own length-delimited tag-7 entry with key 0x3A; with no grids,
        /// nothing is written for this field.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name="gridDatas", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueBattleGridData> gridDatas
        {
            get { return  this._gridDatas; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, Name="flagDatas", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueBattleFlagBcPacket> flagDatas
        {
            get { return  this._flagDatas; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
