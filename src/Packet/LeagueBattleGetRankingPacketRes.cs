/*
 * Returns a finished battle as one protobuf message. Its required fields are errorCode, a
 * FinalResult value, a 64-bit fightingDate and the two sides' LeagueBattleLeagueData, and it adds
 * a repeated list of LeagueBattleRankData. The list is readonly and has no setter, so it is never
 * null and deserialization appends to it through Add.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetRankingPacketRes")]
    public class LeagueBattleGetRankingPacketRes : IExtensible
    {
        /// <summary>
        /// WIN, LOSE and TIE travel as varints 0, 1 and 2. Because WIN is 0, a new instance whose
        /// finalResult was never set reads as WIN.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"FinalResult")]
        public enum FinalResult
        {
            [ProtoBuf.ProtoEnum(Name=@"WIN", Value=0)]
            WIN = 0,

            [ProtoBuf.ProtoEnum(Name=@"LOSE", Value=1)]
            LOSE = 1,

            [ProtoBuf.ProtoEnum(Name=@"TIE", Value=2)]
            TIE = 2
        }

        private int _errorCode;
        private FinalResult _finalResult;
        private long _fightingDate;
        private LeagueBattleLeagueData _myLeagueData;
        private LeagueBattleLeagueData _pkLeagueData;
        private readonly System.Collections.Generic.List<LeagueBattleRankData> _playerResultList = new System.Collections.Generic.List<LeagueBattleRankData>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Written as the enum number under key 0x10, so TIE encodes as 10 02.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="finalResult", DataFormat=DataFormat.Default)]
        public FinalResult finalResult
        {
            get { return  this._finalResult; }
            set { this._finalResult = value; }
        }

        /// <summary>
        /// A sign-extended varint like the other times, so a negative value costs ten bytes after
        /// the tag.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="fightingDate", DataFormat=DataFormat.TwosComplement)]
        public long fightingDate
        {
            get { return  this._fightingDate; }
            set { this._fightingDate = value; }
        }

        /// <summary>
        /// myLeagueData and pkLeagueData share a type and differ only by tag, 4 and 5.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="myLeagueData", DataFormat=DataFormat.Default)]
        public LeagueBattleLeagueData myLeagueData
        {
            get { return  this._myLeagueData; }
            set { this._myLeagueData = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="pkLeagueData", DataFormat=DataFormat.Default)]
        public LeagueBattleLeagueData pkLeagueData
        {
            get { return  this._pkLeagueData; }
            set { this._pkLeagueData = value; }
        }

        /// <summary>
        /// Entries keep their wire order, each written as a tag-6 length-delimited item with key
        /// 0x32.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name="playerResultList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueBattleRankData> playerResultList
        {
            get { return  this._playerResultList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
