/*
 * Returns an error code and a list of LeagueApplicantInfo entries at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueJoinListPacketRes")]
    public class LeagueJoinListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Never null: the list exists from construction, and protobuf-net fills it during decode
        /// rather than assigning a new one.
        /// </summary>
        private readonly System.Collections.Generic.List<LeagueApplicantInfo> _applicants = new System.Collections.Generic.List<LeagueApplicantInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Each applicant is its own length-delimited tag-2 field, and list order is preserved
        /// through encode and decode.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="applicants", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueApplicantInfo> applicants
        {
            get { return  this._applicants; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
