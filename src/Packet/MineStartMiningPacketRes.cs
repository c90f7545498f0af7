/*
 * Reply with a required error code and an optional mine, in the same shape as the select guarder
 * reply.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineStartMiningPacketRes")]
    public class MineStartMiningPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Starts null. protobuf-net skips field 2 when it is null and leaves it null when the
        /// field is absent, so readers must test it before use.
        /// </summary>
        private Mine _mine;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="mine", DataFormat=DataFormat.Default)]
        public Mine mine
        {
            get { return  this._mine; }
            set { this._mine = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
