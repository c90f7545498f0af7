namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AchievementData")]
    public class AchievementData : IExtensible
    {
        private long _id;
        private int _progress;
        private int _type;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="progress", DataFormat=DataFormat.TwosComplement)]
        public int progress
        {
            get { return  this._progress; }
            set { this._progress = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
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
