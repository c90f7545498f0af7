/*
 * Reply carrying protobuf fields 1 to 3, all required: an error code, a 64-bit businessStoreId and
 * a 64-bit endTime.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetTutorialBusinessPacketRes")]
    public class GetTutorialBusinessPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// The long fields are varint-encoded, so small values stay short while the full 64-bit
        /// range is kept.
        /// </summary>
        private long _businessStoreId;
        private long _endTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="businessStoreId", DataFormat=DataFormat.TwosComplement)]
        public long businessStoreId
        {
            get { return  this._businessStoreId; }
            set { this._businessStoreId = value; }
        }

        /// <summary>
        /// Written even when 0. The setter stores any value without checking it against the current
        /// time.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
