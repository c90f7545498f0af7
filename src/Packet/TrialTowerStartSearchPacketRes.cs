/*
 * Protobuf-net message with a required int errorCode (field 1) and a required long rewardTime
 * (field 2). Both are varint-encoded and written even when 0.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerStartSearchPacketRes")]
    public class TrialTowerStartSearchPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// The varint size grows with the value. For example, a rewardTime of 300 encodes as the
        /// tag 0x10 followed by 0xAC 0x02.
        /// </summary>
        private long _rewardTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rewardTime", DataFormat=DataFormat.TwosComplement)]
        public long rewardTime
        {
            get { return  this._rewardTime; }
            set { this._rewardTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
