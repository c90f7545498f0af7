/*
 * Extra goods an activity adds: an Acquisition and a BonusType telling which kind of bonus it is.
 * Both fields are required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ActivityBonus")]
    public class ActivityBonus : IExtensible
    {
        /// <summary>
        /// ProtoEnum fixes each name to its wire number, 0 and 1. Renaming a member in C# therefore
        /// keeps its wire value.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"BonusType")]
        public enum BonusType
        {
            [ProtoBuf.ProtoEnum(Name=@"DesignationTypeBonus", Value=0)]
            DesignationTypeBonus = 0,
            [ProtoBuf.ProtoEnum(Name=@"ExtraDrop", Value=1)]
            ExtraDrop = 1
        }

        private Acquisition _acquisition;
        private BonusType _type;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="acquisition", DataFormat=DataFormat.Default)]
        public Acquisition acquisition
        {
            get { return  this._acquisition; }
            set { this._acquisition = value; }
        }

        /// <summary>
        /// An enum with DataFormat.Default goes on the wire as its varint number.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.Default)]
        public BonusType type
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
