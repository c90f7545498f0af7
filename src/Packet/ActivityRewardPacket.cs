/*
 * Request to claim one goal's reward: the long activity id and the int detail id, both required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ActivityRewardPacket")]
    public class ActivityRewardPacket : IExtensible
    {
        private long _activityId;
        private int _detailId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public long activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        /// <summary>
        /// The detail id is an int, matching ActivityAchievementDetail's id, while the activity id
        /// is a long like ActivityAchievementData's.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="detailId", DataFormat=DataFormat.TwosComplement)]
        public int detailId
        {
            get { return  this._detailId; }
            set { this._detailId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
