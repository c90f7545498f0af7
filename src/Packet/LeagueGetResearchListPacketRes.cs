/*
 * Returns an error code at tag 1 followed by any number of LeagueResearch messages at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetResearchListPacketRes")]
    public class LeagueGetResearchListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Created with the object so the property never yields null; entries decoded from the wire
        /// are added to this list.
        /// </summary>
        private readonly System.Collections.Generic.List<LeagueResearch> _researchs = new System.Collections.Generic.List<LeagueResearch>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Optional on the wire: when the list is empty, no tag-2 field appears at all.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="researchs", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueResearch> researchs
        {
            get { return  this._researchs; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
