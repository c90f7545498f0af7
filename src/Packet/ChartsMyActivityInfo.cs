/*
 * Holds one activity's figures: a rank, an own contribution, a remaining contribution, a global
 * contribution total and a reward value stored as an int. All six fields are required 32-bit
 * varints, tags 1 to 6, so each is written on every serialization. The class checks no relation
 * between them; for example, it does not compare the remaining contribution with the own
 * contribution.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsMyActivityInfo")]
    public class ChartsMyActivityInfo : IExtensible
    {
        private int _activityId;
        /// <summary>
        /// A zero rank is written as key byte 16 followed by a single 0 byte. A negative rank would
        /// take a ten-byte varint under TwosComplement.
        /// </summary>
        private int _myRank;
        private int _myContribution;
        private int _myRemainContribution;
        private int _globalContribution;
        /// <summary>
        /// Kept as an int varint rather than a bool, so any integer round-trips unchanged; this
        /// class does not limit it to zero or one.
        /// </summary>
        private int _hasGlobalReward;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="myRank", DataFormat=DataFormat.TwosComplement)]
        public int myRank
        {
            get { return  this._myRank; }
            set { this._myRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="myContribution", DataFormat=DataFormat.TwosComplement)]
        public int myContribution
        {
            get { return  this._myContribution; }
            set { this._myContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="myRemainContribution", DataFormat=DataFormat.TwosComplement)]
        public int myRemainContribution
        {
            get { return  this._myRemainContribution; }
            set { this._myRemainContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="globalContribution", DataFormat=DataFormat.TwosComplement)]
        public int globalContribution
        {
            get { return  this._globalContribution; }
            set { this._globalContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="hasGlobalReward", DataFormat=DataFormat.TwosComplement)]
        public int hasGlobalReward
        {
            get { return  this._hasGlobalReward; }
            set { this._hasGlobalReward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
