/*
 * Carries a required 64-bit researchId at tag 1 and a required StudyType at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueStudyResearchPacket")]
    public class LeagueStudyResearchPacket : IExtensible
    {
        /// <summary>
        /// StudyType declares no members, so a field of this type starts at its zero value, and any
        /// other value has to come from a cast from int.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"StudyType")]
        public enum StudyType
        {
        }

        private long _researchId;
        private StudyType _type;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded as a TwosComplement varint, so ids from 0 to 127 take one byte after the key.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="researchId", DataFormat=DataFormat.TwosComplement)]
        public long researchId
        {
            get { return  this._researchId; }
            set { this._researchId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.Default)]
        public StudyType type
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
