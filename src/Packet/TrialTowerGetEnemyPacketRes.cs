/*
 * Protobuf-net message with a required errorCode (field 1) and a required embedded
 * TrialTowerFloorInfo named floorInfo (field 2).
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerGetEnemyPacketRes")]
    public class TrialTowerGetEnemyPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Starts null. Nothing in this class fills it, so it holds a value only after it is
        /// assigned or decoded from field 2.
        /// </summary>
        private TrialTowerFloorInfo _floorInfo;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="floorInfo", DataFormat=DataFormat.Default)]
        public TrialTowerFloorInfo floorInfo
        {
            get { return  this._floorInfo; }
            set { this._floorInfo = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
