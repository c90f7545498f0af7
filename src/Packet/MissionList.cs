/*
 * One mission list entry holding its id, a nested Mission message, and several counters: progress,
 * reset count, bonus receipt and completion times, plus a next battle time. All seven fields are
 * required, so protobuf-net writes each one even at its default. Node collects these entries in
 * its missionListArray, and Mission is nested as the sub-message in field 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MissionList")]
    public class MissionList : IExtensible
    {
        private long _missionListId;
        /// <summary>
        /// Unlike the numeric fields, this reference starts null. A new instance has no Mission
        /// until one is assigned or deserialized into it.
        /// </summary>
        private Mission _mission;
        private int _progress;
        private int _resetCount;
        /// <summary>
        /// Stored as a long like the ids. This class fixes no unit for it, so interpret it only
        /// where it is produced or consumed.
        /// </summary>
        private long _nextBattleTime;
        private int _bonusReceive;
        private int _completeTimes;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="missionListId", DataFormat=DataFormat.TwosComplement)]
        public long missionListId
        {
            get { return  this._missionListId; }
            set { this._missionListId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="mission", DataFormat=DataFormat.Default)]
        public Mission mission
        {
            get { return  this._mission; }
            set { this._mission = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="progress", DataFormat=DataFormat.TwosComplement)]
        public int progress
        {
            get { return  this._progress; }
            set { this._progress = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="resetCount", DataFormat=DataFormat.TwosComplement)]
        public int resetCount
        {
            get { return  this._resetCount; }
            set { this._resetCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="nextBattleTime", DataFormat=DataFormat.TwosComplement)]
        public long nextBattleTime
        {
            get { return  this._nextBattleTime; }
            set { this._nextBattleTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="bonusReceive", DataFormat=DataFormat.TwosComplement)]
        public int bonusReceive
        {
            get { return  this._bonusReceive; }
            set { this._bonusReceive = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="completeTimes", DataFormat=DataFormat.TwosComplement)]
        public int completeTimes
        {
            get { return  this._completeTimes; }
            set { this._completeTimes = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
