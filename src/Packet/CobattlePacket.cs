/*
 * Wraps an opaque byte payload with an int64 room token under tag 1 and a bool isAll flag under
 * tag 3, all required. The data array under tag 2 is written as a length-prefixed bytes field, and
 * its contents are not parsed here, so any inner format belongs to the caller.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattlePacket")]
    public class CobattlePacket : IExtensible
    {
        private long _roomToken;
        private byte[] _data;
        private bool _isAll;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="roomToken", DataFormat=DataFormat.TwosComplement)]
        public long roomToken
        {
            get { return  this._roomToken; }
            set { this._roomToken = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="data", DataFormat=DataFormat.Default)]
        public byte[] data
        {
            get { return  this._data; }
            set { this._data = value; }
        }

        /// <summary>
        /// A bool is encoded as a one-byte varint, so isAll costs two bytes including its key.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isAll", DataFormat=DataFormat.Default)]
        public bool isAll
        {
            get { return  this._isAll; }
            set { this._isAll = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
