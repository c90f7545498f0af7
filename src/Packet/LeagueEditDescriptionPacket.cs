/*
 * Request message carrying description text as a required string, written as length-prefixed UTF-8
 * under tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueEditDescriptionPacket")]
    public class LeagueEditDescriptionPacket : IExtensible
    {
        private string _description;
        private IExtension extensionObject;

        /// <summary>
        /// No length or content rule is applied here, so the string goes out unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="description", DataFormat=DataFormat.Default)]
        public string description
        {
            get { return  this._description; }
            set { this._description = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
