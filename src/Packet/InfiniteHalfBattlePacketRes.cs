/*
 * Reply carrying three required integers as fields 1 to 3: errorCode, bonusItemAmount and
 * totalRankPoint.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteHalfBattlePacketRes")]
    public class InfiniteHalfBattlePacketRes : IExtensible
    {
        private int _errorCode;
        private int _bonusItemAmount;
        private int _totalRankPoint;
        private IExtension extensionObject;

        /// <summary>
        /// Field 1, written even when 0. A negative code takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="bonusItemAmount", DataFormat=DataFormat.TwosComplement)]
        public int bonusItemAmount
        {
            get { return  this._bonusItemAmount; }
            set { this._bonusItemAmount = value; }
        }

        /// <summary>
        /// Sent as one total. Nothing here adds to it or compares it with the rankPoint of
        /// InfiniteBattleResultPacketRes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="totalRankPoint", DataFormat=DataFormat.TwosComplement)]
        public int totalRankPoint
        {
            get { return  this._totalRankPoint; }
            set { this._totalRankPoint = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
