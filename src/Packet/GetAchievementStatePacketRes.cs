namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetAchievementStatePacketRes")]
    public class GetAchievementStatePacketRes : IExtensible
    {
        private int _everydayState;
        private int _commanderState;
        private int _lifelongState;
        private int _dailyRewardState;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="everydayState", DataFormat=DataFormat.TwosComplement)]
        public int everydayState
        {
            get { return  this._everydayState; }
            set { this._everydayState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="commanderState", DataFormat=DataFormat.TwosComplement)]
        public int commanderState
        {
            get { return  this._commanderState; }
            set { this._commanderState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="lifelongState", DataFormat=DataFormat.TwosComplement)]
        public int lifelongState
        {
            get { return  this._lifelongState; }
            set { this._lifelongState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="dailyRewardState", DataFormat=DataFormat.TwosComplement)]
        public int dailyRewardState
        {
            get { return  this._dailyRewardState; }
            set { this._dailyRewardState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
