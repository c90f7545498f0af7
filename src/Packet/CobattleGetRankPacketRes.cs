/*
 * Returns the caller's own rank, PR and item value as three required int32 fields, tags 1 to 3,
 * followed by four repeated lists: ranks, partner ids, player names and item values, tags 4 to 7.
 * The three single fields are always written, even when zero, while an empty list writes nothing.
 */
namespace Packet
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGetRankPacketRes")]
    public class CobattleGetRankPacketRes : IExtensible
    {
        private int _myRank;
        private int _myPR;
        private int _myItemValue;
        private IExtension extensionObject;
        /// <summary>
        /// The four lists are readonly and created here, so readers never see null and
        /// deserializing adds to them; none is checked against the others' length, so reading them
        /// row by row by index relies on what the sender filled in.
        /// </summary>
        private readonly List<int> _ranks = new List<int>();
        private readonly List<long> _partnerIds = new List<long>();
        private readonly List<string> _playerNames = new List<string>();
        private readonly List<int> _itemValues = new List<int>();

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="myRank", DataFormat=DataFormat.TwosComplement)]
        public int myRank
        {
            get { return  this._myRank; }
            set { this._myRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="myPR", DataFormat=DataFormat.TwosComplement)]
        public int myPR
        {
            get { return  this._myPR; }
            set { this._myPR = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="myItemValue", DataFormat=DataFormat.TwosComplement)]
        public int myItemValue
        {
            get { return  this._myItemValue; }
            set { this._myItemValue = value; }
        }

        /// <summary>
        /// No IsPacked is set, so each rank is written with its own key byte: three ranks 1, 2, 3
        /// take six bytes, where a packed encoding would take five.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name="ranks", DataFormat=DataFormat.TwosComplement)]
        public List<int> ranks
        {
            get { return  this._ranks; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public List<long> partnerIds
        {
            get { return  this._partnerIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, Name="playerNames", DataFormat=DataFormat.Default)]
        public List<string> playerNames
        {
            get { return  this._playerNames; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, Name="itemValues", DataFormat=DataFormat.TwosComplement)]
        public List<int> itemValues
        {
            get { return  this._itemValues; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
