/*
 * Carries a required error code at tag 1 and a repeated list of ChartsPlayerInfo messages at tag
 * 2. Unknown fields read from the wire are kept in the extension object, so serializing the
 * instance again does not lose them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaGetMatchListPacketRes")]
    public class ArenaGetMatchListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// The list is created once and never replaced, and protobuf-net fills it through the
        /// getter. An absent tag 2 therefore leaves it empty rather than null.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsPlayerInfo> _matchTeamList = new System.Collections.Generic.List<ChartsPlayerInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="matchTeamList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsPlayerInfo> matchTeamList
        {
            get { return this._matchTeamList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
