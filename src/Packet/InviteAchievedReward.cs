/*
 * A protobuf-net message describing one reward tier: three required ints (index, rewardState,
 * requiredAchievedCount) and a repeated list of ItemAmount entries under tag 4.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InviteAchievedReward")]
    public class InviteAchievedReward : IExtensible
    {
        private int _index;
        private int _rewardState;
        private int _requiredAchievedCount;
        /// <summary>
        /// Readonly and created up front, so rewards is never null; decoding adds ItemAmount
        /// messages to it, and a tier sent with no items leaves it empty.
        /// </summary>
        private readonly System.Collections.Generic.List<ItemAmount> _rewards = new System.Collections.Generic.List<ItemAmount>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rewardState", DataFormat=DataFormat.TwosComplement)]
        public int rewardState
        {
            get { return  this._rewardState; }
            set { this._rewardState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="requiredAchievedCount", DataFormat=DataFormat.TwosComplement)]
        public int requiredAchievedCount
        {
            get { return  this._requiredAchievedCount; }
            set { this._requiredAchievedCount = value; }
        }

        /// <summary>
        /// Repeated fields carry no IsRequired; an empty list writes nothing for tag 4, and each
        /// ItemAmount is written as its own length-prefixed entry.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name="rewards", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> rewards
        {
            get { return this._rewards; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
