/*
 * Holds an int goodId, a long EndTime and an int type as a three-field protobuf-net message. Each
 * field is required and so is written even when zero. CashGetBasicInfoPacketRes carries a list of
 * these under its tag 9.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGoodsOwned")]
    public class CashGoodsOwned : IExtensible
    {
        private int _goodId;
        /// <summary>
        /// Because EndTime is required, a value of zero is still emitted, costing one tag byte and
        /// one value byte.
        /// </summary>
        private long _EndTime;
        private int _type;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="goodId", DataFormat=DataFormat.TwosComplement)]
        public int goodId
        {
            get { return  this._goodId; }
            set { this._goodId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="EndTime", DataFormat=DataFormat.TwosComplement)]
        public long EndTime
        {
            get { return  this._EndTime; }
            set { this._EndTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
