/*
 * Pairs a required error code at tag 1 with a repeated list of LeagueInfo messages at tag 2; a
 * reply with no entries encodes only the error code.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetListPacketRes")]
    public class LeagueGetListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// The list is never replaced, only filled: merging bytes into an instance that already
        /// holds entries appends to them rather than clearing them.
        /// </summary>
        private readonly System.Collections.Generic.List<LeagueInfo> _leagues = new System.Collections.Generic.List<LeagueInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="leagues", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueInfo> leagues
        {
            get { return  this._leagues; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
