/*
 * Describes one row of a league battle ranking as a protobuf-net message. The row pairs a rank and
 * a score with a leader partner id, a player name and level, a league name, a breakTeamNumber
 * count and an isGetLuckyGift flag. Every member is required, so all eight fields are always on
 * the wire. Unknown incoming fields are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleRankData")]
    public class LeagueBattleRankData : IExtensible
    {
        private int _rank;
        private long _leaderPartnerId;
        private string _playerName;
        private string _leagueName;
        private int _playerLv;
        private int _score;
        private int _breakTeamNumber;
        private bool _isGetLuckyGift;
        private IExtension extensionObject;

        /// <summary>
        /// The tag numbers 1 to 8 identify the fields on the wire, whatever their order in the
        /// class. Renumbering a tag breaks compatibility with peers that use the old numbers, while
        /// renaming a property does not.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="leaderPartnerId", DataFormat=DataFormat.TwosComplement)]
        public long leaderPartnerId
        {
            get { return  this._leaderPartnerId; }
            set { this._leaderPartnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="playerName", DataFormat=DataFormat.Default)]
        public string playerName
        {
            get { return  this._playerName; }
            set { this._playerName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="leagueName", DataFormat=DataFormat.Default)]
        public string leagueName
        {
            get { return  this._leagueName; }
            set { this._leagueName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="playerLv", DataFormat=DataFormat.TwosComplement)]
        public int playerLv
        {
            get { return  this._playerLv; }
            set { this._playerLv = value; }
        }

        /// <summary>
        /// Nothing here ties score to rank or checks either one, so any int, negative included, is
        /// sent exactly as set.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="score", DataFormat=DataFormat.TwosComplement)]
        public int score
        {
            get { return  this._score; }
            set { this._score = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="breakTeamNumber", DataFormat=DataFormat.TwosComplement)]
        public int breakTeamNumber
        {
            get { return  this._breakTeamNumber; }
            set { this._breakTeamNumber = value; }
        }

        /// <summary>
        /// A bool in Default format is a varint of 0 or 1. Because the field is required, false is
        /// still written and is not left out.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="isGetLuckyGift", DataFormat=DataFormat.Default)]
        public bool isGetLuckyGift
        {
            get { return  this._isGetLuckyGift; }
            set { this._isGetLuckyGift = value; }
        }

        /// <summary>
        /// Gives protobuf-net the lazily created store for fields this class does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
