/*
 * Protobuf-net message pairing a required floorId (field 1) with a required Package named
 * rewardPackage (field 2). It is the element type of rewardList in TrialTowerSearchRewardPacketRes
 * and the type of Reward in TrialTowerGetFloorRewardPacketRes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerFloorReward")]
    public class TrialTowerFloorReward : IExtensible
    {
        private int _floorId;
        /// <summary>
        /// Starts null until it is assigned or decoded from field 2.
        /// </summary>
        private Package _rewardPackage;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="floorId", DataFormat=DataFormat.TwosComplement)]
        public int floorId
        {
            get { return  this._floorId; }
            set { this._floorId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rewardPackage", DataFormat=DataFormat.Default)]
        public Package rewardPackage
        {
            get { return  this._rewardPackage; }
            set { this._rewardPackage = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
