/*
 * Reply with the activity list: an error code, the activity definitions and the player's activity
 * data, under tags 1 to 3. Both lists are optional and come back empty, not null, when none is
 * written.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ActivityListPacketRes")]
    public class ActivityListPacketRes : IExtensible
    {
        private int _errorCode;
        private readonly System.Collections.Generic.List<ActivityAchievementData> _activities = new System.Collections.Generic.List<ActivityAchievementData>();
        /// <summary>
        /// Both lists are readonly and created here, and the deserializer appends to them. Reusing
        /// one instance for two replies would pile up entries.
        /// </summary>
        private readonly System.Collections.Generic.List<PlayerActivityAchievementData> _playerActivities = new System.Collections.Generic.List<PlayerActivityAchievementData>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="activities", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ActivityAchievementData> activities
        {
            get { return this._activities; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="playerActivities", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PlayerActivityAchievementData> playerActivities
        {
            get { return this._playerActivities; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
