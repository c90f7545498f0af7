/*
 * Protobuf-net message with a required errorCode (field 1) and a required TrialTowerFloorInfo
 * named nextFloorInfo (field 2). It has the same layout as TrialTowerResetPacketRes, so the bytes
 * alone cannot tell the two apart.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerRewardEndPacketRes")]
    public class TrialTowerRewardEndPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Starts null until it is assigned or decoded from field 2.
        /// </summary>
        private TrialTowerFloorInfo _nextFloorInfo;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nextFloorInfo", DataFormat=DataFormat.Default)]
        public TrialTowerFloorInfo nextFloorInfo
        {
            get { return  this._nextFloorInfo; }
            set { this._nextFloorInfo = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
