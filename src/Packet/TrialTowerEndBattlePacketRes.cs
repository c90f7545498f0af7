/*
 * Protobuf-net message holding a required errorCode (field 1), an optional TrialTowerFloorInfo
 * named nowFloorInfo (field 2) and a repeated PartnerHP list (field 3).
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerEndBattlePacketRes")]
    public class TrialTowerEndBattlePacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Starts null. Because IsRequired is false, protobuf-net skips it while it is null, so
        /// readers must expect nowFloorInfo to be null after decoding a message without field 2.
        /// </summary>
        private TrialTowerFloorInfo _nowFloorInfo;
        /// <summary>
        /// Readonly and created up front, so partnerHpList is empty, not null, when field 3 is
        /// absent.
        /// </summary>
        private readonly System.Collections.Generic.List<PartnerHP> _partnerHpList = new System.Collections.Generic.List<PartnerHP>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="nowFloorInfo", DataFormat=DataFormat.Default)]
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
