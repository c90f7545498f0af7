/*
 * Packs five required members into a protobuf-net message: three int varints, plus
 * activityStartTime and activityEndTime as long varints. All five are written on every
 * serialization, even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGoodsActivity")]
    public class CashGoodsActivity : IExtensible
    {
        private int _activityType;
        /// <summary>
        /// The start and end times are stored as longs with no check that activityEndTime is at or
        /// after activityStartTime, so any pair the sender sets is kept.
        /// </summary>
        private long _activityStartTime;
        private long _activityEndTime;
        /// <summary>
        /// activityRate is an int that this class never scales, so it holds only whole numbers; a
        /// value such as 150 is stored and sent as 150.
        /// </summary>
        private int _activityRate;
        private int _activityId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityType", DataFormat=DataFormat.TwosComplement)]
        public int activityType
        {
            get { return  this._activityType; }
            set { this._activityType = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="activityStartTime", DataFormat=DataFormat.TwosComplement)]
        public long activityStartTime
        {
            get { return  this._activityStartTime; }
            set { this._activityStartTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="activityEndTime", DataFormat=DataFormat.TwosComplement)]
        public long activityEndTime
        {
            get { return  this._activityEndTime; }
            set { this._activityEndTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="activityRate", DataFormat=DataFormat.TwosComplement)]
        public int activityRate
        {
            get { return  this._activityRate; }
            set { this._activityRate = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
