/*
 * Returns one required byte array under tag 1 as a length-delimited field; a 200-byte payload
 * takes one key byte, a two-byte length and the 200 bytes, 203 in all.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattlePacketRes")]
    public class CobattlePacketRes : IExtensible
    {
        private byte[] _data;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="data", DataFormat=DataFormat.Default)]
        public byte[] data
        {
            get { return  this._data; }
            set { this._data = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
