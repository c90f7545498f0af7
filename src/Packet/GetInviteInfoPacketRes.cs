/*
 * Bundles invitation data into one protobuf-net message: errorCode, invitedCode, invitedCount and
 * achievedCount at tags 1 to 4, two repeated lists at tags 5 and 6, and rewardState at tag 7. The
 * five scalar fields are required and always written. The lists are repeated, writing one entry
 * per element and nothing when empty. extensionObject holds any tags outside 1 to 7 so they
 * survive a round trip.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetInviteInfoPacketRes")]
    public class GetInviteInfoPacketRes : IExtensible
    {
        private int _errorCode;
        private string _invitedCode;
        private int _invitedCount;
        private int _achievedCount;
        /// <summary>
        /// Both lists are readonly and created with the object, so they are never null and
        /// protobuf-net appends decoded elements to them. Merging the same bytes twice into one
        /// instance leaves each entry in twice.
        /// </summary>
        private readonly System.Collections.Generic.List<InviteAchievedReward> _rewardList = new System.Collections.Generic.List<InviteAchievedReward>();
        private readonly System.Collections.Generic.List<ItemAmount> _setupInvitedReward = new System.Collections.Generic.List<ItemAmount>();
        private int _rewardState;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="invitedCode", DataFormat=DataFormat.Default)]
        public string invitedCode
        {
            get { return  this._invitedCode; }
            set { this._invitedCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="invitedCount", DataFormat=DataFormat.TwosComplement)]
        public int invitedCount
        {
            get { return  this._invitedCount; }
            set { this._invitedCount = value; }
        }

        /// <summary>
        /// achievedCount and invitedCount are separate ints; nothing here ties one to the other or
        /// to the size of rewardList.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="achievedCount", DataFormat=DataFormat.TwosComplement)]
        public int achievedCount
        {
            get { return  this._achievedCount; }
            set { this._achievedCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="rewardList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<InviteAchievedReward> rewardList
        {
            get { return this._rewardList; }
        }

        /// <summary>
        /// Each ItemAmount is written as its own tag 6 entry, so three items produce three tag 6
        /// entries.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name="setupInvitedReward", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> setupInvitedReward
        {
            get { return this._setupInvitedReward; }
        }

        /// <summary>
        /// rewardState sits at tag 7 after the lists, and protobuf-net writes it last because
        /// members go out in tag order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="rewardState", DataFormat=DataFormat.TwosComplement)]
        public int rewardState
        {
            get { return  this._rewardState; }
            set { this._rewardState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
