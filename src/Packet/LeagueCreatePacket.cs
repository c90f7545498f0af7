/*
 * Request message carrying the name for a new league. The name is a required string, written as
 * length-prefixed UTF-8 under tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueCreatePacket")]
    public class LeagueCreatePacket : IExtensible
    {
        private string _leagueName;
        private IExtension extensionObject;

        /// <summary>
        /// No length or content check exists here, so the string is sent exactly as set.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="leagueName", DataFormat=DataFormat.Default)]
        public string leagueName
        {
            get { return  this._leagueName; }
            set { this._leagueName = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
