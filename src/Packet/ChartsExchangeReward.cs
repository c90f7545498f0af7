/*
 * Pairs a reward with the contribution needed for it and a state value, as one entry of an
 * exchange list reply. All three fields are required, so each one is written even when it holds
 * its default value.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsExchangeReward")]
    public class ChartsExchangeReward : IExtensible
    {
        private Pack _reward;
        private int _requiredContribution;
        private int _rewardState;
        private IExtension extensionObject;

        /// <summary>
        /// The reward is a nested Pack message, written length-delimited under the key (1 &lt;&lt;
        /// 3) | 2 = 10.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="reward", DataFormat=DataFormat.Default)]
        public Pack reward
        {
            get { return  this._reward; }
            set { this._reward = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="requiredContribution", DataFormat=DataFormat.TwosComplement)]
        public int requiredContribution
        {
            get { return  this._requiredContribution; }
            set { this._requiredContribution = value; }
        }

        /// <summary>
        /// The state is a plain int varint, and this class gives no meaning to any particular
        /// value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="rewardState", DataFormat=DataFormat.TwosComplement)]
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
