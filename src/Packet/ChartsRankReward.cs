/*
 * Defines one reward tier: a range of ranks, from startRank to endRank, and the items given for
 * that range.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsRankReward")]
    public class ChartsRankReward : IExtensible
    {
        /// <summary>
        /// Both bounds are required varints. The class does not check that startRank is at most
        /// endRank, and whether the range includes its ends is decided by the code that reads it.
        /// </summary>
        private int _startRank;
        private int _endRank;
        /// <summary>
        /// ItemAmount entries are written as repeated length-delimited records under key byte 26.
        /// </summary>
        private readonly System.Collections.Generic.List<ItemAmount> _rewards = new System.Collections.Generic.List<ItemAmount>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="startRank", DataFormat=DataFormat.TwosComplement)]
        public int startRank
        {
            get { return  this._startRank; }
            set { this._startRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="endRank", DataFormat=DataFormat.TwosComplement)]
        public int endRank
        {
            get { return  this._endRank; }
            set { this._endRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="rewards", DataFormat=DataFormat.Default)]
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
