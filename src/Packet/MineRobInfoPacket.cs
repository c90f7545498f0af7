/*
 * Request message with one required explore value, serialized by protobuf-net as field 1. Because
 * the field is required, it is written even when it is 0.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRobInfoPacket")]
    public class MineRobInfoPacket : IExtensible
    {
        private int _explore;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="explore", DataFormat=DataFormat.TwosComplement)]
        public int explore
        {
            get { return  this._explore; }
            set { this._explore = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
