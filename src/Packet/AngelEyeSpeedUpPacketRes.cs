/*
 * Protobuf-net message that carries a required errorCode and a required nested AngelEyeGrid.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeSpeedUpPacketRes")]
    public class AngelEyeSpeedUpPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Null on a new instance. When set, it is written under key 0x12 as a length-prefixed
        /// AngelEyeGrid, the same shape that AngelEyeFinishPacketRes carries as gridData.
        /// </summary>
        private AngelEyeGrid _gridData;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="gridData", DataFormat=DataFormat.Default)]
        public AngelEyeGrid gridData
        {
            get { return  this._gridData; }
            set { this._gridData = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
