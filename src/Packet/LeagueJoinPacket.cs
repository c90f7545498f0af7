/*
 * Carries one required league id at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueJoinPacket")]
    public class LeagueJoinPacket : IExtensible
    {
        private int _leagueId;
        private IExtension extensionObject;

        /// <summary>
        /// Always written, so a league id of 0 still appears on the wire as key byte 0x08 followed
        /// by a single zero byte.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="leagueId", DataFormat=DataFormat.TwosComplement)]
        public int leagueId
        {
            get { return  this._leagueId; }
            set { this._leagueId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
