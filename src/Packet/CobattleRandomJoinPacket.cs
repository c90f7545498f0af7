/*
 * Carries one required int64 task id under tag 1, varint-encoded: a task id of 1 encodes as the
 * two bytes 08 01, and larger ids add one byte for every further seven bits.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleRandomJoinPacket")]
    public class CobattleRandomJoinPacket : IExtensible
    {
        private long _taskId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="taskId", DataFormat=DataFormat.TwosComplement)]
        public long taskId
        {
            get { return  this._taskId; }
            set { this._taskId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
