/*
 * Reply carrying four required integers as fields 1 to 4: an error code, then remainTimes,
 * intervalTime and probability. Each is written even when 0, so a reader always receives all four
 * values.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetTreasureMonsterConditionPacketRes")]
    public class GetTreasureMonsterConditionPacketRes : IExtensible
    {
        private int _errorCode;
        private int _remainTimes;
        private int _intervalTime;
        private int _probability;
        private IExtension extensionObject;

        /// <summary>
        /// Field 1. It is TwosComplement, so a negative code costs ten bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="remainTimes", DataFormat=DataFormat.TwosComplement)]
        public int remainTimes
        {
            get { return  this._remainTimes; }
            set { this._remainTimes = value; }
        }

        /// <summary>
        /// This and probability are plain 32-bit integers copied to and from the wire. They get no
        /// range check or unit conversion.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="intervalTime", DataFormat=DataFormat.TwosComplement)]
        public int intervalTime
        {
            get { return  this._intervalTime; }
            set { this._intervalTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="probability", DataFormat=DataFormat.TwosComplement)]
        public int probability
        {
            get { return  this._probability; }
            set { this._probability = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
