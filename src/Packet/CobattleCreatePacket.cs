/*
 * Carries a task id and a partner id as required int64 fields under tags 1 and 2, written in tag
 * order. Both are sent even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleCreatePacket")]
    public class CobattleCreatePacket : IExtensible
    {
        private long _taskId;
        private long _partnerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="taskId", DataFormat=DataFormat.TwosComplement)]
        public long taskId
        {
            get { return  this._taskId; }
            set { this._taskId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        /// <summary>
        /// Fields that this type does not know are stored in extensionObject while reading, which
        /// is allocated only when createIfMissing is true, so they survive a read and rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
