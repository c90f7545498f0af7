/*
 * One value package the player holds: its id, its kind and its finish time. ValuePackageInitPacket
 * carries a list of them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ValuePackage")]
    public class ValuePackage : IExtensible
    {
        /// <summary>
        /// The wire values match the enum values, 0 to 2, so a new kind needs both the member and a
        /// matching ProtoEnum value. LevelUp, as 0, is also what a new instance holds until type is
        /// set.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"ValuePackageType")]
        public enum ValuePackageType
        {
            [ProtoBuf.ProtoEnum(Name=@"LevelUp", Value=0)]
            LevelUp = 0,
            [ProtoBuf.ProtoEnum(Name=@"GodofWealth", Value=1)]
            GodofWealth = 1,
            [ProtoBuf.ProtoEnum(Name=@"Material", Value=2)]
            Material = 2
        }

        private int _id;
        private ValuePackageType _type;
        private long _finishTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.Default)]
        public ValuePackageType type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// A required long sent as a plain varint, so it is written even when zero and holds values
        /// past the int range.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="finishTime", DataFormat=DataFormat.TwosComplement)]
        public long finishTime
        {
            get { return  this._finishTime; }
            set { this._finishTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
