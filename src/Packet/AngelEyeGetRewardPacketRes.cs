/*
 * Protobuf-net message with a required errorCode and a required nested Package named rewards.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeGetRewardPacketRes")]
    public class AngelEyeGetRewardPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Unlike the rewards field in AngelEyeBossBattleResultPacketRes, this one starts null, so
        /// a newly built instance has no Package until one is assigned or read.
        /// </summary>
        private Package _rewards;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rewards", DataFormat=DataFormat.Default)]
        public Package rewards
        {
            get { return  this._rewards; }
            set { this._rewards = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
