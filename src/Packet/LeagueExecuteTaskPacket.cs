/*
 * Request message naming a task by a required long taskId. The id is written under tag 1 even when
 * it is zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueExecuteTaskPacket")]
    public class LeagueExecuteTaskPacket : IExtensible
    {
        private long _taskId;
        private IExtension extensionObject;

        /// <summary>
        /// The id is varint encoded, so a small positive id takes a few bytes and a negative one
        /// takes ten.
        /// </summary>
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
