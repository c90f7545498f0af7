/*
 * A protobuf-net reply to a draw: a repeated list of KachaResult entries plus required chart and
 * sale counters, an errorCode and the next free draw time. The nextFreeDrawTime here is a raw long
 * of the same width as KachaDetail.nextFreeDrawTime, and this class applies no conversion to it.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaPacketRes")]
    public class KachaPacketRes : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so kachaResultList is never null; a reply that sends no
        /// results leaves it empty rather than null.
        /// </summary>
        private readonly System.Collections.Generic.List<KachaResult> _kachaResultList = new System.Collections.Generic.List<KachaResult>();
        private int _chartsRank;
        private int _chartsRankPoint;
        /// <summary>
        /// The two sale counters are separate required ints, one for single draws and one for ten
        /// draws; both are written even when 0.
        /// </summary>
        private int _saleKachaSingleCount;
        private int _saleKachaTenCount;
        private int _errorCode;
        private long _nextFreeDrawTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="kachaResultList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<KachaResult> kachaResultList
        {
            get { return this._kachaResultList; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="chartsRank", DataFormat=DataFormat.TwosComplement)]
        public int chartsRank
        {
            get { return  this._chartsRank; }
            set { this._chartsRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="chartsRankPoint", DataFormat=DataFormat.TwosComplement)]
        public int chartsRankPoint
        {
            get { return  this._chartsRankPoint; }
            set { this._chartsRankPoint = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="saleKachaSingleCount", DataFormat=DataFormat.TwosComplement)]
        public int saleKachaSingleCount
        {
            get { return  this._saleKachaSingleCount; }
            set { this._saleKachaSingleCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="saleKachaTenCount", DataFormat=DataFormat.TwosComplement)]
        public int saleKachaTenCount
        {
            get { return  this._saleKachaTenCount; }
            set { this._saleKachaTenCount = value; }
        }

        /// <summary>
        /// errorCode sits at tag 6, after the result fields; tag order does not affect decoding,
        /// and as a required field it is written whatever its value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Same 64-bit varint width as KachaDetail.nextFreeDrawTime, so the value can be copied
        /// across without narrowing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="nextFreeDrawTime", DataFormat=DataFormat.TwosComplement)]
        public long nextFreeDrawTime
        {
            get { return  this._nextFreeDrawTime; }
            set { this._nextFreeDrawTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
