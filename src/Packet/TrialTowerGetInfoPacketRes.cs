/*
 * Protobuf-net message reporting trial tower state. It holds a required trialTowerState integer, a
 * required TrialTowerFloorInfo, a repeated PartnerHP list, then usedTime as an int and searchTime,
 * resetTime and endTime as longs in fields 4 to 7. Every scalar is required and varint-encoded, so
 * each one is written even when it is zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerGetInfoPacketRes")]
    public class TrialTowerGetInfoPacketRes : IExtensible
    {
        private int _trialTowerState;
        /// <summary>
        /// Starts null even though it is marked required. It holds a value only after it is
        /// assigned or decoded.
        /// </summary>
        private TrialTowerFloorInfo _nowFloorInfo;
        /// <summary>
        /// Readonly and get-only, so callers and the decoder add to this one list instance. It is
        /// empty, not null, when field 3 is absent.
        /// </summary>
        private readonly System.Collections.Generic.List<PartnerHP> _partnerHpList = new System.Collections.Generic.List<PartnerHP>();
        private int _usedTime;
        /// <summary>
        /// searchTime, resetTime and endTime are longs while usedTime is an int. A value above
        /// 2147483647 fits only in the long fields.
        /// </summary>
        private long _searchTime;
        private long _resetTime;
        private long _endTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="trialTowerState", DataFormat=DataFormat.TwosComplement)]
        public int trialTowerState
        {
            get { return  this._trialTowerState; }
            set { this._trialTowerState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nowFloorInfo", DataFormat=DataFormat.Default)]
        public TrialTowerFloorInfo nowFloorInfo
        {
            get { return  this._nowFloorInfo; }
            set { this._nowFloorInfo = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="partnerHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> partnerHpList
        {
            get { return  this._partnerHpList; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="usedTime", DataFormat=DataFormat.TwosComplement)]
        public int usedTime
        {
            get { return  this._usedTime; }
            set { this._usedTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="searchTime", DataFormat=DataFormat.TwosComplement)]
        public long searchTime
        {
            get { return  this._searchTime; }
            set { this._searchTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="resetTime", DataFormat=DataFormat.TwosComplement)]
        public long resetTime
        {
            get { return  this._resetTime; }
            set { this._resetTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
