/*
 * Returns the rank reward tiers for an activity, a contribution threshold and a result code, all
 * three under fixed tags 1 to 3.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsGetActivityRewardListPacketRes")]
    public class ChartsGetActivityRewardListPacketRes : IExtensible
    {
        /// <summary>
        /// Each ChartsRankReward tier is written as a separate length-delimited entry under tag 1.
        /// The list is read-only and never null, and entries are appended to it in the order they
        /// arrive on the wire.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsRankReward> _rewards = new System.Collections.Generic.List<ChartsRankReward>();
        /// <summary>
        /// This field is required, so a zero threshold is still sent as key byte 16 followed by a 0
        /// byte.
        /// </summary>
        private int _requiredContribution;
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="rewards", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsRankReward> rewards
        {
            get { return this._rewards; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="requiredContribution", DataFormat=DataFormat.TwosComplement)]
        public int requiredContribution
        {
            get { return  this._requiredContribution; }
            set { this._requiredContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
