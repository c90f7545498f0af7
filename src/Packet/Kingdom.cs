/*
 * Pairs a 64-bit kingdomId, required under tag 1, with a repeated list of Country messages under
 * tag 2, in one protobuf message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Kingdom")]
    public class Kingdom : IExtensible
    {
        private long _kingdomId;
        private readonly System.Collections.Generic.List<Country> _countryArray = new System.Collections.Generic.List<Country>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="kingdomId", DataFormat=DataFormat.TwosComplement)]
        public long kingdomId
        {
            get { return  this._kingdomId; }
            set { this._kingdomId = value; }
        }

        /// <summary>
        /// Each Country is written as its own length-delimited entry under tag 2. The list is never
        /// null and starts empty, and because there is no setter, deserializing appends to it
        /// through Add.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="countryArray", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Country> countryArray
        {
            get { return this._countryArray; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
