/*
 * Returns a MissionList at tag 1 and an int errorCode at tag 2 in one protobuf-net message.
 * extensionObject holds any tags beyond those two.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindMissionListPacketRes")]
    public class FindMissionListPacketRes : IExtensible
    {
        private MissionList _missionList;
        private int _errorCode;
        private IExtension extensionObject;

        /// <summary>
        /// Stays null after decoding if tag 1 was absent, so readers of this property can receive
        /// null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="missionList", DataFormat=DataFormat.Default)]
        public MissionList missionList
        {
            get { return  this._missionList; }
            set { this._missionList = value; }
        }

        /// <summary>
        /// Required, so an errorCode of 0 is still emitted.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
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
