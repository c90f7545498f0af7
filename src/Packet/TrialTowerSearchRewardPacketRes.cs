/*
 * Protobuf-net message with a required errorCode (field 1) and a repeated list of
 * TrialTowerFloorReward entries (field 2). Each entry holds a floorId and a reward package.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerSearchRewardPacketRes")]
    public class TrialTowerSearchRewardPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Created once and exposed without a setter. An empty list writes nothing for field 2, and
        /// decoding appends entries to this instance.
        /// </summary>
        private readonly System.Collections.Generic.List<TrialTowerFloorReward> _rewardList = new System.Collections.Generic.List<TrialTowerFloorReward>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="rewardList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<TrialTowerFloorReward> rewardList
        {
            get { return  this._rewardList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
