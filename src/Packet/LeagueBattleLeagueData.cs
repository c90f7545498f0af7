/*
 * Holds one league's standing in a league battle as a protobuf-net message: its name, a partner
 * id, win, loss and tie counts, and a leader flag. All six fields are required, so each one is
 * written on every serialization even when it holds its default value.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleLeagueData")]
    public class LeagueBattleLeagueData : IExtensible
    {
        private string _leagueName;
        private long _leaguePartnerId;
        private int _leagueWin;
        private int _leagueLose;
        private int _leagueTie;
        private bool _isLeader;
        /// <summary>
        /// Stores wire fields that have no matching member here, so a message read and written
        /// again keeps them. It stays null until protobuf-net asks with createIfMissing set to
        /// true.
        /// </summary>
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="leagueName", DataFormat=DataFormat.Default)]
        public string leagueName
        {
            get { return  this._leagueName; }
            set { this._leagueName = value; }
        }

        /// <summary>
        /// TwosComplement writes the long as a plain varint, so a small positive id takes a few
        /// bytes and any negative value always takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="leaguePartnerId", DataFormat=DataFormat.TwosComplement)]
        public long leaguePartnerId
        {
            get { return  this._leaguePartnerId; }
            set { this._leaguePartnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="leagueWin", DataFormat=DataFormat.TwosComplement)]
        public int leagueWin
        {
            get { return  this._leagueWin; }
            set { this._leagueWin = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="leagueLose", DataFormat=DataFormat.TwosComplement)]
        public int leagueLose
        {
            get { return  this._leagueLose; }
            set { this._leagueLose = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="leagueTie", DataFormat=DataFormat.TwosComplement)]
        public int leagueTie
        {
            get { return  this._leagueTie; }
            set { this._leagueTie = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="isLeader", DataFormat=DataFormat.Default)]
        public bool isLeader
        {
            get { return  this._isLeader; }
            set { this._isLeader = value; }
        }

        /// <summary>
        /// This is an explicit interface member, so it can only be reached through an IExtensible
        /// reference. Extensible reads the extension field or creates it lazily through the ref.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
