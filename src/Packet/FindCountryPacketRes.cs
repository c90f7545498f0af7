/*
 * Wraps a single Country value as tag 1 of a protobuf-net message, with extensionObject keeping
 * fields this type does not declare.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindCountryPacketRes")]
    public class FindCountryPacketRes : IExtensible
    {
        private Country _country;
        private IExtension extensionObject;

        /// <summary>
        /// The field starts null and stays null unless tag 1 is present when decoding.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="country", DataFormat=DataFormat.Default)]
        public Country country
        {
            get { return  this._country; }
            set { this._country = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
