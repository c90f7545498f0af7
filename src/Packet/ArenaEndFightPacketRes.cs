/*
 * Protobuf-net message with six required fields at tags 1 to 6: errorCode, winCount,
 * continueWinTime, a nested Acquisition named getReword, a 64-bit nextRefreshTime and
 * nowRankPoint. Every scalar is written even when it is 0. Tag numbers, not property names,
 * identify each field, so renaming a property keeps the format, but renumbering one breaks peers
 * that use the old numbers.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaEndFightPacketRes")]
    public class ArenaEndFightPacketRes : IExtensible
    {
        private int _errorCode;
        private int _winCount;
        private int _continueWinTime;
        private Acquisition _getReword;
        private long _nextRefreshTime;
        private int _nowRankPoint;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="winCount", DataFormat=DataFormat.TwosComplement)]
        public int winCount
        {
            get { return  this._winCount; }
            set { this._winCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="continueWinTime", DataFormat=DataFormat.TwosComplement)]
        public int continueWinTime
        {
            get { return  this._continueWinTime; }
            set { this._continueWinTime = value; }
        }

        /// <summary>
        /// The only reference-typed field. It starts null and, when present, is written as a
        /// length-prefixed sub-message under key (4 &lt;&lt; 3) | 2 = 0x22.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="getReword", DataFormat=DataFormat.Default)]
        public Acquisition getReword
        {
            get { return  this._getReword; }
            set { this._getReword = value; }
        }

        /// <summary>
        /// The one long among the scalars. The class gives it no unit, and key 0x28 comes before
        /// its varint.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="nextRefreshTime", DataFormat=DataFormat.TwosComplement)]
        public long nextRefreshTime
        {
            get { return  this._nextRefreshTime; }
            set { this._nextRefreshTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="nowRankPoint", DataFormat=DataFormat.TwosComplement)]
        public int nowRankPoint
        {
            get { return  this._nowRankPoint; }
            set { this._nowRankPoint = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
