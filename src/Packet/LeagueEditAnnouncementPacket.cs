/*
 * Request message carrying announcement text as a required string, written as length-prefixed
 * UTF-8 under tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueEditAnnouncementPacket")]
    public class LeagueEditAnnouncementPacket : IExtensible
    {
        private string _announcement;
        private IExtension extensionObject;

        /// <summary>
        /// The text is neither trimmed nor limited here, so it is sent exactly as assigned.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="announcement", DataFormat=DataFormat.Default)]
        public string announcement
        {
            get { return  this._announcement; }
            set { this._announcement = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
