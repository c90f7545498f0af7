namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetTaskListPacket")]
    public class LeagueGetTaskListPacket : IExtensible
    {
        [ProtoBuf.ProtoContract(Name=@"GetTaskType")]
        public enum GetTaskType
        {
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
