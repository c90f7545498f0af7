/*
 * Protobuf-net message carrying a single 64-bit time value, with an extension store so fields it
 * does not declare survive a read and rewrite.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PingPacketRes")]
    public class PingPacketRes : IExtensible
    {
        private long _time;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so written even when zero; as a two's-complement varint a negative value costs
        /// ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="time", DataFormat=DataFormat.TwosComplement)]
        public long time
        {
            get { return  this._time; }
            set { this._time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
