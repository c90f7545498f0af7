/*
 * Protobuf-net request that answers an invite by its id, accepting or declining it through a
 * required flag.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ConfirmInvitePacket")]
    public class ConfirmInvitePacket : IExtensible
    {
        private int _id;
        private bool _isAccept;
        private IExtension extensionObject;

        /// <summary>
        /// Varint id in field 1, written even when zero.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// A bool in Default format is a varint 0 or 1. Because it is required, a false answer is
        /// still sent instead of being omitted.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="isAccept", DataFormat=DataFormat.Default)]
        public bool isAccept
        {
            get { return  this._isAccept; }
            set { this._isAccept = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
