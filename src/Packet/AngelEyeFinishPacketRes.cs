/*
 * Protobuf-net message that wraps one required AngelEyeGrid as gridData.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeFinishPacketRes")]
    public class AngelEyeFinishPacketRes : IExtensible
    {
        private AngelEyeGrid _gridData;
        private IExtension extensionObject;

        /// <summary>
        /// Starts null. The grid is encoded as a length-prefixed sub-message under key 0x0A,
        /// holding its own id, index, type and time fields.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="gridData", DataFormat=DataFormat.Default)]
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
