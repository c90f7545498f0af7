/*
 * Protobuf-net message describing one trial tower floor. It has eight required scalar or embedded
 * fields numbered 1 to 8, plus a repeated integer hpList as field 9. Several trial tower messages
 * embed it as nowFloorInfo, floorInfo or nextFloorInfo, so changing its field numbers or types
 * changes the encoding of all of them at once. Unknown fields are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerFloorInfo")]
    public class TrialTowerFloorInfo : IExtensible
    {
        private int _floorId;
        private int _playerId;
        /// <summary>
        /// nickName is the only string member. Like rivalPartnerInfo, it starts null until it is
        /// assigned or decoded.
        /// </summary>
        private string _nickName;
        private int _rank;
        private int _vip;
        /// <summary>
        /// leaderId is a long while playerId is an int. Both use varint encoding, so for small
        /// positive values the type limits only the range, not the size on the wire.
        /// </summary>
        private long _leaderId;
        private int _hasReward;
        private RivalPartnerInfo _rivalPartnerInfo;
        private readonly System.Collections.Generic.List<int> _hpList = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="floorId", DataFormat=DataFormat.TwosComplement)]
        public int floorId
        {
            get { return  this._floorId; }
            set { this._floorId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="nickName", DataFormat=DataFormat.Default)]
        public string nickName
        {
            get { return  this._nickName; }
            set { this._nickName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="vip", DataFormat=DataFormat.TwosComplement)]
        public int vip
        {
            get { return  this._vip; }
            set { this._vip = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="leaderId", DataFormat=DataFormat.TwosComplement)]
        public long leaderId
        {
            get { return  this._leaderId; }
            set { this._leaderId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="hasReward", DataFormat=DataFormat.TwosComplement)]
        public int hasReward
        {
            get { return  this._hasReward; }
            set { this._hasReward = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="rivalPartnerInfo", DataFormat=DataFormat.Default)]
        public RivalPartnerInfo rivalPartnerInfo
        {
            get { return  this._rivalPartnerInfo; }
            set { this._rivalPartnerInfo = value; }
        }

        /// <summary>
        /// IsPacked is not set, so each element is written as its own field 9 entry. For example, a
        /// list [100, 80] encodes as 0x48 0x64 0x48 0x50, where 0x48 is the tag for field 9 as a
        /// varint.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name="hpList", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> hpList
        {
            get { return  this._hpList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
