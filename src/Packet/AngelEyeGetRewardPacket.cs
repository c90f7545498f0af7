/*
 * Protobuf-net message that carries one required 32-bit index at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeGetRewardPacket")]
    public class AngelEyeGetRewardPacket : IExtensible
    {
        private int _index;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        /// <summary>
        /// Keeps fields whose tags are not 1, so re-serializing this object does not drop them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
