/*
 * Returns an int errorCode at tag 1 and an Acquisition at tag 2 in one protobuf-net message, so
 * errorCode comes first, unlike in FindKingdomPacketRes. extensionObject keeps any tags beyond
 * these two.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetInviteAchievedRewardPacketRes")]
    public class GetInviteAchievedRewardPacketRes : IExtensible
    {
        private int _errorCode;
        private Acquisition _rewardItemList;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// rewardItemList stays null after decoding when tag 2 is absent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rewardItemList", DataFormat=DataFormat.Default)]
        public Acquisition rewardItemList
        {
            get { return  this._rewardItemList; }
            set { this._rewardItemList = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
