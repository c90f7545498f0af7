/*
 * Request message with three required integers, mineId, locate and guarderInfoId, written by
 * protobuf-net as fields 1 to 3. Each is encoded as a varint even when 0, and a negative value
 * takes ten bytes on the wire.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineSelectGuarderPacket")]
    public class MineSelectGuarderPacket : IExtensible
    {
        private int _mineId;
        private int _locate;
        private int _guarderInfoId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="mineId", DataFormat=DataFormat.TwosComplement)]
        public int mineId
        {
            get { return  this._mineId; }
            set { this._mineId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="locate", DataFormat=DataFormat.TwosComplement)]
        public int locate
        {
            get { return  this._locate; }
            set { this._locate = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="guarderInfoId", DataFormat=DataFormat.TwosComplement)]
        public int guarderInfoId
        {
            get { return  this._guarderInfoId; }
            set { this._guarderInfoId = value; }
        }

        /// <summary>
        /// Explicit interface implementation that protobuf-net calls to reach the store of
        /// unrecognised fields. The store is created lazily, only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
