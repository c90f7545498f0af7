/*
 * Sends one required int, rewardIndex, as tag 1 of a protobuf-net message, with extensionObject
 * for tags not declared here.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetInviteAchievedRewardPacket")]
    public class GetInviteAchievedRewardPacket : IExtensible
    {
        private int _rewardIndex;
        private IExtension extensionObject;

        /// <summary>
        /// No range check exists here: any int is encoded, and a negative one takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="rewardIndex", DataFormat=DataFormat.TwosComplement)]
        public int rewardIndex
        {
            get { return  this._rewardIndex; }
            set { this._rewardIndex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
