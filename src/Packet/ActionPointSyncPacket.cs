/*
 * Message that syncs action points: the current amount and the time of the last addition, both
 * required varints.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ActionPointSyncPacket")]
    public class ActionPointSyncPacket : IExtensible
    {
        private int _apAmount;
        private long _lastAddApTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="apAmount", DataFormat=DataFormat.TwosComplement)]
        public int apAmount
        {
            get { return  this._apAmount; }
            set { this._apAmount = value; }
        }

        /// <summary>
        /// Tag 2 is a 64-bit varint, so large time values fit without the int limit.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="lastAddApTime", DataFormat=DataFormat.TwosComplement)]
        public long lastAddApTime
        {
            get { return  this._lastAddApTime; }
            set { this._lastAddApTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
