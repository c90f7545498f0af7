/*
 * Protobuf-net message with a single required 64-bit countryId. Its layout matches
 * AngelEyeInitPacket field for field, but the two are separate types.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeSelectCountryPacket")]
    public class AngelEyeSelectCountryPacket : IExtensible
    {
        private long _countryId;
        private IExtension extensionObject;

        /// <summary>
        /// Always written, so a countryId of 0 still goes out as 0x08 0x00.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="countryId", DataFormat=DataFormat.TwosComplement)]
        public long countryId
        {
            get { return  this._countryId; }
            set { this._countryId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
