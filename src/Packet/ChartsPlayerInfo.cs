/*
 * Describes one player on a chart: an id, a nickname, a level, power, a rank point, a rank, a
 * partner lineup and leader equipment ids. Ten scalar fields are required and always written. The
 * two repeated lists, tags 7 and 11, are optional and are left out when empty. Nothing here checks
 * that the partner id list and the star rank list have the same length.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsPlayerInfo")]
    public class ChartsPlayerInfo : IExtensible
    {
        private int _id;
        private string _nickname;
        private int _playerLv;
        private int _power;
        private int _rankPoint;
        private int _rank;
        /// <summary>
        /// Repeated long ids are written unpacked: each element gets its own key byte, (7 &lt;&lt;
        /// 3) | 0 = 56, and its own varint, so three partners cost three keys.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerId = new System.Collections.Generic.List<long>();
        private long _leaderId;
        private long _leaderHolyTreasure;
        private long _leaderTreasure;
        private readonly System.Collections.Generic.List<int> _partnerStarRank = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Required string, written length-delimited under the key (2 &lt;&lt; 3) | 2 = 18.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nickname", DataFormat=DataFormat.Default)]
        public string nickname
        {
            get { return  this._nickname; }
            set { this._nickname = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="playerLv", DataFormat=DataFormat.TwosComplement)]
        public int playerLv
        {
            get { return  this._playerLv; }
            set { this._playerLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="power", DataFormat=DataFormat.TwosComplement)]
        public int power
        {
            get { return  this._power; }
            set { this._power = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="rankPoint", DataFormat=DataFormat.TwosComplement)]
        public int rankPoint
        {
            get { return  this._rankPoint; }
            set { this._rankPoint = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerId
        {
            get { return this._partnerId; }
        }

        /// <summary>
        /// Tags 8 to 10 are required, so each leader field is written even when zero, as a key byte
        /// followed by one 0 byte.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="leaderId", DataFormat=DataFormat.TwosComplement)]
        public long leaderId
        {
            get { return  this._leaderId; }
            set { this._leaderId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="leaderHolyTreasure", DataFormat=DataFormat.TwosComplement)]
        public long leaderHolyTreasure
        {
            get { return  this._leaderHolyTreasure; }
            set { this._leaderHolyTreasure = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="leaderTreasure", DataFormat=DataFormat.TwosComplement)]
        public long leaderTreasure
        {
            get { return  this._leaderTreasure; }
            set { this._leaderTreasure = value; }
        }

        /// <summary>
        /// Star ranks are tag 11, so each element's key is (11 &lt;&lt; 3) | 0 = 88. That key still
        /// fits in one byte because it is below 128.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(11, Name="partnerStarRank", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> partnerStarRank
        {
            get { return this._partnerStarRank; }
        }

        /// <summary>
        /// Lets protobuf-net keep fields whose tags this class does not declare. The store is
        /// created only when createIfMissing is true, so a message with no unknown fields never
        /// allocates one.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
