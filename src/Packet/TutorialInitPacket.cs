/*
 * Protobuf-net message carrying one required integer, progressId, as field 1. Unknown fields are
 * kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TutorialInitPacket")]
    public class TutorialInitPacket : IExtensible
    {
        private int _progressId;
        private IExtension extensionObject;

        /// <summary>
        /// Written even when 0, because IsRequired is true. A zero progressId still appears on the
        /// wire as 0x08 0x00.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="progressId", DataFormat=DataFormat.TwosComplement)]
        public int progressId
        {
            get { return  this._progressId; }
            set { this._progressId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
