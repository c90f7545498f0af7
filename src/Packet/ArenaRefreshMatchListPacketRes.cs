/*
 * Returns a required error code at tag 1 and a required long nextRefreshTime at tag 2, followed by
 * a repeated ChartsPlayerInfo list at tag 3. The two scalars are always written, and the list adds
 * nothing to the message when it is empty.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaRefreshMatchListPacketRes")]
    public class ArenaRefreshMatchListPacketRes : IExtensible
    {
        private int _errorCode;
        private long _nextRefreshTime;
        /// <summary>
        /// Get-only and never reassigned, so deserializing into an existing instance appends to the
        /// entries it already holds instead of replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsPlayerInfo> _matchTeamList = new System.Collections.Generic.List<ChartsPlayerInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nextRefreshTime", DataFormat=DataFormat.TwosComplement)]
        public long nextRefreshTime
        {
            get { return  this._nextRefreshTime; }
            set { this._nextRefreshTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="matchTeamList", DataFormat=DataFormat.Default)]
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
