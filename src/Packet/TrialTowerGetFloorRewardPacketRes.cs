/*
 * Protobuf-net message with a required errorCode (field 1) and a required TrialTowerFloorReward
 * named Reward (field 2).
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerGetFloorRewardPacketRes")]
    public class TrialTowerGetFloorRewardPacketRes : IExtensible
    {
        private int _errorCode;
        private TrialTowerFloorReward _Reward;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// The wire name Reward is capitalised, unlike the other members. Binary encoding uses only
        /// field number 2, so the Name matters only where names are used, such as generated
        /// schemas.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="Reward", DataFormat=DataFormat.Default)]
        public TrialTowerFloorReward Reward
        {
            get { return  this._Reward; }
            set { this._Reward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
