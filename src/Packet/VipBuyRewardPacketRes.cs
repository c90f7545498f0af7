/*
 * Server's answer to a VIP reward buy: an error code and the reward received, as an Acquisition.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="VipBuyRewardPacketRes")]
    public class VipBuyRewardPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Created empty with the instance, so getReward is not null on a new message unless set to
        /// null. The reward arrives as a nested message under member 2.
        /// </summary>
        private Acquisition _getReward = new Acquisition();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="getReward", DataFormat=DataFormat.Default)]
        public Acquisition getReward
        {
            get { return  this._getReward; }
            set { this._getReward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
