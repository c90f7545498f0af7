/*
 * Reply carrying fields 1 to 5: an error code, rankPoint, ratio, a Pack reward and a list of
 * InfiniteCard entries. The first four are required, and the list is filled in place when
 * decoding.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteBattleResultPacketRes")]
    public class InfiniteBattleResultPacketRes : IExtensible
    {
        private int _errorCode;
        private int _rankPoint;
        private int _ratio;
        /// <summary>
        /// The reward is a nested message under tag 4, length-prefixed on the wire.
        /// </summary>
        private Pack _reward;
        /// <summary>
        /// Readonly, so cards is never null. With no entries, field 5 is simply absent.
        /// </summary>
        private readonly System.Collections.Generic.List<InfiniteCard> _cards = new System.Collections.Generic.List<InfiniteCard>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rankPoint", DataFormat=DataFormat.TwosComplement)]
        public int rankPoint
        {
            get { return  this._rankPoint; }
            set { this._rankPoint = value; }
        }

        /// <summary>
        /// A plain integer. Each InfiniteCard carries its own ratio, and nothing here ties the two
        /// together or scales one by the other.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="ratio", DataFormat=DataFormat.TwosComplement)]
        public int ratio
        {
            get { return  this._ratio; }
            set { this._ratio = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="reward", DataFormat=DataFormat.Default)]
        public Pack reward
        {
            get { return  this._reward; }
            set { this._reward = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="cards", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<InfiniteCard> cards
        {
            get { return this._cards; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
