/*
 * Carries five required values at tags 1 to 5: nowRanking, nowRankPoint, continueWinTime,
 * nextRefreshTime and serverArenaId. All use varint two's-complement encoding, and because each is
 * required it is written even when it holds 0.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaInfoInitPacketRes")]
    public class ArenaInfoInitPacketRes : IExtensible
    {
        private int _nowRanking;
        private int _nowRankPoint;
        private int _continueWinTime;
        /// <summary>
        /// The only long in this message, and it uses the same varint encoding as the ints. Values
        /// up to 127 take one byte, and each further seven bits adds a byte, so 1000 takes two
        /// bytes.
        /// </summary>
        private long _nextRefreshTime;
        private int _serverArenaId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="nowRanking", DataFormat=DataFormat.TwosComplement)]
        public int nowRanking
        {
            get { return  this._nowRanking; }
            set { this._nowRanking = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nowRankPoint", DataFormat=DataFormat.TwosComplement)]
        public int nowRankPoint
        {
            get { return  this._nowRankPoint; }
            set { this._nowRankPoint = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="continueWinTime", DataFormat=DataFormat.TwosComplement)]
        public int continueWinTime
        {
            get { return  this._continueWinTime; }
            set { this._continueWinTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="nextRefreshTime", DataFormat=DataFormat.TwosComplement)]
        public long nextRefreshTime
        {
            get { return  this._nextRefreshTime; }
            set { this._nextRefreshTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="serverArenaId", DataFormat=DataFormat.TwosComplement)]
        public int serverArenaId
        {
            get { return  this._serverArenaId; }
            set { this._serverArenaId = value; }
        }

        /// <summary>
        /// Returns the shared extension store, creating it only when createIfMissing is true;
        /// otherwise the result may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
