/*
 * Protobuf-net message holding a required 32-bit systemId and four repeated columns: player names
 * as strings and three lists of 64-bit values. Each list is its own repeated field, written
 * element by element under its own tag. Nothing here ties their lengths together, so entries
 * correspond by index only when the sender fills every list in step.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="RankingData")]
    public class RankingData : IExtensible
    {
        private int _systemId;
        /// <summary>
        /// All four lists are created with the object and exposed without setters, so they are
        /// never null, and a deserialize into an existing instance appends rather than replaces.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _playerName = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.List<long> _leaderId = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> _leaderTreasure = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> _leaderHolyTreasure = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="systemId", DataFormat=DataFormat.TwosComplement)]
        public int systemId
        {
            get { return  this._systemId; }
            set { this._systemId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="playerName", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> playerName
        {
            get { return  this._playerName; }
        }

        /// <summary>
        /// Without IsPacked each long is written with its own tag; an empty list writes nothing at
        /// all.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name="leaderId", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> leaderId
        {
            get { return  this._leaderId; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, Name="leaderTreasure", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> leaderTreasure
        {
            get { return  this._leaderTreasure; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="leaderHolyTreasure", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> leaderHolyTreasure
        {
            get { return  this._leaderHolyTreasure; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
