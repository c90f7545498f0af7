/*
 * Carries a league id at tag 1 and a 64-bit feastEndTime at tag 2; both are required and
 * varint-encoded.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueJoinAnswerPacketBc")]
    public class LeagueJoinAnswerPacketBc : IExtensible
    {
        private int _leagueId;
        private long _feastEndTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="leagueId", DataFormat=DataFormat.TwosComplement)]
        public int leagueId
        {
            get { return  this._leagueId; }
            set { this._leagueId = value; }
        }

        /// <summary>
        /// A long with TwosComplement is a plain varint of up to ten bytes; a zero value is still
        /// written as the single byte 0 after its key.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="feastEndTime", DataFormat=DataFormat.TwosComplement)]
        public long feastEndTime
        {
            get { return  this._feastEndTime; }
            set { this._feastEndTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
