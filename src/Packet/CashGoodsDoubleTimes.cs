/*
 * Carries goodId and DoubleRatio as ints and startTime and EndTime as longs, as four required
 * protobuf-net varints under tags 1 to 4.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGoodsDoubleTimes")]
    public class CashGoodsDoubleTimes : IExtensible
    {
        private int _goodId;
        /// <summary>
        /// DoubleRatio is an int, so it holds only whole-number ratios.
        /// </summary>
        private int _DoubleRatio;
        private long _startTime;
        /// <summary>
        /// The casing of EndTime compared with startTime affects only C# names; the wire uses tags
        /// 3 and 4, and the contract Name strings keep the same casing for schema output.
        /// </summary>
        private long _EndTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="goodId", DataFormat=DataFormat.TwosComplement)]
        public int goodId
        {
            get { return  this._goodId; }
            set { this._goodId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="DoubleRatio", DataFormat=DataFormat.TwosComplement)]
        public int DoubleRatio
        {
            get { return  this._DoubleRatio; }
            set { this._DoubleRatio = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="startTime", DataFormat=DataFormat.TwosComplement)]
        public long startTime
        {
            get { return  this._startTime; }
            set { this._startTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="EndTime", DataFormat=DataFormat.TwosComplement)]
        public long EndTime
        {
            get { return  this._EndTime; }
            set { this._EndTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
