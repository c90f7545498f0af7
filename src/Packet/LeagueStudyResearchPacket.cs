namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueStudyResearchPacket")]
    public class LeagueStudyResearchPacket : IExtensible
    {
        [ProtoBuf.ProtoContract(Name=@"StudyType")]
        public enum StudyType
        {
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
