/*
 * Protobuf-net message with a required errorCode and a repeated list of 32-bit fettersIds.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AlbumGetFettersPacketRes")]
    public class AlbumGetFettersPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Holds 32-bit ints, not longs. Each entry goes out as its own tag-2 varint, for example 3
        /// as 0x10 0x03, and a read appends entries in wire order.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _fettersIds = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="fettersIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> fettersIds
        {
            get { return this._fettersIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // With createIfMissing true, the first call allocates the store in extensionObject and
            // later calls reuse it.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
