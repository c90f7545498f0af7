/*
 * Response pairing a required int error code with an optional Acquisition named reward.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRewardPacketRes")]
    public class MineRewardPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Starts as an empty Acquisition, so reading reward gives an object even when the field
        /// was absent on the wire. protobuf-net leaves it out on write only when it has been set to
        /// null.
        /// </summary>
        private Acquisition _reward = new Acquisition();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="reward", DataFormat=DataFormat.Default)]
        public Acquisition reward
        {
            get { return  this._reward; }
            set { this._reward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
