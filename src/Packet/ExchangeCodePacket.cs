/*
 * Protobuf-net request carrying one required string code as field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ExchangeCodePacket")]
    public class ExchangeCodePacket : IExtensible
    {
        private string _exchangeCode;
        private IExtension extensionObject;

        /// <summary>
        /// Default format writes the string length-prefixed in UTF-8. The text goes out as given,
        /// with no trimming or case change here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="exchangeCode", DataFormat=DataFormat.Default)]
        public string exchangeCode
        {
            get { return  this._exchangeCode; }
            set { this._exchangeCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
