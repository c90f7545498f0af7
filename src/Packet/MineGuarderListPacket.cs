/*
 * Request carrying one required int named type at protobuf field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineGuarderListPacket")]
    public class MineGuarderListPacket : IExtensible
    {
        private int _type;
        private IExtension extensionObject;

        /// <summary>
        /// Nothing here limits type to a range. The int is written as a varint exactly as set,
        /// taking ten bytes if it is negative.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
